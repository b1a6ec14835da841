// Stand-in of Android.Content.PM.ScreenOrientation (Mono.Android binding): the orientation an activity
// asks for, with Android's values.
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		Sensor = 4,
		UserLandscape = 11,
		Locked = 14
	}
}
