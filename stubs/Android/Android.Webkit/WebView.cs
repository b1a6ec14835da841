// Stand-in of Android.Webkit.WebView (Mono.Android binding): a view showing a web page. It fetches and
// shows nothing: it keeps the address, and, as a device does once a page has loaded, tells its client
// that the page finished, through the UI loop.
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public partial class WebView : ViewGroup
	{
		public WebView(Context context) : base(context)
		{
		}

		public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public WebSettings Settings { get; } = new WebSettings();

		public WebViewClient WebViewClient { get; private set; }

		public string Url { get; private set; }

		public void LoadUrl(string url)
		{
			Url = url;
			new Handler().Post(() =>
			{
				if (Url == url)
				{
					WebViewClient?.OnPageFinished(this, url);
				}
			});
		}

		public void SetWebViewClient(WebViewClient client)
		{
			WebViewClient = client;
		}

		public void StopLoading()
		{
		}
	}
}
