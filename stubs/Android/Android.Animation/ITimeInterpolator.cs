// Stand-in of Android.Animation.ITimeInterpolator (Mono.Android binding): the pace of an animation.
// Animations finish at once here, so no member is asked of it.
namespace Android.Animation
{
	public partial interface ITimeInterpolator
	{
	}
}
