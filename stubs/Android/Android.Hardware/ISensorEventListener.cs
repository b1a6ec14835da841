// Stand-in of Android.Hardware.ISensorEventListener (Mono.Android binding): the listener that
// SensorManager.RegisterListener feeds.
namespace Android.Hardware
{
	public partial interface ISensorEventListener
	{
		void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
		void OnSensorChanged(SensorEvent e);
	}
}
