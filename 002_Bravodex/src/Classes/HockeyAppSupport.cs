/*
 * Holds the HockeyApp app identifier and a crash-manager listener whose override makes HockeyApp
 * upload crash reports automatically.
 */
namespace Bravodex.Classes
{
	using Android.Runtime;
	using Android.Util;
	using HockeyApp.Android;
	using HockeyApp.Android.Utils;

	public class HockeyAppSupport
	{
		public const string AppID = "YOUR_HOCKEYAPP_APP_ID";
	}

	public class MyHockeyAppCrashManagerListener : CrashManagerListener
	{
		public override bool ShouldAutoUploadCrashes()
		{
			return true;
		}
	}
}
