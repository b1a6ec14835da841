// Stand-in of Android.Net.Http.SslError (Mono.Android binding): a TLS certificate error seen by a
// WebView; none arises here.
namespace Android.Net.Http
{
	public partial class SslError : Java.Lang.Object
	{
	}
}
