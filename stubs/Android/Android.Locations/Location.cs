// Stand-in of Android.Locations.Location (Mono.Android binding): a position fix.
namespace Android.Locations
{
	public partial class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public double Altitude { get; set; }
	}
}
