// Stand-in of Android.OS.Environment (Mono.Android binding): the device's shared storage. Here it is
// the folder "sdcard" in the app's data folder (see Android.Host.AppHost.DataDirectory).
using System.IO;

namespace Android.OS
{
	public partial class Environment : Java.Lang.Object
	{
		public static Java.IO.File ExternalStorageDirectory
		{
			get
			{
				string path = Path.Combine(Host.AppHost.DataDirectory, "sdcard");
				Directory.CreateDirectory(path);
				return new Java.IO.File(path);
			}
		}
	}
}
