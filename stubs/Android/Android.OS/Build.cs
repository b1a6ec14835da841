// Stand-in of Android.OS.Build (Mono.Android binding): facts about the device. The host is a phone of
// its own make, with the Android version the app was last built for.
namespace Android.OS
{
	public partial class Build : Java.Lang.Object
	{
		public static string Manufacturer
		{
			get { return "Stand-in"; }
		}

		public static string Model
		{
			get { return "Host phone"; }
		}

		public partial class VERSION : Java.Lang.Object
		{
			public static BuildVersionCodes SdkInt
			{
				get { return BuildVersionCodes.P; }
			}
		}
	}
}
