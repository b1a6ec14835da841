// Stand-in of Android.Bluetooth.LE.ScanResult (Mono.Android binding): one advertisement heard by
// the LE scanner, with its signal strength.
namespace Android.Bluetooth.LE
{
	public partial class ScanResult : Java.Lang.Object
	{
		internal ScanResult(BluetoothDevice device, int rssi)
		{
			Device = device;
			Rssi = rssi;
		}

		public BluetoothDevice Device { get; }
		public int Rssi { get; }
	}
}
