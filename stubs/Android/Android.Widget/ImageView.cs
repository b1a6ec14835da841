// Stand-in of Android.Widget.ImageView (Mono.Android binding): a view that shows a drawable. It keeps
// the drawable (and its resource id, which the host prints).
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class ImageView : View
	{
		internal int ImageResource;

		public ImageView(Context context) : base(context)
		{
		}

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
			ImageResource = 0;
		}

		public void SetImageResource(int resId)
		{
			Drawable = AppResources.GetDrawable(resId);
			ImageResource = resId;
		}

		public void SetScaleType(ScaleType scaleType)
		{
		}

		public sealed partial class ScaleType : Java.Lang.Object
		{
			public static readonly ScaleType FitCenter = new ScaleType();
		}
	}
}
