// Stand-in of Android.Widget.LinearLayout (Mono.Android binding): a group that lines up its children.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

			public LayoutParams(LayoutParams source) : base(source)
			{
			}
		}
	}
}
