// Stand-in of Android.Util.ComplexUnitType (Mono.Android binding): the unit of a dimension.
namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}
}
