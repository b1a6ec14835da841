// Stand-in of Android.Bluetooth.BluetoothGattCallback (Mono.Android binding): the callbacks of a
// GATT connection. BluetoothGatt calls them one at a time on the connection's own thread.
namespace Android.Bluetooth
{
	public abstract partial class BluetoothGattCallback : Java.Lang.Object
	{
		public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
		{
		}

		public virtual void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status)
		{
		}

		public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
		{
		}

		public virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
		{
		}

		public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
		{
		}

		public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
		{
		}
	}
}
