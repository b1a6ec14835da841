// Stand-in of Android.Media.Tone (Mono.Android binding): the tones a ToneGenerator can play, with
// Android's values.
namespace Android.Media
{
	public enum Tone
	{
		SupError = 21,
		PropBeep = 24,
		PropAck = 25,
		PropNack = 26,
		PropPrompt = 27,
		PropBeep2 = 28,
		SupConfirm = 32
	}
}
