// Stand-in of Android.Locations.Availability (Mono.Android binding): the state of a location provider.
namespace Android.Locations
{
	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2
	}
}
