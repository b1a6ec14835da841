// Stand-in of Android.App.Dialog (Mono.Android binding): a window over the activity. A shown dialog is
// listed by the host (Android.Host.AppHost.Dialogs) until it is dismissed.
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.App
{
	public partial class Dialog : Java.Lang.Object, IDialogInterface
	{
		public Window Window { get; } = new Window();

		public bool IsShowing
		{
			get { return AppHost.Dialogs.Contains(this); }
		}

		public void Show()
		{
			if (!IsShowing)
				AppHost.Dialogs.Add(this);
		}

		public void Dismiss()
		{
			AppHost.Dialogs.Remove(this);
		}

		public void Cancel()
		{
			Dismiss();
		}
	}
}
