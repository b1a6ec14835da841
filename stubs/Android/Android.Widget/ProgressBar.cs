// Stand-in of Android.Widget.ProgressBar (Mono.Android binding): a spinner that shows work going on.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context)
		{
		}

		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
