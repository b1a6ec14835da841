// Stand-in of Android.Locations.Criteria (Mono.Android binding): what a location provider must offer.
namespace Android.Locations
{
	public partial class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
	}
}
