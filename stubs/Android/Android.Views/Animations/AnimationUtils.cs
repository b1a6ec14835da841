// Stand-in of Android.Views.Animations.AnimationUtils (Mono.Android binding): loads an animation
// resource.
using Android.Content;

namespace Android.Views.Animations
{
	public partial class AnimationUtils : Java.Lang.Object
	{
		public static Animation LoadAnimation(Context context, int id)
		{
			return new Animation();
		}
	}
}
