// Stand-in of Android.Support.V7.App.ActionBar (Xamarin.Android.Support.v7.AppCompat): the bar at the
// top of a screen, with its title and the Up arrow; the host prints both and taps Up.
namespace Android.Support.V7.App
{
	public partial class ActionBar : Java.Lang.Object
	{
		internal bool HomeAsUp;

		public string Title { get; set; }

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
		{
			HomeAsUp = showHomeAsUp;
		}
	}
}
