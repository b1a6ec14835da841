// Stand-in of Android.Content.ISharedPreferences (Mono.Android binding): an app's named settings. The
// host keeps them in a JSON file (Android.Host.PreferencesFile).
namespace Android.Content
{
	public partial interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit();

		string GetString(string key, string defValue);
	}
}
