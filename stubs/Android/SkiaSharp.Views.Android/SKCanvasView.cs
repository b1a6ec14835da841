// Stand-in of SkiaSharp.Views.Android.SKCanvasView (the SkiaSharp.Views.Android package, not served here): a
// view that raises PaintSurface with a real SkiaSharp raster surface of the view's size, when the view gets
// its size, when the host draws it and on each Invalidate. A view the host has not laid out yet is drawn at
// the screen's size. The last frame is kept (Snapshot) so that the host and tests can look at the drawing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace SkiaSharp.Views.Android
{
	public partial class SKCanvasView : View
	{
		public SKCanvasView(Context context) : base(context)
		{
		}

		public SKCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

		// The last frame drawn; null until the first.
		public SKImage Snapshot { get; private set; }

		public new void Invalidate()
		{
			DrawSurface();
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			base.OnSizeChanged(w, h, oldw, oldh);
			DrawSurface();
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			DrawSurface();
		}

		void DrawSurface()
		{
			if (PaintSurface == null)
			{
				return;
			}
			int width = Width > 0 ? Width : Resources.DisplayMetrics.WidthPixels;
			int height = Height > 0 ? Height : Resources.DisplayMetrics.HeightPixels;
			SKImageInfo info = new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
			using (SKSurface surface = SKSurface.Create(info))
			{
				PaintSurface(this, new SKPaintSurfaceEventArgs(surface, info));
				surface.Canvas.Flush();
				SKImage old = Snapshot;
				Snapshot = surface.Snapshot();
				old?.Dispose();
			}
		}
	}
}
