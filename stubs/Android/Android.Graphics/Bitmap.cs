// Stand-in of Android.Graphics.Bitmap (Mono.Android binding): an image in memory, held here as a real
// SkiaSharp SKBitmap so that it can be encoded.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
	public partial class Bitmap : Java.Lang.Object
	{
		public enum CompressFormat
		{
			Jpeg,
			Png,
			Webp
		}

		internal Bitmap(SKBitmap bitmap)
		{
			SKBitmap = bitmap;
		}

		internal SKBitmap SKBitmap { get; }

		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			SKEncodedImageFormat f = format == CompressFormat.Png ? SKEncodedImageFormat.Png
				: format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Webp;
			return SKBitmap.Encode(stream, f, quality);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SKBitmap.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
