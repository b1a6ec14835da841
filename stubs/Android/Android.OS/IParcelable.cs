// Stand-in of Android.OS.IParcelable (Mono.Android binding): a value that Android can put into an
// Intent, such as a content Uri.
namespace Android.OS
{
	public partial interface IParcelable
	{
	}
}
