// Stand-in of Android.Webkit.IWebResourceRequest (Mono.Android binding): a request made by a WebView;
// the WebView stand-in makes none.
namespace Android.Webkit
{
	public partial interface IWebResourceRequest
	{
		bool IsForMainFrame { get; }
	}
}
