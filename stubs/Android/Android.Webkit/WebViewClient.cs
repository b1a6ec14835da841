// Stand-in of Android.Webkit.WebViewClient (Mono.Android binding): hears what a WebView's page does.
// The base callbacks do nothing.
using Android.Net.Http;

namespace Android.Webkit
{
	public partial class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageFinished(WebView view, string url)
		{
		}

		public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
		{
		}

		public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
		{
		}

		public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
		{
		}
	}
}
