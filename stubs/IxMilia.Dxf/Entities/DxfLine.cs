// Replacement of IxMilia.Dxf's DxfLine (the IxMilia.Dxf package is not served here): a LINE entity from P1 to P2.
using System.IO;

namespace IxMilia.Dxf.Entities
{
    public class DxfLine : DxfEntity
    {
        public DxfLine(DxfPoint p1, DxfPoint p2)
        {
            P1 = p1;
            P2 = p2;
        }

        public DxfPoint P1 { get; }

        public DxfPoint P2 { get; }

        internal override string EntityType => "LINE";

        internal override void WriteValues(TextWriter writer)
        {
            DxfFile.WritePoint(writer, 10, P1);
            DxfFile.WritePoint(writer, 11, P2);
        }
    }
}
