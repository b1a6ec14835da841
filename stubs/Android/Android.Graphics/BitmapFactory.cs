// Stand-in of Android.Graphics.BitmapFactory (Mono.Android binding): decodes the app's drawable
// images. A drawable id is found by name in the app's Resource.Drawable class and read from
// Resources/drawable*/NAME.png|.jpg beside the app assembly; missing art decodes as a blank 1x1
// placeholder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
	public partial class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap DecodeResource(Resources res, int id)
		{
			string path = FindDrawableFile(id);
			SKBitmap bitmap = path == null ? null : SKBitmap.Decode(path);
			if (bitmap == null)
			{
				bitmap = new SKBitmap(1, 1);
				bitmap.Erase(SKColors.Transparent);
			}
			return new Bitmap(bitmap);
		}

		static string FindDrawableFile(int id)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly == typeof(BitmapFactory).Assembly || assembly.IsDynamic || string.IsNullOrEmpty(assembly.Location))
				{
					continue;
				}
				Type drawable = assembly.GetTypes().FirstOrDefault(t => t.FullName.EndsWith(".Resource+Drawable", StringComparison.Ordinal));
				FieldInfo field = drawable?.GetFields(BindingFlags.Public | BindingFlags.Static)
					.FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
				if (field == null)
				{
					continue;
				}
				string resources = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assembly.Location), "Resources");
				if (!Directory.Exists(resources))
				{
					return null;
				}
				return Directory.GetDirectories(resources, "drawable*")
					.SelectMany(d => Directory.GetFiles(d, field.Name + ".*"))
					.FirstOrDefault(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase));
			}
			return null;
		}
	}
}
