// Stand-in of Android.Support.Transitions.TransitionManager (Xamarin.Android.Support.Transition): runs
// transitions; with no animation here, the next layout change simply takes effect.
using Android.Views;

namespace Android.Support.Transitions
{
	public partial class TransitionManager : Java.Lang.Object
	{
		public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition)
		{
		}
	}
}
