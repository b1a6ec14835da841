// Stand-in of Android.Locations.ILocationListener (Mono.Android binding): hears location updates.
using Android.OS;

namespace Android.Locations
{
	public partial interface ILocationListener
	{
		void OnLocationChanged(Location location);

		void OnProviderDisabled(string provider);

		void OnProviderEnabled(string provider);

		void OnStatusChanged(string provider, Availability status, Bundle extras);
	}
}
