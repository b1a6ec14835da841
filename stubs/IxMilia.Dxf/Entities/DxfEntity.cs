// Replacement of IxMilia.Dxf's DxfEntity (the IxMilia.Dxf package is not served here): an entity of the
// ENTITIES section, on layer 0.
using System.IO;

namespace IxMilia.Dxf.Entities
{
    public abstract class DxfEntity
    {
        internal abstract string EntityType { get; }

        internal void Write(TextWriter writer)
        {
            DxfFile.WritePair(writer, 0, EntityType);
            DxfFile.WritePair(writer, 8, "0");
            WriteValues(writer);
        }

        internal abstract void WriteValues(TextWriter writer);
    }
}
