// Replacement of IxMilia.Dxf's DxfHeader (the IxMilia.Dxf package is not served here): the header variables
// that the app sets, the drawing units ($INSUNITS).
namespace IxMilia.Dxf
{
    public class DxfHeader
    {
        public DxfUnits DefaultDrawingUnits { get; set; } = DxfUnits.Unitless;
    }
}
