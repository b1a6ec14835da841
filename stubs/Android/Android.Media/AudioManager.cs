// Stand-in of Android.Media.AudioManager (Mono.Android binding): the audio service. The music stream
// stands at Android's default, 8 of 15; nothing is played.
namespace Android.Media
{
	public partial class AudioManager : Java.Lang.Object
	{
		internal AudioManager()
		{
		}

		public int GetStreamVolume(Stream streamType)
		{
			return 8;
		}

		public int GetStreamMaxVolume(Stream streamType)
		{
			return 15;
		}
	}
}
