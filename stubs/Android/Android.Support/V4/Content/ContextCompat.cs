// Stand-in of Android.Support.V4.Content.ContextCompat (Xamarin.Android.Support.Compat): context calls
// that work on every Android version.
using Android.Content;

namespace Android.Support.V4.Content
{
	public partial class ContextCompat : Java.Lang.Object
	{
		public static int GetColor(Context context, int id)
		{
			return context.GetColor(id);
		}
	}
}
