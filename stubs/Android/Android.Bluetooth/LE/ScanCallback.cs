// Stand-in of Android.Bluetooth.LE.ScanCallback (Mono.Android binding): receives what the LE
// scanner hears.
namespace Android.Bluetooth.LE
{
	public abstract partial class ScanCallback : Java.Lang.Object
	{
		public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result)
		{
		}

		public virtual void OnScanFailed(ScanFailure errorCode)
		{
		}
	}
}
