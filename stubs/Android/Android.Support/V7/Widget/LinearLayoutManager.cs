// Stand-in of Android.Support.V7.Widget.LinearLayoutManager (Xamarin.Android.Support.v7.RecyclerView):
// lays a RecyclerView's rows out in a line; the host shows them in order.
using Android.Content;

namespace Android.Support.V7.Widget
{
	public partial class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Vertical = 1;

		public LinearLayoutManager(Context context)
		{
		}

		public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
		{
		}
	}
}
