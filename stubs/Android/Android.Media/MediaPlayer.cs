// Stand-in of Android.Media.MediaPlayer (Mono.Android binding): plays sound and video. The app only
// names it in its completion listener; nothing is played here.
namespace Android.Media
{
	public partial class MediaPlayer : Java.Lang.Object
	{
		public partial interface IOnCompletionListener
		{
			void OnCompletion(MediaPlayer mp);
		}
	}
}
