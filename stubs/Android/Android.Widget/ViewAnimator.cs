// Stand-in of Android.Widget.ViewAnimator (Mono.Android binding): a group that shows one child at a
// time, with animations between them.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class ViewAnimator : FrameLayout
	{
		public ViewAnimator(Context context) : base(context)
		{
		}

		public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Android.Views.Animations.Animation InAnimation { get; set; }

		public Android.Views.Animations.Animation OutAnimation { get; set; }
	}
}
