// Stand-in of Android.Support.Constraints.ConstraintLayout (Xamarin.Android.Support.Constraint.Layout):
// a group that places its children by constraints; a plain group here.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.Constraints
{
	public partial class ConstraintLayout : ViewGroup
	{
		public ConstraintLayout(Context context) : base(context)
		{
		}

		public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}
	}
}
