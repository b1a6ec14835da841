// Stand-in of Android.Hardware.Sensor (Mono.Android binding): one of the phone's sensors as the
// SensorManager stand-in describes it.
namespace Android.Hardware
{
	public partial class Sensor : Java.Lang.Object
	{
		internal Sensor(SensorType type, string name, float maximumRange, float resolution, int minDelay)
		{
			Type = type;
			Name = name;
			MaximumRange = maximumRange;
			Resolution = resolution;
			MinDelay = minDelay;
		}

		public SensorType Type { get; }
		public string Name { get; }
		public float MaximumRange { get; }
		public float Resolution { get; }
		/// <summary>Microseconds between samples at the fastest rate.</summary>
		public int MinDelay { get; }
		public ReportingMode ReportingMode => ReportingMode.Continuous;
	}
}
