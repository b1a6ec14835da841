// Stand-in of Android.Util.TypedValue (Mono.Android binding): converts a dimension to pixels.
namespace Android.Util
{
	public partial class TypedValue : Java.Lang.Object
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip:
					return value * metrics.Density;
				case ComplexUnitType.Sp:
					return value * metrics.ScaledDensity;
				default:
					return value;
			}
		}
	}
}
