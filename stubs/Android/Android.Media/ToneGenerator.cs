// Stand-in of Android.Media.ToneGenerator (Mono.Android binding): plays system tones on an audio
// stream. Nothing sounds here; it keeps the tone it is playing.
namespace Android.Media
{
	public partial class ToneGenerator : Java.Lang.Object
	{
		public ToneGenerator(Stream streamType, int volume)
		{
		}

		internal Tone? CurrentTone { get; private set; }

		public bool StartTone(Tone toneType)
		{
			return StartTone(toneType, -1);
		}

		public bool StartTone(Tone toneType, int durationMs)
		{
			CurrentTone = toneType;
			return true;
		}

		public void StopTone()
		{
			CurrentTone = null;
		}
	}
}
