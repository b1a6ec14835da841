// Part of the Android stand-in, with no Android counterpart: a plain stand-in of the motion module,
// the Bluetooth LE device the app measures with. It advertises its name and, once connected,
// answers on one service the requests that the app writes to its command characteristic, through
// notifications of its data characteristic (bytes, little-endian):
//   0x01 serial number    -> 0x81, ASCII text
//   0x02 firmware version -> 0x82, major, minor
//   0x03 battery voltage  -> 0x83, uint16 millivolts
//   0x04 temperatures     -> 0x84, 48 x int16 hundredths of a degree C
//   0x05 start measuring  -> packets until 0x06, each: uint32 module time of its first sample in
//        ms, then per sample ax, ay, az, gx, gy, gz:
//        firmware minor >= 16: 0x85, 5 samples of float32 (m/s2, rad/s)
//        older firmware:       0x86, 10 samples of int16 (2048 per g, 16.4 per deg/s)
//   0x06 stop measuring, 0x07 keep alive, 0x08 colour flash: LED (no answer)
// Each connection is answered on its own (the stand-in takes any number of them).
// The samples are played in real time, looping, from the file named by MOTION_MODULE_SAMPLES (see
// Android.Hardware.SampleFile), at 100 Hz. The settings MOTION_MODULE_NAME, _ADDRESS, _SERIAL,
// _FIRMWARE, _BATTERY (V) and _RSSI (dBm) describe the module; by default it is module 30 of the
// measuring service's seed (stubs/MeasuringService/seed.json), firmware 2.16, 3.92 V, -58 dBm.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using Android.Bluetooth.LE;
using Android.Hardware;
using Java.Util;

namespace Android.Bluetooth
{
	internal partial class MotionModule
	{
		internal static readonly UUID ServiceUuid = UUID.FromString("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
		internal static readonly UUID CommandUuid = UUID.FromString("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
		internal static readonly UUID DataUuid = UUID.FromString("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
		internal static readonly UUID ClientConfigUuid = UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

		internal static readonly MotionModule Instance = new MotionModule();

		/// <summary>The measuring stream of each connection that asked for one.</summary>
		readonly Dictionary<BluetoothGatt, CancellationTokenSource> streams = new Dictionary<BluetoothGatt, CancellationTokenSource>();

		static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		static string Firmware => Setting("MOTION_MODULE_FIRMWARE", "2.16");

		internal static BluetoothGattService CreateService()
		{
			return new BluetoothGattService(ServiceUuid,
				new BluetoothGattCharacteristic(CommandUuid),
				new BluetoothGattCharacteristic(DataUuid, new BluetoothGattDescriptor(ClientConfigUuid)));
		}

		internal ScanResult Advertise()
		{
			var device = new BluetoothDevice(Setting("MOTION_MODULE_NAME", "Bravodex 030"), Setting("MOTION_MODULE_ADDRESS", "C8:4F:1A:30:00:30"));
			return new ScanResult(device, int.Parse(Setting("MOTION_MODULE_RSSI", "-58"), CultureInfo.InvariantCulture));
		}

		internal void Connect(BluetoothGatt gatt)
		{
			gatt.Connected();
		}

		internal void Disconnect(BluetoothGatt gatt)
		{
			StopStreaming(gatt);
		}

		internal void Receive(BluetoothGatt gatt, byte[] command)
		{
			if (command == null || command.Length == 0)
			{
				return;
			}
			switch (command[0])
			{
				case 0x01:
					byte[] serial = Encoding.ASCII.GetBytes(Setting("MOTION_MODULE_SERIAL", "BDX1-000030"));
					byte[] answer = new byte[serial.Length + 1];
					answer[0] = 0x81;
					serial.CopyTo(answer, 1);
					gatt.Notify(answer);
					break;
				case 0x02:
					string[] version = Firmware.Split('.');
					gatt.Notify(new byte[] { 0x82, byte.Parse(version[0], CultureInfo.InvariantCulture), byte.Parse(version[1], CultureInfo.InvariantCulture) });
					break;
				case 0x03:
					byte[] battery = new byte[3];
					battery[0] = 0x83;
					BinaryPrimitives.WriteUInt16LittleEndian(battery.AsSpan(1), (ushort)Math.Round(double.Parse(Setting("MOTION_MODULE_BATTERY", "3.92"), CultureInfo.InvariantCulture) * 1000));
					gatt.Notify(battery);
					break;
				case 0x04:
					byte[] temperatures = new byte[1 + 48 * 2];
					temperatures[0] = 0x84;
					for (int i = 0; i < 48; i++)
					{
						BinaryPrimitives.WriteInt16LittleEndian(temperatures.AsSpan(1 + 2 * i), (short)(2450 + 10 * (i % 8)));
					}
					gatt.Notify(temperatures);
					break;
				case 0x05:
					lock (streams)
					{
						if (!streams.ContainsKey(gatt))
						{
							var stream = new CancellationTokenSource();
							streams[gatt] = stream;
							new Thread(() => Stream(gatt, stream.Token)) { IsBackground = true, Name = "MotionModule" }.Start();
						}
					}
					break;
				case 0x06:
					StopStreaming(gatt);
					break;
			}
		}

		void StopStreaming(BluetoothGatt gatt)
		{
			lock (streams)
			{
				if (streams.Remove(gatt, out CancellationTokenSource stream))
				{
					stream.Cancel();
				}
			}
		}

		void Stream(BluetoothGatt gatt, CancellationToken token)
		{
			double[][] rows = SampleFile.Load("MOTION_MODULE_SAMPLES");
			double period = SampleFile.Period(rows);
			bool useFloat = int.Parse(Firmware.Split('.')[1], CultureInfo.InvariantCulture) >= 16;
			int count = useFloat ? 5 : 10;
			int size = useFloat ? 4 : 2;
			Stopwatch clock = Stopwatch.StartNew();
			double offset = 0;
			for (int i = 0; !token.IsCancellationRequested; )
			{
				byte[] packet = new byte[5 + count * 6 * size];
				packet[0] = (byte)(useFloat ? 0x85 : 0x86);
				double t = 0;
				for (int s = 0; s < count; s++)
				{
					t = offset + rows[i][0] - rows[0][0];
					if (s == 0)
					{
						BinaryPrimitives.WriteUInt32LittleEndian(packet.AsSpan(1), (uint)Math.Round(t * 1000));
					}
					for (int v = 0; v < 6; v++)
					{
						Span<byte> at = packet.AsSpan(5 + (s * 6 + v) * size);
						double value = rows[i][v + 1];
						if (useFloat)
						{
							BinaryPrimitives.WriteSingleLittleEndian(at, (float)value);
						}
						else
						{
							double counts = v < 3 ? value * 2048 / 9.80665 : value * 180 / Math.PI * 16.4;
							BinaryPrimitives.WriteInt16LittleEndian(at, (short)Math.Clamp(Math.Round(counts), short.MinValue, short.MaxValue));
						}
					}
					if (++i == rows.Length)
					{
						i = 0;
						offset += period;
					}
				}
				// a packet goes out when its last sample has been taken
				double wait = t - clock.Elapsed.TotalSeconds;
				if (wait > 0 && token.WaitHandle.WaitOne((int)(wait * 1000)))
				{
					break;
				}
				gatt.Notify(packet);
			}
		}
	}
}
