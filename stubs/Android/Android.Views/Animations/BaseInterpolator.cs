// Stand-in of Android.Views.Animations.BaseInterpolator (Mono.Android binding): the base of Android's
// interpolators.
namespace Android.Views.Animations
{
	public partial class BaseInterpolator : Java.Lang.Object, IInterpolator
	{
	}
}
