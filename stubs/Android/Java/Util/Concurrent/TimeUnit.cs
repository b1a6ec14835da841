// Stand-in of Java.Util.Concurrent.TimeUnit (Mono.Android binding): units of time. The app only
// imports the namespace Java.Util.Concurrent.
namespace Java.Util.Concurrent
{
	public enum TimeUnit
	{
		Milliseconds,
		Seconds
	}
}
