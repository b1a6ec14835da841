// Stand-in of Android.Webkit.WebSettings (Mono.Android binding): a WebView's settings.
namespace Android.Webkit
{
	public partial class WebSettings : Java.Lang.Object
	{
		internal WebSettings()
		{
		}

		public bool JavaScriptEnabled { get; set; }
	}
}
