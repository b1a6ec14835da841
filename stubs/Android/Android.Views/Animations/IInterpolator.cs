// Stand-in of Android.Views.Animations.IInterpolator (Mono.Android binding): the pace of a view
// animation.
namespace Android.Views.Animations
{
	public partial interface IInterpolator : Android.Animation.ITimeInterpolator
	{
	}
}
