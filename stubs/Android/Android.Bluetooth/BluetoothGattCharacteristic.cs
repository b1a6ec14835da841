// Stand-in of Android.Bluetooth.BluetoothGattCharacteristic (Mono.Android binding): a value of the
// connected device that the phone writes or is notified of.
using System.Collections.Generic;
using System.Linq;
using Java.Util;

namespace Android.Bluetooth
{
	public partial class BluetoothGattCharacteristic : Java.Lang.Object
	{
		readonly List<BluetoothGattDescriptor> descriptors = new List<BluetoothGattDescriptor>();
		byte[] value;

		internal BluetoothGattCharacteristic(UUID uuid, params BluetoothGattDescriptor[] descriptors)
		{
			Uuid = uuid;
			this.descriptors.AddRange(descriptors);
		}

		public UUID Uuid { get; }

		public byte[] GetValue()
		{
			return value;
		}

		public bool SetValue(byte[] value)
		{
			this.value = value;
			return true;
		}

		public BluetoothGattDescriptor GetDescriptor(UUID uuid)
		{
			return descriptors.FirstOrDefault(d => d.Uuid.Equals(uuid));
		}
	}
}
