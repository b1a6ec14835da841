using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using SyraVel;

namespace Bravodex.Classes
{
    /// <summary>
    /// One measuring packet notified by the module: a header byte, the module time of its first
    /// sample (uint32 ms) and then, per sample, accelerometer x, y, z and gyroscope x, y, z, all
    /// little-endian. Firmware with float format (0x85) sends 5 samples of float32 in m/s² and
    /// rad/s; the older integer format (0x86) sends 10 samples of int16 at 2048 counts per g and
    /// 16.4 counts per deg/s.
    /// </summary>
    public class BravodexDataPacket
    {
        internal const byte FloatFormat = 0x85;
        internal const byte IntFormat = 0x86;

        private const double AccelPerCount = 9.80665 / 2048.0; // m/s²
        private const double GyroPerCount = Math.PI / 180.0 / 16.4; // rad/s

        private readonly byte[] _data;

        internal BravodexDataPacket(byte[] data)
        {
            _data = data;
            Timestamp = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(1)) / 1000.0;
        }

        /// <summary>
        /// Module time of the first sample, in seconds.
        /// </summary>
        public double Timestamp { get; private set; }

        /// <summary>
        /// Queues each sample of the packet as an accelerometer and a gyroscope reading, the n-th
        /// sample at Timestamp + n * dt.
        /// </summary>
        internal void EnqueueSensorData(ConcurrentQueue<SensorDataObject> queue, double dt)
        {
            bool isFloat = _data[0] == FloatFormat;
            int count = isFloat ? 5 : 10;
            int size = isFloat ? 4 : 2;
            for (int n = 0; n < count; n++)
            {
                double t = Timestamp + n * dt;
                queue.Enqueue(new SensorDataObject { type = SensorType.Accelerometer, data = Read(n * 6, isFloat, size, AccelPerCount), timestamp = t });
                queue.Enqueue(new SensorDataObject { type = SensorType.Gyroscope, data = Read(n * 6 + 3, isFloat, size, GyroPerCount), timestamp = t });
            }
        }

        private double[] Read(int first, bool isFloat, int size, double perCount)
        {
            var values = new double[3];
            for (int i = 0; i < 3; i++)
            {
                ReadOnlySpan<byte> at = _data.AsSpan(5 + (first + i) * size);
                values[i] = isFloat ? BinaryPrimitives.ReadSingleLittleEndian(at) : BinaryPrimitives.ReadInt16LittleEndian(at) * perCount;
            }
            return values;
        }
    }
}
