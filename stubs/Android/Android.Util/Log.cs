// Stand-in of Android.Util.Log (Mono.Android binding): the system log (logcat); here standard error.
namespace Android.Util
{
	public partial class Log : Java.Lang.Object
	{
		public static int Debug(string tag, string msg)
		{
			System.Console.Error.WriteLine("D/" + tag + ": " + msg);
			return 0;
		}
	}
}
