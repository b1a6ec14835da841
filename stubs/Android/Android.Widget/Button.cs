// Stand-in of Android.Widget.Button (Mono.Android binding): a text view to tap.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}
	}
}
