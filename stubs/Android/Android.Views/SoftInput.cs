// Stand-in of Android.Views.SoftInput (Mono.Android binding): when a window shows the keyboard.
namespace Android.Views
{
	public enum SoftInput
	{
		StateVisible = 4
	}
}
