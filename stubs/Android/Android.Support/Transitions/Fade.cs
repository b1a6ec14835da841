// Stand-in of Android.Support.Transitions.Fade (Xamarin.Android.Support.Transition): a transition that
// fades views in and out.
namespace Android.Support.Transitions
{
	public partial class Fade : Transition
	{
	}
}
