// Stand-in of Android.Text.SpannableString (Mono.Android binding): text that can carry spans; here
// only its characters are kept.
namespace Android.Text
{
	public partial class SpannableString : Java.Lang.Object, ISpanned
	{
		readonly string text;

		public SpannableString(string source)
		{
			text = source ?? "";
		}

		public override string ToString()
		{
			return text;
		}
	}
}
