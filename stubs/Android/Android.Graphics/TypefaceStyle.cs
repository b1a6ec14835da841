// Stand-in of Android.Graphics.TypefaceStyle (Mono.Android binding): the style asked of a typeface.
namespace Android.Graphics
{
	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3
	}
}
