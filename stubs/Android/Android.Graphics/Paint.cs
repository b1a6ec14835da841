// Stand-in of Android.Graphics.Paint (Mono.Android binding): how to draw. It keeps its settings and
// measures text through SkiaSharp; the Canvas stand-in draws nothing with it.
using SkiaSharp;

namespace Android.Graphics
{
	public partial class Paint : Java.Lang.Object
	{
		public enum Align
		{
			Left,
			Center,
			Right
		}

		public enum Style
		{
			Fill,
			Stroke,
			FillAndStroke
		}

		public Paint()
		{
		}

		public Paint(PaintFlags flags)
		{
			Flags = flags;
		}

		public PaintFlags Flags { get; set; }

		public Color Color { get; set; } = Color.Black;

		public float StrokeWidth { get; set; }

		public Align TextAlign { get; set; } = Align.Left;

		public float TextSize { get; set; } = 12;

		public Typeface Typeface { get; private set; }

		internal Style PaintStyle { get; private set; } = Style.Fill;

		public void SetStyle(Style style)
		{
			PaintStyle = style;
		}

		public Typeface SetTypeface(Typeface typeface)
		{
			Typeface = typeface;
			return typeface;
		}

		// Bounds of text[start..end) around the origin of its baseline, rounded out to whole pixels.
		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			using (SKPaint paint = new SKPaint { TextSize = TextSize })
			{
				SKRect r = new SKRect();
				paint.MeasureText(text.Substring(start, end - start), ref r);
				bounds.Left = (int)System.Math.Floor(r.Left);
				bounds.Top = (int)System.Math.Floor(r.Top);
				bounds.Right = (int)System.Math.Ceiling(r.Right);
				bounds.Bottom = (int)System.Math.Ceiling(r.Bottom);
			}
		}
	}
}
