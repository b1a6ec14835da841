// Stand-in of Android.Views.FocusSearchDirection (Mono.Android binding): a direction to scroll or move
// focus in.
namespace Android.Views
{
	public enum FocusSearchDirection
	{
		Up = 33,
		Down = 130
	}
}
