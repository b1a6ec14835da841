// Stand-in of Android.Content.Res.AssetManager (Mono.Android binding): the app's Assets folder, read
// from Assets/ beside the app assembly.
using System.IO;
using Android.Host;

namespace Android.Content.Res
{
	public partial class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();

		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(AppHost.AppDirectory, "Assets", fileName));
		}
	}
}
