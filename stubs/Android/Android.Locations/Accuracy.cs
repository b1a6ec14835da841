// Stand-in of Android.Locations.Accuracy (Mono.Android binding): the accuracy a Criteria asks for.
namespace Android.Locations
{
	public enum Accuracy
	{
		NoRequirement = 0,
		Fine = 1,
		Coarse = 2
	}
}
