// Stand-in of Android.Widget.ScrollView (Mono.Android binding): a group that scrolls its child up and
// down. The host's screen shows all views, so scrolling only moves ScrollY.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool FullScroll(FocusSearchDirection direction)
		{
			ScrollY = direction == FocusSearchDirection.Up ? 0 : ScrollY;
			return true;
		}

		public void RequestChildFocus(View child, View focused)
		{
		}

		public void SmoothScrollBy(int dx, int dy)
		{
			ScrollY = System.Math.Max(0, ScrollY + dy);
		}

		public void SmoothScrollTo(int x, int y)
		{
			ScrollY = System.Math.Max(0, y);
		}
	}
}
