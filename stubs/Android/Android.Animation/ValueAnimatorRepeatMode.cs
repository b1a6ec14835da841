// Stand-in of Android.Animation.ValueAnimatorRepeatMode (Mono.Android binding): how a repeating
// animation starts again.
namespace Android.Animation
{
	public enum ValueAnimatorRepeatMode
	{
		Restart = 1,
		Reverse = 2
	}
}
