// Stand-in of Android.Content.PM.PackageManager (Mono.Android binding): the installed app and the
// device's features. The host's device has Bluetooth LE (the motion module stand-in).
using Android.Host;

namespace Android.Content.PM
{
	public partial class PackageManager : Java.Lang.Object
	{
		public const string FeatureBluetoothLe = "android.hardware.bluetooth_le";

		internal static readonly PackageManager Instance = new PackageManager();

		public PackageInfo GetPackageInfo(string packageName, int flags)
		{
			return new PackageInfo { VersionName = AppHost.VersionName, VersionCode = AppHost.VersionCode };
		}

		public bool HasSystemFeature(string name)
		{
			return name == FeatureBluetoothLe;
		}
	}
}
