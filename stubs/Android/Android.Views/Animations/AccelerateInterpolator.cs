// Stand-in of Android.Views.Animations.AccelerateInterpolator (Mono.Android binding): a pace that
// starts slowly. Animations end at once here, so it keeps nothing.
namespace Android.Views.Animations
{
	public partial class AccelerateInterpolator : BaseInterpolator
	{
	}
}
