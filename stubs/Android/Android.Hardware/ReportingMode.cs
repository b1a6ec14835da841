// Stand-in of Android.Hardware.ReportingMode (Mono.Android binding): how a sensor reports.
namespace Android.Hardware
{
	public enum ReportingMode
	{
		Continuous = 0
	}
}
