// Stand-in of Xamarin.Facebook.AppEvents.AppEventsLogger (the Facebook SDK binding): takes the app's
// events and sends nothing.
using Android.Content;
using Android.OS;

namespace Xamarin.Facebook.AppEvents
{
	public partial class AppEventsLogger : Java.Lang.Object
	{
		AppEventsLogger()
		{
		}

		public static AppEventsLogger NewLogger(Context context)
		{
			return new AppEventsLogger();
		}

		public void LogEvent(string eventName, Bundle parameters)
		{
		}

		public void LogEvent(string eventName, double valueToSum, Bundle parameters)
		{
		}
	}
}
