// Stand-in of Android.Graphics.BitmapFactory (Mono.Android binding): decodes the app's drawable
// images, read (through the host's resource names) from Resources/drawable*/NAME.png|.jpg beside the
// app assembly; missing art decodes as a blank 1x1 placeholder.
using System;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Host;
using SkiaSharp;

namespace Android.Graphics
{
	public partial class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap DecodeResource(Resources res, int id)
		{
			string name = AppResources.Name("Drawable", id);
			string folder = System.IO.Path.Combine(AppHost.AppDirectory, "Resources");
			string file = name == null || !Directory.Exists(folder) ? null : Directory.GetDirectories(folder, "drawable*")
				.SelectMany(d => Directory.GetFiles(d, name + ".*"))
				.FirstOrDefault(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase));
			SKBitmap bitmap = file == null ? null : SKBitmap.Decode(file);
			if (bitmap == null)
			{
				bitmap = new SKBitmap(1, 1);
				bitmap.Erase(SKColors.Transparent);
			}
			return new Bitmap(bitmap);
		}
	}
}
