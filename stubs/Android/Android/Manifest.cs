// Stand-in of Android.Manifest (Mono.Android binding): the permission names the app asks for.
namespace Android
{
	public partial class Manifest
	{
		public partial class Permission
		{
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string Bluetooth = "android.permission.BLUETOOTH";
			public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
			public const string Internet = "android.permission.INTERNET";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
