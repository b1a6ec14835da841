// Stand-in of Android.Support.Transitions.Transition (Xamarin.Android.Support.Transition): an animated
// change of a layout; here changes show at once.
namespace Android.Support.Transitions
{
	public partial class Transition : Java.Lang.Object
	{
		public Transition AddTarget(int targetId)
		{
			return this;
		}

		public Transition SetDuration(long duration)
		{
			return this;
		}
	}
}
