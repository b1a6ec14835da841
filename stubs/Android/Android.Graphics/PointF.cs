// Stand-in of Android.Graphics.PointF (Mono.Android binding): a point with float coordinates.
namespace Android.Graphics
{
	public partial class PointF : Java.Lang.Object
	{
		public float X;
		public float Y;

		public PointF()
		{
		}

		public PointF(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}
