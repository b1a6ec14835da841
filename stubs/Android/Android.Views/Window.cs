// Stand-in of Android.Views.Window (Mono.Android binding): the window of an activity or dialog; it
// keeps its flags and keyboard mode.
namespace Android.Views
{
	public partial class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }

		public SoftInput SoftInputMode { get; private set; }

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
		{
			Flags = (Flags & ~mask) | (flags & mask);
		}

		public void SetSoftInputMode(SoftInput mode)
		{
			SoftInputMode = mode;
		}
	}
}
