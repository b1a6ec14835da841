// Stand-in of Android.Preferences.PreferenceManager (Mono.Android binding). The app imports the namespace Android.Preferences but calls nothing of
// it; this type only makes the namespace exist.
namespace Android.Preferences
{
	public partial class PreferenceManager
	{
	}
}
