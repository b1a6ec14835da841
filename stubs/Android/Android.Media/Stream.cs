// Stand-in of Android.Media.Stream (Mono.Android binding): an audio stream type.
namespace Android.Media
{
	public enum Stream
	{
		Music = 3
	}
}
