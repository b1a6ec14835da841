// Stand-in of Android.Content.ISharedPreferencesEditor (Mono.Android binding): a set of changes to
// shared preferences, written by Commit.
namespace Android.Content
{
	public partial interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);

		bool Commit();
	}
}
