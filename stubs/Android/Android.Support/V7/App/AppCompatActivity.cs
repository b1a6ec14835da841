// Stand-in of Android.Support.V7.App.AppCompatActivity (Xamarin.Android.Support.v7.AppCompat): the
// base of the app's activities; on this host it is a plain Activity.
using Android.App;

namespace Android.Support.V7.App
{
	public partial class AppCompatActivity : Activity
	{
		public ActionBar SupportActionBar { get; } = new ActionBar();
	}
}
