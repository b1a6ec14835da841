// Stand-in of Android.Locations.Address (Mono.Android binding): a place found by the Geocoder.
namespace Android.Locations
{
	public partial class Address : Java.Lang.Object
	{
		public Address(Java.Util.Locale locale)
		{
		}

		public string CountryCode { get; set; }

		public string PostalCode { get; set; }
	}
}
