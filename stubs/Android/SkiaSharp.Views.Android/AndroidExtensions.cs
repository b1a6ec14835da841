// Stand-in of SkiaSharp.Views.Android.AndroidExtensions (the SkiaSharp.Views.Android package, not served here):
// converts between SkiaSharp bitmaps and the stand-in's Android.Graphics.Bitmap, which holds an SKBitmap.
using Android.Graphics;

namespace SkiaSharp.Views.Android
{
	public static partial class AndroidExtensions
	{
		public static Bitmap ToBitmap(this SKBitmap skiaBitmap)
		{
			return new Bitmap(skiaBitmap.Copy());
		}

		public static SKBitmap ToSKBitmap(this Bitmap bitmap)
		{
			return bitmap.SKBitmap.Copy();
		}
	}
}
