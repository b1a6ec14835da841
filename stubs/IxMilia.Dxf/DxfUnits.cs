// Replacement of IxMilia.Dxf's DxfUnits (the IxMilia.Dxf package is not served here): the drawing units, valued
// as DXF's $INSUNITS codes.
namespace IxMilia.Dxf
{
    public enum DxfUnits
    {
        Unitless = 0,
        Inches = 1,
        Feet = 2,
        Meters = 6
    }
}
