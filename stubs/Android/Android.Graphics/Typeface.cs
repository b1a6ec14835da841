// Stand-in of Android.Graphics.Typeface (Mono.Android binding): a font. It keeps the asset path it
// was made from; nothing is rendered with it.
using Android.Content.Res;

namespace Android.Graphics
{
	public partial class Typeface : Java.Lang.Object
	{
		Typeface(string assetPath)
		{
			AssetPath = assetPath;
		}

		internal string AssetPath { get; }

		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			return new Typeface(path);
		}
	}
}
