// Stand-in of Android.Content.Context (Mono.Android binding): the app's access to the system. All
// contexts of the app share one host (Android.Host.AppHost): its resources, assets, preferences,
// services and activity stack.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Content
{
	public partial class Context : Java.Lang.Object
	{
		public const string AudioService = "audio";
		public const string BluetoothService = "bluetooth";
		public const string LocationService = "location";
		public const string SensorService = "sensor";
		public const string WindowService = "window";

		public AssetManager Assets
		{
			get { return AssetManager.Instance; }
		}

		public PackageManager PackageManager
		{
			get { return PackageManager.Instance; }
		}

		public string PackageName
		{
			get { return AppHost.PackageName; }
		}

		public Resources Resources
		{
			get { return Resources.Instance; }
		}

		/// <summary>
		/// Every permission counts as granted here; on Android a runtime permission is denied until
		/// the user allows it.
		/// </summary>
		public Permission CheckSelfPermission(string permission)
		{
			return Permission.Granted;
		}

		public int GetColor(int id)
		{
			return AppResources.GetColor(id);
		}

		public Drawable GetDrawable(int id)
		{
			return AppResources.GetDrawable(id);
		}

		public string GetString(int resId)
		{
			return AppResources.GetString(resId);
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return PreferencesFile.Open(name);
		}

		// Each service is the stand-in of its manager: Android.Hardware.SensorManager,
		// Android.Locations.LocationManager, Android.Media.AudioManager,
		// Android.Bluetooth.BluetoothManager, the window manager.
		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case SensorService:
					return NewService("Android.Hardware.SensorManager");
				case LocationService:
					return NewService("Android.Locations.LocationManager");
				case AudioService:
					return NewService("Android.Media.AudioManager");
				case BluetoothService:
					return NewService("Android.Bluetooth.BluetoothManager");
				case WindowService:
					return HostWindowManager.Instance;
			}
			return null;
		}

		static Java.Lang.Object NewService(string typeName)
		{
			return (Java.Lang.Object)Activator.CreateInstance(typeof(Context).Assembly.GetType(typeName, true), true);
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public virtual void StartActivity(Intent intent)
		{
			AppHost.Post(() => AppHost.Launch(intent));
		}
	}
}
