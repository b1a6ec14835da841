// Stand-in of Android.Views.Animations.Animation (Mono.Android binding): a view animation, such as the
// fade of an ImageSwitcher. It keeps its settings; views show their end state at once.
namespace Android.Views.Animations
{
	public partial class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }

		public IInterpolator Interpolator { get; set; }
	}
}
