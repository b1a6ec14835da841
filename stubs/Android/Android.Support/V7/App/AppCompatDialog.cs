// Stand-in of Android.Support.V7.App.AppCompatDialog (Xamarin.Android.Support.v7.AppCompat): the base
// of AlertDialog; a plain Dialog here.
using Android.App;

namespace Android.Support.V7.App
{
	public partial class AppCompatDialog : Dialog
	{
	}
}
