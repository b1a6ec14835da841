// Stand-in of Android.Widget.Toast (Mono.Android binding): a short message over the screen. Show hands
// its text to the host, which prints it.
using Android.Content;
using Android.Host;

namespace Android.Widget
{
	public partial class Toast : Java.Lang.Object
	{
		readonly string text;

		Toast(string text)
		{
			this.text = text;
		}

		public static Toast MakeText(Context context, int resId, ToastLength duration)
		{
			return new Toast(context.GetString(resId));
		}

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text);
		}

		public void Show()
		{
			AppHost.Notice("toast: " + text);
		}

		public void Cancel()
		{
		}
	}
}
