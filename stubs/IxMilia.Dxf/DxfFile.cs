// Replacement of IxMilia.Dxf's DxfFile (the IxMilia.Dxf package is not served here): a drawing of a header and
// entities, saved as an ASCII DXF file (AutoCAD R12 layout: HEADER and ENTITIES sections, then EOF).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IxMilia.Dxf.Entities;
using IxMilia.Dxf.Sections;

namespace IxMilia.Dxf
{
    public class DxfFile
    {
        public DxfHeader Header { get; } = new DxfHeader();

        public IList<DxfEntity> Entities { get; } = new List<DxfEntity>();

        public void Save(Stream stream)
        {
            StreamWriter writer = new StreamWriter(stream);
            DxfHeaderSection.Write(writer, Header);
            DxfEntitiesSection.Write(writer, Entities);
            WritePair(writer, 0, "EOF");
            writer.Flush();
        }

        // One group code and its value, each on its own line.
        internal static void WritePair(TextWriter writer, int code, string value)
        {
            writer.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            writer.Write("\r\n");
            writer.Write(value);
            writer.Write("\r\n");
        }

        internal static void WritePair(TextWriter writer, int code, double value)
        {
            WritePair(writer, code, value.ToString("0.0###############", CultureInfo.InvariantCulture));
        }

        internal static void WritePoint(TextWriter writer, int code, DxfPoint point)
        {
            WritePair(writer, code, point.X);
            WritePair(writer, code + 10, point.Y);
            WritePair(writer, code + 20, point.Z);
        }
    }
}
