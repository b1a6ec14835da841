// Stand-in of Android.OS.HandlerThread (Mono.Android binding): a thread that runs its own Looper.
using System.Threading;

namespace Android.OS
{
	public partial class HandlerThread : Java.Lang.Object
	{
		readonly Thread thread;

		public HandlerThread(string name)
		{
			Looper = new Looper();
			thread = new Thread(Looper.Loop) { Name = name, IsBackground = true };
		}

		public Looper Looper { get; }

		public void Start()
		{
			thread.Start();
		}
	}
}
