// Stand-in of Android.Support.V7.Widget.CardView (Xamarin.Android.Support.v7.CardView): a framed card,
// a FrameLayout here.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
	public partial class CardView : FrameLayout
	{
		public CardView(Context context) : base(context)
		{
		}

		public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}
	}
}
