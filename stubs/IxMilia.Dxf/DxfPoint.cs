// Replacement of IxMilia.Dxf's DxfPoint (the IxMilia.Dxf package is not served here): a point in drawing units.
namespace IxMilia.Dxf
{
    public struct DxfPoint
    {
        public DxfPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }
}
