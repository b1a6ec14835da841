// Stand-in of Android.Text.TextUtils (Mono.Android binding): text helpers.
using System.Linq;

namespace Android.Text
{
	public partial class TextUtils : Java.Lang.Object
	{
		// The pieces joined into one text, in order.
		public static Java.Lang.ICharSequence ConcatFormatted(params Java.Lang.ICharSequence[] text)
		{
			return new SpannableString(string.Concat(text.Select(t => t?.ToString())));
		}
	}
}
