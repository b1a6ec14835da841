// Stand-in of Android.Support.V4.Graphics.Drawable.DrawableCompat (Xamarin.Android.Support.Compat). The app imports the namespace
// Android.Support.V4.Graphics.Drawable but calls nothing of it; this type only makes the namespace exist.
namespace Android.Support.V4.Graphics.Drawable
{
	public partial class DrawableCompat
	{
	}
}
