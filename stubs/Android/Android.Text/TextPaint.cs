// Stand-in of Android.Text.TextPaint (Mono.Android binding): a Paint for text.
using Android.Graphics;

namespace Android.Text
{
	public partial class TextPaint : Paint
	{
		public TextPaint()
		{
		}

		public TextPaint(PaintFlags flags) : base(flags)
		{
		}
	}
}
