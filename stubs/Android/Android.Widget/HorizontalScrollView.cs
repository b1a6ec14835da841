// Stand-in of Android.Widget.HorizontalScrollView (Mono.Android binding): a group that scrolls its
// child sideways; the host shows all of it, so scrolling changes nothing.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context)
		{
		}

		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SmoothScrollTo(int x, int y)
		{
		}
	}
}
