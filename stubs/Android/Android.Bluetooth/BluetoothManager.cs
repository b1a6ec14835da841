// Stand-in of Android.Bluetooth.BluetoothManager (Mono.Android binding): what
// Context.GetSystemService(Context.BluetoothService) returns; it hands out the phone's one adapter.
namespace Android.Bluetooth
{
	public partial class BluetoothManager : Java.Lang.Object
	{
		public BluetoothAdapter Adapter => BluetoothAdapter.Phone;
	}
}
