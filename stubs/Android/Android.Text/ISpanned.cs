// Stand-in of Android.Text.ISpanned (Mono.Android binding): text with markup spans; here only its
// characters are kept.
namespace Android.Text
{
	public partial interface ISpanned : Java.Lang.ICharSequence
	{
	}
}
