// Stand-in of Android.Bluetooth.BluetoothAdapter (Mono.Android binding): the phone's Bluetooth,
// always on, with its LE scanner.
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
	public partial class BluetoothAdapter : Java.Lang.Object
	{
		public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

		internal static readonly BluetoothAdapter Phone = new BluetoothAdapter();

		public bool IsEnabled => true;

		public BluetoothLeScanner BluetoothLeScanner { get; } = new BluetoothLeScanner();
	}
}
