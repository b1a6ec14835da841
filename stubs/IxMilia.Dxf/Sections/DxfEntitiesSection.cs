// Replacement of IxMilia.Dxf's entities section writer (the IxMilia.Dxf package is not served here): the
// ENTITIES section with each entity in order.
using System.Collections.Generic;
using System.IO;
using IxMilia.Dxf.Entities;

namespace IxMilia.Dxf.Sections
{
    internal static class DxfEntitiesSection
    {
        internal static void Write(TextWriter writer, IEnumerable<DxfEntity> entities)
        {
            DxfFile.WritePair(writer, 0, "SECTION");
            DxfFile.WritePair(writer, 2, "ENTITIES");
            foreach (DxfEntity entity in entities)
            {
                entity.Write(writer);
            }
            DxfFile.WritePair(writer, 0, "ENDSEC");
        }
    }
}
