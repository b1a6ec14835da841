// Stand-in of Android.Bluetooth.BluetoothGattDescriptor (Mono.Android binding): a descriptor of a
// characteristic; writing EnableNotificationValue to the client configuration one turns
// notifications on.
using System.Collections.Generic;
using Java.Util;

namespace Android.Bluetooth
{
	public partial class BluetoothGattDescriptor : Java.Lang.Object
	{
		public static readonly IList<byte> EnableNotificationValue = new byte[] { 1, 0 };

		byte[] value;

		internal BluetoothGattDescriptor(UUID uuid)
		{
			Uuid = uuid;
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
	}
}
