// Stand-in of Android.Graphics.RectF (Mono.Android binding): a rectangle with float edges.
namespace Android.Graphics
{
	public partial class RectF : Java.Lang.Object
	{
		public float Left;
		public float Top;
		public float Right;
		public float Bottom;

		public RectF()
		{
		}

		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Width()
		{
			return Right - Left;
		}

		public float Height()
		{
			return Bottom - Top;
		}
	}
}
