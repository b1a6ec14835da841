// Stand-in of Android.Widget.FrameLayout (Mono.Android binding): a group that stacks its children.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		internal override ViewGroup.LayoutParams GenerateLayoutParams(int width, int height)
		{
			return new LayoutParams(width, height);
		}

		public new partial class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}
}
