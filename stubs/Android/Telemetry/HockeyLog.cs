// Stand-in of HockeyApp.Android.Utils.HockeyLog (the HockeyApp SDK binding): the SDK's log; the app
// only imports its namespace.
namespace HockeyApp.Android.Utils
{
	public static partial class HockeyLog
	{
	}
}
