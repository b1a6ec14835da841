// Stand-in of Android.Views.ViewStates (Mono.Android binding): whether a view is shown.
namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}
}
