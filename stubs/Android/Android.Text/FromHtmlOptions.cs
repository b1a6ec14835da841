// Stand-in of Android.Text.FromHtmlOptions (Mono.Android binding): how Html.FromHtml separates blocks.
namespace Android.Text
{
	public enum FromHtmlOptions
	{
		ModeLegacy = 0
	}
}
