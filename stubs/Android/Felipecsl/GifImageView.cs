// Stand-in of Felipecsl.GifImageViewLibrary.GifImageView (binding of the Android library
// felipecsl/GifImageView): an ImageView that plays a GIF given as bytes. It keeps the bytes and
// whether it plays, but decodes and shows nothing, so its frame listener is never called.
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Felipecsl.GifImageViewLibrary
{
	public partial class GifImageView : ImageView
	{
		public partial interface IOnFrameAvailableListener
		{
			Bitmap OnFrameAvailable(Bitmap bitmap);
		}

		public GifImageView(Context context) : base(context)
		{
		}

		public GifImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IOnFrameAvailableListener OnFrameAvailableListener { get; set; }

		public bool IsAnimating { get; private set; }

		internal byte[] Bytes { get; private set; }

		public void SetBytes(byte[] bytes)
		{
			Bytes = bytes;
		}

		public void StartAnimation()
		{
			IsAnimating = true;
		}

		public void StopAnimation()
		{
			IsAnimating = false;
		}
	}
}
