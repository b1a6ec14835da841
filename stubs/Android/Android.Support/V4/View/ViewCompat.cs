// Stand-in of Android.Support.V4.View.ViewCompat (Xamarin.Android.Support.Compat). The app imports the namespace
// Android.Support.V4.View but calls nothing of it; this type only makes the namespace exist.
namespace Android.Support.V4.View
{
	public partial class ViewCompat
	{
	}
}
