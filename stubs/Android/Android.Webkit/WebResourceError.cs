// Stand-in of Android.Webkit.WebResourceError (Mono.Android binding): a failed page load; the WebView stand-in
// loads nothing, so none arises.
namespace Android.Webkit
{
	public partial class WebResourceError : Java.Lang.Object
	{
	}
}
