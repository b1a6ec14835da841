// Stand-in of Android.Content.IDialogInterface (Mono.Android binding): a dialog as its listeners see
// it.
namespace Android.Content
{
	public partial interface IDialogInterface
	{
	}
}
