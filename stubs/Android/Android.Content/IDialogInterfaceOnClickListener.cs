// Stand-in of Android.Content.IDialogInterfaceOnClickListener (Mono.Android binding): told which item
// or button of a dialog was tapped.
namespace Android.Content
{
	public partial interface IDialogInterfaceOnClickListener
	{
		void OnClick(IDialogInterface dialog, int which);
	}
}
