// Stand-in of Android.Bluetooth.BluetoothGattService (Mono.Android binding): a service of the
// connected device with its characteristics.
using System.Collections.Generic;
using System.Linq;
using Java.Util;

namespace Android.Bluetooth
{
	public partial class BluetoothGattService : Java.Lang.Object
	{
		readonly List<BluetoothGattCharacteristic> characteristics = new List<BluetoothGattCharacteristic>();

		internal BluetoothGattService(UUID uuid, params BluetoothGattCharacteristic[] characteristics)
		{
			Uuid = uuid;
			this.characteristics.AddRange(characteristics);
		}

		public UUID Uuid { get; }

		public BluetoothGattCharacteristic GetCharacteristic(UUID uuid)
		{
			return characteristics.FirstOrDefault(c => c.Uuid.Equals(uuid));
		}
	}
}
