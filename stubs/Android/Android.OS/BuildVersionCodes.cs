// Stand-in of Android.OS.BuildVersionCodes (Mono.Android binding): Android's API levels.
namespace Android.OS
{
	public enum BuildVersionCodes
	{
		N = 24,
		P = 28
	}
}
