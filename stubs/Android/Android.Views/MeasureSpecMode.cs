// Stand-in of Android.Views.MeasureSpecMode (Mono.Android binding): how a parent limits a child's size.
namespace Android.Views
{
	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 0x40000000,
		AtMost = unchecked((int)0x80000000)
	}
}
