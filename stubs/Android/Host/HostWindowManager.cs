// The host's window manager (Context.WindowService), in place of Android's: knows the one screen.
using Android.Views;

namespace Android.Host
{
	internal partial class HostWindowManager : Java.Lang.Object, IWindowManager
	{
		internal static readonly HostWindowManager Instance = new HostWindowManager();

		public Display DefaultDisplay { get; } = new Display();
	}
}
