// Stand-in of Android.Util.DisplayMetrics (Mono.Android binding): the screen's size and density. The
// stand-in's screen is a 1080 x 1920 phone at 3x density (xxhdpi).
namespace Android.Util
{
	public partial class DisplayMetrics : Java.Lang.Object
	{
		public float Density = 3f;
		public float ScaledDensity = 3f;
		public int WidthPixels = 1080;
		public int HeightPixels = 1920;
	}
}
