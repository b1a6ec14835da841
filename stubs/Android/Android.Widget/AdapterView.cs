// Stand-in of Android.Widget.AdapterView (Mono.Android binding): a group whose children come from an
// adapter; the app only imports its nested names.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public partial class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context)
		{
		}
	}
}
