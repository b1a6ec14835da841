// Stand-in of Android.Webkit.SslErrorHandler (Mono.Android binding): decides on a TLS error; the WebView stand-in
// loads nothing, so none arises.
namespace Android.Webkit
{
	public partial class SslErrorHandler : Java.Lang.Object
	{
	}
}
