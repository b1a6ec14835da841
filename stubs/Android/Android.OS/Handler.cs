// Stand-in of Android.OS.Handler (Mono.Android binding): posts work to the queue of a Looper.
using System;

namespace Android.OS
{
	public partial class Handler : Java.Lang.Object
	{
		internal readonly Looper Looper;

		public Handler() : this(Looper.MainLooper)
		{
		}

		public Handler(Looper looper)
		{
			Looper = looper;
		}

		public bool Post(Action action)
		{
			Looper.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			Looper.PostDelayed(action, delayMillis);
			return true;
		}
	}
}
