// Stand-in of Android.Widget.VideoView (Mono.Android binding): a view that plays a video. It keeps the
// video and whether it plays, but shows nothing and so never reaches the end (its completion
// listener is kept, never called).
using Android.Content;
using Android.Media;
using Android.Util;

namespace Android.Widget
{
	public partial class VideoView : Android.Views.SurfaceView
	{
		public VideoView(Context context) : base(context)
		{
		}

		public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		internal Android.Net.Uri VideoUri { get; private set; }

		public bool IsPlaying { get; private set; }

		public int CurrentPosition { get; private set; }

		internal MediaPlayer.IOnCompletionListener CompletionListener { get; private set; }

		public void SetVideoURI(Android.Net.Uri uri)
		{
			VideoUri = uri;
			CurrentPosition = 0;
		}

		public void SetOnCompletionListener(MediaPlayer.IOnCompletionListener l)
		{
			CompletionListener = l;
		}

		public void Start()
		{
			IsPlaying = VideoUri != null;
		}

		public void Pause()
		{
			IsPlaying = false;
		}

		public void SeekTo(int msec)
		{
			CurrentPosition = msec;
		}

		public void StopPlayback()
		{
			IsPlaying = false;
			VideoUri = null;
		}
	}
}
