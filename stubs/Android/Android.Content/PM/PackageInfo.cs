// Stand-in of Android.Content.PM.PackageInfo (Mono.Android binding): the app's version, read from
// Properties/AndroidManifest.xml beside the app assembly.
namespace Android.Content.PM
{
	public partial class PackageInfo : Java.Lang.Object
	{
		public string VersionName;
		public int VersionCode;
	}
}
