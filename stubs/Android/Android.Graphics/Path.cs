// Stand-in of Android.Graphics.Path (Mono.Android binding): a drawing path. The Canvas stand-in draws
// nothing, so the path takes its segments and keeps none.
namespace Android.Graphics
{
	public partial class Path : Java.Lang.Object
	{
		public enum Direction
		{
			Cw,
			Ccw
		}

		public void AddArc(float left, float top, float right, float bottom, float startAngle, float sweepAngle)
		{
		}

		public void AddCircle(float x, float y, float radius, Direction dir)
		{
		}

		public void AddRoundRect(float left, float top, float right, float bottom, float rx, float ry, Direction dir)
		{
		}

		public void Close()
		{
		}

		public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
		}

		public void LineTo(float x, float y)
		{
		}

		public void MoveTo(float x, float y)
		{
		}
	}
}
