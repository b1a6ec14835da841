// Replacement of IxMilia.Dxf's DxfModelPoint (the IxMilia.Dxf package is not served here): a POINT entity.
using System.IO;

namespace IxMilia.Dxf.Entities
{
    public class DxfModelPoint : DxfEntity
    {
        public DxfModelPoint(DxfPoint location)
        {
            Location = location;
        }

        public DxfPoint Location { get; }

        internal override string EntityType => "POINT";

        internal override void WriteValues(TextWriter writer)
        {
            DxfFile.WritePoint(writer, 10, Location);
        }
    }
}
