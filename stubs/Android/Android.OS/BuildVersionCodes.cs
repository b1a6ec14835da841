// Stand-in of Android.OS.BuildVersionCodes (Mono.Android binding): Android's API levels.
namespace Android.OS
{
	public enum BuildVersionCodes
	{
		M = 23,
		N = 24,
		O = 26,
		P = 28
	}
}
