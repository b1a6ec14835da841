// Stand-in of Android.Graphics.Drawables.AnimationDrawable (Mono.Android binding): a frame-by-frame
// animation. No frame is shown; it keeps whether it runs.
namespace Android.Graphics.Drawables
{
	public partial class AnimationDrawable : Drawable
	{
		public bool IsRunning { get; private set; }

		public void Start()
		{
			IsRunning = true;
		}

		public void Stop()
		{
			IsRunning = false;
		}
	}
}
