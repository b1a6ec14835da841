// Stand-in of SkiaSharp.Views.Android.SKPaintSurfaceEventArgs (the SkiaSharp.Views.Android package, not served
// here): the surface to draw on and its size and colour type.
using System;

namespace SkiaSharp.Views.Android
{
	public partial class SKPaintSurfaceEventArgs : EventArgs
	{
		public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
		{
			Surface = surface;
			Info = info;
		}

		public SKSurface Surface { get; }

		public SKImageInfo Info { get; }
	}
}
