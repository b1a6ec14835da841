// Stand-in of Android.Bluetooth.LE.ScanCallbackType (Mono.Android binding).
namespace Android.Bluetooth.LE
{
	public enum ScanCallbackType
	{
		AllMatches = 1
	}
}
