// Stand-in of Android.Widget.ImageSwitcher (Mono.Android binding): a ViewSwitcher of two images; a new
// image goes into the hidden one, which is then shown.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Widget
{
	public partial class ImageSwitcher : ViewSwitcher
	{
		public ImageSwitcher(Context context) : base(context)
		{
		}

		public ImageSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SetImageDrawable(Drawable drawable)
		{
			((ImageView)ShowNext()).SetImageDrawable(drawable);
		}

		public void SetImageResource(int resid)
		{
			((ImageView)ShowNext()).SetImageResource(resid);
		}
	}
}
