// Stand-in of Android.Widget.CheckBox (Mono.Android binding): a box to tick.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context)
		{
		}

		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
