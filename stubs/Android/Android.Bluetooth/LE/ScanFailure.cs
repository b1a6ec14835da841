// Stand-in of Android.Bluetooth.LE.ScanFailure (Mono.Android binding): why a scan could not start.
namespace Android.Bluetooth.LE
{
	public enum ScanFailure
	{
		AlreadyStarted = 1,
		ApplicationRegistrationFailed = 2,
		InternalError = 3,
		FeatureUnsupported = 4
	}
}
