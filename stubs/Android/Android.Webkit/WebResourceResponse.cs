// Stand-in of Android.Webkit.WebResourceResponse (Mono.Android binding): an HTTP response to a page load; the WebView stand-in
// loads nothing, so none arises.
namespace Android.Webkit
{
	public partial class WebResourceResponse : Java.Lang.Object
	{
	}
}
