// Stand-in of Android.Support.V7.Widget.DividerItemDecoration (Xamarin.Android.Support.v7.RecyclerView):
// lines between a RecyclerView's rows, which the host does not draw.
using Android.Content;

namespace Android.Support.V7.Widget
{
	public partial class DividerItemDecoration : RecyclerView.ItemDecoration
	{
		public const int Vertical = 1;

		public DividerItemDecoration(Context context, int orientation)
		{
		}
	}
}
