// Stand-in of Android.Widget.ImageButton (Mono.Android binding): an image to tap.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
		}

		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}
	}
}
