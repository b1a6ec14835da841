// Stand-in of Android.Locations.Geocoder (Mono.Android binding): turns positions into addresses. This
// host has no geocoding service, so, as on a device without one, no address is found.
using System.Collections.Generic;
using Android.Content;

namespace Android.Locations
{
	public partial class Geocoder : Java.Lang.Object
	{
		public Geocoder(Context context)
		{
		}

		public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
		{
			return new List<Address>();
		}
	}
}
