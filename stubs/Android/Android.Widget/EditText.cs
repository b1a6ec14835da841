// Stand-in of Android.Widget.EditText (Mono.Android binding): a text view the user types into.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SetSelection(int index)
		{
		}
	}
}
