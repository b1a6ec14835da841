// Stand-in of Android.Views.SurfaceOrientation (Mono.Android binding): how far the screen is turned.
namespace Android.Views
{
	public enum SurfaceOrientation
	{
		Rotation0 = 0,
		Rotation90 = 1,
		Rotation180 = 2,
		Rotation270 = 3
	}
}
