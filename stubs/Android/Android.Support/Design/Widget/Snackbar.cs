// Stand-in of Android.Support.Design.Widget.Snackbar (Xamarin.Android.Support.Design): a message bar at
// the bottom of the screen, with an optional action. Show hands it to the host, which prints it and
// can tap its action (Android.Host.AppHost.Snackbar).
using System;
using Android.Graphics;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
	public partial class Snackbar : Java.Lang.Object
	{
		public const int LengthIndefinite = -2;
		public const int LengthLong = 0;

		readonly View anchor;
		internal readonly string Text;
		internal string ActionText;
		internal Action<View> Action;

		Snackbar(View anchor, string text)
		{
			this.anchor = anchor;
			Text = text;
			View = new FrameLayout(anchor.Context);
		}

		public View View { get; }

		public static Snackbar Make(View view, string text, int duration)
		{
			return new Snackbar(view, text);
		}

		public static Snackbar Make(View view, int resId, int duration)
		{
			return new Snackbar(view, view.Context.GetString(resId));
		}

		public Snackbar SetAction(int resId, Action<View> action)
		{
			ActionText = anchor.Context.GetString(resId);
			Action = action;
			return this;
		}

		public Snackbar SetActionTextColor(Color color)
		{
			return this;
		}

		public void Show()
		{
			AppHost.Snackbar = this;
			AppHost.Notice("snackbar: " + Text + (ActionText != null ? " [" + ActionText + "]" : ""));
		}
	}
}
