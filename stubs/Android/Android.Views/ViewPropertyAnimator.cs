// Stand-in of Android.Views.ViewPropertyAnimator (Mono.Android binding): animates a view's properties.
// Here an animation ends at once: the view takes its end values and, on the next turn of the UI loop,
// the listener hears the start and the end.
using Android.Animation;
using Android.Host;

namespace Android.Views
{
	public partial class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		Animator.IAnimatorListener listener;
		int run;

		internal ViewPropertyAnimator(View view)
		{
			this.view = view;
		}

		public ViewPropertyAnimator SetDuration(long duration)
		{
			return this;
		}

		public ViewPropertyAnimator SetStartDelay(long startDelay)
		{
			return this;
		}

		public ViewPropertyAnimator SetListener(Animator.IAnimatorListener listener)
		{
			this.listener = listener;
			return this;
		}

		public ViewPropertyAnimator Alpha(float value)
		{
			view.Alpha = value;
			int thisRun = ++run;
			AppHost.Post(() =>
			{
				if (thisRun != run || listener == null)
					return;
				listener.OnAnimationStart(null);
				listener.OnAnimationEnd(null);
			});
			return this;
		}

		public void Cancel()
		{
			run++;
		}
	}
}
