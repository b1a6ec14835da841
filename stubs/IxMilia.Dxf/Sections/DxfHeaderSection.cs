// Replacement of IxMilia.Dxf's header section writer (the IxMilia.Dxf package is not served here): the HEADER
// section with the file version (AC1009, R12) and the drawing units.
using System.Globalization;
using System.IO;

namespace IxMilia.Dxf.Sections
{
    internal static class DxfHeaderSection
    {
        internal static void Write(TextWriter writer, DxfHeader header)
        {
            DxfFile.WritePair(writer, 0, "SECTION");
            DxfFile.WritePair(writer, 2, "HEADER");
            DxfFile.WritePair(writer, 9, "$ACADVER");
            DxfFile.WritePair(writer, 1, "AC1009");
            DxfFile.WritePair(writer, 9, "$INSUNITS");
            DxfFile.WritePair(writer, 70, ((int)header.DefaultDrawingUnits).ToString(CultureInfo.InvariantCulture));
            DxfFile.WritePair(writer, 0, "ENDSEC");
        }
    }
}
