// Stand-in of Android.Net.Uri (Mono.Android binding): a URI reference, kept as the text it was parsed
// from.
using Android.OS;

namespace Android.Net
{
	public partial class Uri : Java.Lang.Object, IParcelable
	{
		readonly string uriString;

		Uri(string uriString)
		{
			this.uriString = uriString;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return uriString;
		}
	}
}
