/*
 * Stores a point as a coordinate array plus a BravodexPointTypeEnum tag, and lets a list of points
 * be flattened into a list of their coordinate arrays.
 */
using System.Collections.Generic;

namespace SyraVel
{
    public class BravodexPoint
    {
        private BravodexPoint.BravodexPointTypeEnum _pointType;
        private double[] _xyz;
        public BravodexPoint()
        {
            XYZ = new double[App.EmbeddedResources.ReadInt(3961)];
            // The cast does not check the value, so a number outside 0 to 6 still becomes a
            // BravodexPointTypeEnum.
            BravodexPointType = (BravodexPoint.BravodexPointTypeEnum)App.EmbeddedResources.ReadInt(3965);
        }

        public BravodexPoint(double[] xyz, BravodexPoint.BravodexPointTypeEnum type = BravodexPoint.BravodexPointTypeEnum.Default)
        {
            // An array of the expected length is kept by reference, so later edits through the
            // caller's array show in the point; a null xyz throws here.
            if (xyz.Length == App.EmbeddedResources.ReadInt(3969))
            {
                XYZ = xyz;
            }
            else
            {
                // Any other length gets a new array filled from three chosen indices of xyz; if
                // xyz is too short for them, an IndexOutOfRangeException results.
                double[] coordinates = new double[App.EmbeddedResources.ReadInt(3973)];
                coordinates[App.EmbeddedResources.ReadInt(3977)] = xyz[App.EmbeddedResources.ReadInt(3981)];
                coordinates[App.EmbeddedResources.ReadInt(3985)] = xyz[App.EmbeddedResources.ReadInt(3989)];
                coordinates[App.EmbeddedResources.ReadInt(3993)] = xyz[App.EmbeddedResources.ReadInt(3997)];
                XYZ = coordinates;
            }

            BravodexPointType = type;
        }

        public BravodexPoint.BravodexPointTypeEnum BravodexPointType
        {
            get
            {
                return _pointType;
            }
            set
            {
                _pointType = value;
            }
        }

        public double[] XYZ
        {
            get
            {
                return _xyz;
            }
            set
            {
                _xyz = value;
            }
        }

        public enum BravodexPointTypeEnum
        {
            Default = 0,
            IgnorePoint = 1,
            FlightPoint = 2,
            Meaurement = 3,
            Contour = 4,
            Pin = 5,
            Connect = 6,
        }
    }

    public static class BravodexPointExtensions
    {
        public static List<double[]> ExportXYZ(this List<BravodexPoint> points)
        {
            List<double[]> result = new List<double[]>();
            using (List<BravodexPoint>.Enumerator enumerator = points.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BravodexPoint point = enumerator.Current;
                    // Adds the point's own array, not a copy, so changing an exported array
                    // changes the point; an empty list gives an empty result and a null list
                    // throws.
                    result.Add(point.XYZ);
                }
            }

            return result;
        }
    }
}
