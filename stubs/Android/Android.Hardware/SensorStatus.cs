// Stand-in of Android.Hardware.SensorStatus (Mono.Android binding): the accuracy of a sensor.
namespace Android.Hardware
{
	public enum SensorStatus
	{
		Unreliable = 0,
		AccuracyLow = 1,
		AccuracyMedium = 2,
		AccuracyHigh = 3
	}
}
