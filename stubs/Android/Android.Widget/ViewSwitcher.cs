// Stand-in of Android.Widget.ViewSwitcher (Mono.Android binding): a ViewAnimator of two children, made
// by its factory; each change shows the other one.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class ViewSwitcher : ViewAnimator
	{
		public ViewSwitcher(Context context) : base(context)
		{
		}

		public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		internal int Shown;

		public void SetFactory(IViewFactory factory)
		{
			AddView(factory.MakeView());
			AddView(factory.MakeView());
			GetChildAt(1).Visibility = ViewStates.Gone;
		}

		// The child that the next change shows, made visible in place of the current one.
		internal View ShowNext()
		{
			GetChildAt(Shown).Visibility = ViewStates.Gone;
			Shown = 1 - Shown;
			View next = GetChildAt(Shown);
			next.Visibility = ViewStates.Visible;
			return next;
		}

		public partial interface IViewFactory
		{
			View MakeView();
		}
	}
}
