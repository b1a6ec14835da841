// Stand-in of Android.Graphics.Canvas (Mono.Android binding): what a view's OnDraw draws on. Plain
// views are not rendered here, so it takes every call and draws nothing.
namespace Android.Graphics
{
	public partial class Canvas : Java.Lang.Object
	{
		int saveCount = 1;

		public bool ClipPath(Path path)
		{
			return true;
		}

		public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
		{
		}

		public void DrawPath(Path path, Paint paint)
		{
		}

		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
		{
		}

		public void DrawText(string text, float x, float y, Paint paint)
		{
		}

		public int Save()
		{
			return saveCount++;
		}

		public void Restore()
		{
			if (saveCount > 1)
			{
				saveCount--;
			}
		}
	}
}
