// Stand-in of Java.Util.Locale (Mono.Android binding): the device locale, taken from the current .NET
// culture (English when the culture is the invariant one).
using System.Globalization;

namespace Java.Util
{
	public partial class Locale : Java.Lang.Object
	{
		public Locale(string language, string country)
		{
			Language = language;
			Country = country;
		}

		public static Locale Default
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentCulture;
				if (string.IsNullOrEmpty(culture.Name))
				{
					return new Locale("en", "");
				}
				string country = culture.IsNeutralCulture ? "" : new RegionInfo(culture.Name).TwoLetterISORegionName;
				return new Locale(culture.TwoLetterISOLanguageName, country);
			}
		}

		public string Country { get; }

		public string Language { get; }

		public string ToLanguageTag()
		{
			return Country.Length == 0 ? Language : Language + "-" + Country;
		}

		public override string ToString()
		{
			return Country.Length == 0 ? Language : Language + "_" + Country;
		}
	}
}
