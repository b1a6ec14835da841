// Stand-in of Android.Text.Html (Mono.Android binding): turns HTML into display text. Tags give way
// to their text (a <br> to a line break), entities are decoded and runs of white space become one
// space, as on Android; the styling spans (<sup>, <small>...) are not kept.
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
	public partial class Html : Java.Lang.Object
	{
		public static ISpanned FromHtml(string source)
		{
			return FromHtml(source, FromHtmlOptions.ModeLegacy);
		}

		public static ISpanned FromHtml(string source, FromHtmlOptions flags)
		{
			string text = Regex.Replace(source, @"\s+", " ");
			text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<[^>]*>", "");
			return new SpannableString(WebUtility.HtmlDecode(text));
		}
	}
}
