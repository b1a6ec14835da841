// Stand-in of Android.Widget.ToastLength (Mono.Android binding): how long a toast stays.
namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}
}
