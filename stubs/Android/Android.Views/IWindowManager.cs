// Stand-in of Android.Views.IWindowManager (Mono.Android binding): the system's window manager, which
// knows the screen.
namespace Android.Views
{
	public partial interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}
}
