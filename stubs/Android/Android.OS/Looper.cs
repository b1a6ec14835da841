// Stand-in of Android.OS.Looper (Mono.Android binding): the message queue of a thread. The main
// looper is the app's UI loop; the host (Android.Host.AppHost) runs it on its own thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
	public partial class Looper : Java.Lang.Object
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		internal Thread Thread;

		public static Looper MainLooper { get; } = new Looper();

		internal bool IsCurrentThread
		{
			get { return Thread == System.Threading.Thread.CurrentThread; }
		}

		internal void Post(Action action)
		{
			queue.Add(action);
		}

		internal void PostDelayed(Action action, long delayMillis)
		{
			Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(t => Post(action));
		}

		// Runs one queued message, waiting at most timeoutMillis for one; false when none came. The
		// thread that runs the loop is the loop's thread.
		internal bool RunOne(int timeoutMillis)
		{
			Thread = System.Threading.Thread.CurrentThread;
			if (!queue.TryTake(out Action action, timeoutMillis))
				return false;
			Host.AppHost.Run(action);
			return true;
		}

		// The loop of a HandlerThread: runs its messages on the calling thread.
		internal void Loop()
		{
			Thread = System.Threading.Thread.CurrentThread;
			foreach (Action action in queue.GetConsumingEnumerable())
				Host.AppHost.Run(action);
		}
	}
}
