// Stand-in of Android.Locations.LocationManager (Mono.Android binding): the location service, with one
// provider, "gps". No fix ever arrives by itself: SetTestProviderLocation (as on Android, for a test
// provider) gives one, which becomes the last known location and goes to the listeners. The state
// is process-wide, as the device's is.
using System.Collections.Generic;
using System.Linq;

namespace Android.Locations
{
	public partial class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";

		static readonly object sync = new object();
		static readonly List<ILocationListener> listeners = new List<ILocationListener>();
		static Location lastKnown;

		internal LocationManager()
		{
		}

		public IList<string> GetProviders(Criteria criteria, bool enabledOnly)
		{
			return new List<string> { GpsProvider };
		}

		public Location GetLastKnownLocation(string provider)
		{
			lock (sync)
			{
				return provider == GpsProvider ? lastKnown : null;
			}
		}

		public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
		{
			lock (sync)
			{
				if (!listeners.Contains(listener))
				{
					listeners.Add(listener);
				}
			}
		}

		public void RemoveUpdates(ILocationListener listener)
		{
			lock (sync)
			{
				listeners.Remove(listener);
			}
		}

		public void SetTestProviderLocation(string provider, Location loc)
		{
			ILocationListener[] hearers;
			lock (sync)
			{
				lastKnown = loc;
				hearers = listeners.ToArray();
			}
			foreach (ILocationListener l in hearers)
			{
				l.OnLocationChanged(loc);
			}
		}
	}
}
