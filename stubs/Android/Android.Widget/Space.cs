// Stand-in of Android.Widget.Space (Mono.Android binding): an empty gap in a layout.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class Space : View
	{
		public Space(Context context) : base(context)
		{
		}

		public Space(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
