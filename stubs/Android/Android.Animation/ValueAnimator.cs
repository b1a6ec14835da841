// Stand-in of Android.Animation.ValueAnimator (Mono.Android binding): an animation of a value; see
// Animator for how it runs here. Its update listeners hear the last value once.
using System.Collections.Generic;

namespace Android.Animation
{
	public partial class ValueAnimator : Animator
	{
		public partial interface IAnimatorUpdateListener
		{
			void OnAnimationUpdate(ValueAnimator animation);
		}

		public const int Infinite = -1;

		readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();

		public long Duration { get; private set; } = 300;

		public int RepeatCount { get; set; }

		public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;

		public void AddUpdateListener(IAnimatorUpdateListener listener)
		{
			updateListeners.Add(listener);
		}

		public ValueAnimator SetDuration(long duration)
		{
			Duration = duration;
			return this;
		}

		protected override void Run()
		{
			foreach (IAnimatorUpdateListener l in updateListeners.ToArray())
			{
				l.OnAnimationUpdate(this);
			}
		}

		protected override bool RunsForever
		{
			get { return RepeatCount == Infinite; }
		}
	}
}
