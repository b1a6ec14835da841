// Stand-in of Android.Hardware.SensorType (Mono.Android binding): the sensor kinds the app asks for,
// with Android's values.
namespace Android.Hardware
{
	public enum SensorType
	{
		All = -1,
		Accelerometer = 1,
		Gyroscope = 4,
		GyroscopeUncalibrated = 16,
		AccelerometerUncalibrated = 35
	}
}
