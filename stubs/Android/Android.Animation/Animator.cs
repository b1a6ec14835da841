// Stand-in of Android.Animation.Animator (Mono.Android binding): the base of the animations. Here an
// animation takes no time: Start runs it to its end at once and tells its listeners (start, then
// end); one that repeats for ever keeps running until Cancel.
using System.Collections.Generic;

namespace Android.Animation
{
	public partial class Animator : Java.Lang.Object
	{
		public partial interface IAnimatorListener
		{
			void OnAnimationCancel(Animator animation);

			void OnAnimationEnd(Animator animation);

			void OnAnimationRepeat(Animator animation);

			void OnAnimationStart(Animator animation);
		}

		readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

		public long StartDelay { get; set; }

		public bool IsRunning { get; private set; }

		public void AddListener(IAnimatorListener listener)
		{
			listeners.Add(listener);
		}

		public void SetInterpolator(ITimeInterpolator value)
		{
		}

		public virtual void Start()
		{
			IsRunning = true;
			foreach (IAnimatorListener l in listeners.ToArray())
			{
				l.OnAnimationStart(this);
			}
			Run();
			if (!RunsForever)
			{
				End();
			}
		}

		public virtual void Cancel()
		{
			if (IsRunning)
			{
				foreach (IAnimatorListener l in listeners.ToArray())
				{
					l.OnAnimationCancel(this);
				}
				End();
			}
		}

		// Brings the animation to its last value.
		protected virtual void Run()
		{
		}

		protected virtual bool RunsForever
		{
			get { return false; }
		}

		void End()
		{
			IsRunning = false;
			foreach (IAnimatorListener l in listeners.ToArray())
			{
				l.OnAnimationEnd(this);
			}
		}
	}
}
