// Stand-in of Android.Bluetooth.BluetoothDevice (Mono.Android binding): a device seen by the LE
// scanner. Here that is always the motion module stand-in (MotionModule).
using Android.Content;

namespace Android.Bluetooth
{
	public partial class BluetoothDevice : Java.Lang.Object
	{
		internal BluetoothDevice(string name, string address)
		{
			Name = name;
			Address = address;
		}

		public string Name { get; }
		public string Address { get; }

		public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
		{
			var gatt = new BluetoothGatt(this, callback);
			MotionModule.Instance.Connect(gatt);
			return gatt;
		}
	}
}
