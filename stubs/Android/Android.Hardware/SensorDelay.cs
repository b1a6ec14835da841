// Stand-in of Android.Hardware.SensorDelay (Mono.Android binding). The stand-in sensors deliver at
// the rate of their sample file whatever the delay asked for.
namespace Android.Hardware
{
	public enum SensorDelay
	{
		Fastest = 0
	}
}
