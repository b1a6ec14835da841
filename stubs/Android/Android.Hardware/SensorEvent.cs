// Stand-in of Android.Hardware.SensorEvent (Mono.Android binding): one reading handed to
// ISensorEventListener.OnSensorChanged.
using System.Collections.Generic;

namespace Android.Hardware
{
	public partial class SensorEvent : Java.Lang.Object
	{
		internal SensorEvent(Sensor sensor, long timestamp, float[] values)
		{
			Sensor = sensor;
			Timestamp = timestamp;
			Values = values;
		}

		public Sensor Sensor { get; }
		/// <summary>Nanoseconds, on the clock the SensorManager stand-in started.</summary>
		public long Timestamp { get; }
		public IList<float> Values { get; }
	}
}
