// Stand-in of Android.Hardware.SensorManager (Mono.Android binding). The phone has one
// accelerometer and one gyroscope (100 Hz); while a listener is registered, a thread of the
// manager's own plays the sample file named by ANDROID_SENSOR_SAMPLES (see SampleFile) in real
// time, looping, and hands each row to the listeners as an accelerometer and a gyroscope event.
// The Handler given to RegisterListener is not used: the events arrive on that one thread.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Android.Hardware
{
	public partial class SensorManager : Java.Lang.Object
	{
		const string SamplesSetting = "ANDROID_SENSOR_SAMPLES";

		static readonly Stopwatch BootClock = Stopwatch.StartNew();
		static readonly Sensor[] Sensors =
		{
			new Sensor(SensorType.Accelerometer, "Stand-in accelerometer", 78.4532f, 0.0023942f, 10000),
			new Sensor(SensorType.Gyroscope, "Stand-in gyroscope", 34.906586f, 0.0010652f, 10000)
		};

		readonly List<KeyValuePair<ISensorEventListener, Sensor>> registrations = new List<KeyValuePair<ISensorEventListener, Sensor>>();
		CancellationTokenSource feeding;

		public IList<Sensor> GetSensorList(SensorType type)
		{
			return Sensors.Where(s => type == SensorType.All || s.Type == type).ToList();
		}

		public Sensor GetDefaultSensor(SensorType type)
		{
			return Sensors.FirstOrDefault(s => s.Type == type);
		}

		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriod, Android.OS.Handler handler)
		{
			lock (registrations)
			{
				registrations.Add(new KeyValuePair<ISensorEventListener, Sensor>(listener, sensor));
				if (feeding == null)
				{
					feeding = new CancellationTokenSource();
					CancellationToken token = feeding.Token;
					new Thread(() => Feed(token)) { IsBackground = true, Name = "SensorManager" }.Start();
				}
			}
			return true;
		}

		public void UnregisterListener(ISensorEventListener listener)
		{
			lock (registrations)
			{
				registrations.RemoveAll(r => r.Key == listener);
				if (registrations.Count == 0)
				{
					StopFeeding();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			lock (registrations)
			{
				registrations.Clear();
				StopFeeding();
			}
			base.Dispose(disposing);
		}

		void StopFeeding()
		{
			feeding?.Cancel();
			feeding = null;
		}

		void Feed(CancellationToken token)
		{
			double[][] rows = SampleFile.Load(SamplesSetting);
			double period = SampleFile.Period(rows);
			long startNs = BootClock.Elapsed.Ticks * 100;
			Stopwatch clock = Stopwatch.StartNew();
			double offset = 0;
			for (int i = 0; !token.IsCancellationRequested; )
			{
				double t = offset + rows[i][0] - rows[0][0];
				double wait = t - clock.Elapsed.TotalSeconds;
				if (wait > 0 && token.WaitHandle.WaitOne((int)(wait * 1000)))
				{
					break;
				}
				long timestamp = startNs + (long)(t * 1e9);
				Deliver(Sensors[0], timestamp, new[] { (float)rows[i][1], (float)rows[i][2], (float)rows[i][3] });
				Deliver(Sensors[1], timestamp, new[] { (float)rows[i][4], (float)rows[i][5], (float)rows[i][6] });
				if (++i == rows.Length)
				{
					i = 0;
					offset += period;
				}
			}
		}

		void Deliver(Sensor sensor, long timestamp, float[] values)
		{
			ISensorEventListener[] listeners;
			lock (registrations)
			{
				listeners = registrations.Where(r => r.Value == sensor).Select(r => r.Key).ToArray();
			}
			foreach (ISensorEventListener listener in listeners)
			{
				listener.OnSensorChanged(new SensorEvent(sensor, timestamp, values));
			}
		}
	}
}
