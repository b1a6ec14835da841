// Stand-in of Android.Views.Display (Mono.Android binding): the screen. The host's phone is held
// upright.
namespace Android.Views
{
	public partial class Display : Java.Lang.Object
	{
		public SurfaceOrientation Rotation
		{
			get { return SurfaceOrientation.Rotation0; }
		}
	}
}
