// Stand-in of Android.Util.IAttributeSet (Mono.Android binding): the XML attributes a view is
// inflated with.
namespace Android.Util
{
	public partial interface IAttributeSet
	{
	}
}
