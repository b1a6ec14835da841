// Stand-in of Android.Views.WindowManagerFlags (Mono.Android binding): flags of a window.
using System;

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 0x80
	}
}
