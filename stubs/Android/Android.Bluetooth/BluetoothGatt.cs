// Stand-in of Android.Bluetooth.BluetoothGatt (Mono.Android binding): the phone's end of a GATT
// connection to the motion module stand-in (MotionModule). Every request is answered through the
// BluetoothGattCallback, one callback at a time on the connection's own thread, as on Android.
// A notification carries at most MTU - 3 bytes; the MTU is 23 until RequestMtu raises it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Java.Util;

namespace Android.Bluetooth
{
	public partial class BluetoothGatt : Java.Lang.Object
	{
		readonly BluetoothGattCallback callback;
		readonly BlockingCollection<Action> callbacks = new BlockingCollection<Action>();
		readonly BluetoothGattService service = MotionModule.CreateService();
		volatile bool closed;

		internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
		{
			Device = device;
			this.callback = callback;
			new Thread(() =>
			{
				foreach (Action action in callbacks.GetConsumingEnumerable())
				{
					if (!closed)
					{
						action();
					}
				}
			}) { IsBackground = true, Name = "BluetoothGatt" }.Start();
		}

		public BluetoothDevice Device { get; }

		internal int Mtu { get; private set; } = 23;
		internal bool Notifying { get; private set; }

		public bool RequestMtu(int mtu)
		{
			Mtu = Math.Min(mtu, 247);
			Post(() => callback.OnMtuChanged(this, Mtu, GattStatus.Success));
			return true;
		}

		public bool DiscoverServices()
		{
			Post(() => callback.OnServicesDiscovered(this, GattStatus.Success));
			return true;
		}

		public BluetoothGattService GetService(UUID uuid)
		{
			return service.Uuid.Equals(uuid) ? service : null;
		}

		public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
		{
			return true;
		}

		public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
		{
			byte[] value = descriptor.GetValue();
			Post(() =>
			{
				if (descriptor.Uuid.Equals(MotionModule.ClientConfigUuid))
				{
					Notifying = value != null && value.Length > 0 && (value[0] & 1) != 0;
				}
				callback.OnDescriptorWrite(this, descriptor, GattStatus.Success);
			});
			return true;
		}

		public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
		{
			byte[] value = characteristic.GetValue();
			Post(() =>
			{
				callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
				if (characteristic.Uuid.Equals(MotionModule.CommandUuid))
				{
					MotionModule.Instance.Receive(this, value);
				}
			});
			return true;
		}

		public void Disconnect()
		{
			MotionModule.Instance.Disconnect(this);
			Post(() => callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
		}

		public void Close()
		{
			closed = true;
			MotionModule.Instance.Disconnect(this);
			callbacks.CompleteAdding();
		}

		internal void Connected()
		{
			Post(() => callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected));
		}

		/// <summary>The module sends a notification on its data characteristic.</summary>
		internal void Notify(byte[] value)
		{
			if (!Notifying)
			{
				return;
			}
			if (value.Length > Mtu - 3)
			{
				Array.Resize(ref value, Mtu - 3);
			}
			BluetoothGattCharacteristic data = service.GetCharacteristic(MotionModule.DataUuid);
			Post(() =>
			{
				data.SetValue(value);
				callback.OnCharacteristicChanged(this, data);
			});
		}

		void Post(Action action)
		{
			try
			{
				callbacks.Add(action);
			}
			catch (InvalidOperationException)
			{
				// closed: Android drops the callbacks of a closed connection
			}
		}
	}
}
