// Stand-in of HockeyApp.Android.CrashManagerListener (the HockeyApp SDK binding): decides how crash
// reports are sent; nothing is sent here.
namespace HockeyApp.Android
{
	public partial class CrashManagerListener : Java.Lang.Object
	{
		public virtual bool ShouldAutoUploadCrashes()
		{
			return false;
		}
	}
}
