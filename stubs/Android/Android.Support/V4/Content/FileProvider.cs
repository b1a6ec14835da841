// Stand-in of Android.Support.V4.Content.FileProvider (Xamarin.Android.Support.Compat): shares a file
// of the app with another app through a content Uri.
using Android.Content;

namespace Android.Support.V4.Content
{
	public partial class FileProvider : Java.Lang.Object
	{
		public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
		{
			return Android.Net.Uri.Parse("content://" + authority + "/" + file.AbsolutePath.TrimStart('/'));
		}
	}
}
