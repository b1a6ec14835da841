using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SyraVel;

namespace Bravodex.Classes
{
    /// <summary>
    /// A set of modes (tutorials completed, modes completed, modes used). It is stored inside the
    /// BravodexSettings JSON, with the modes written by name.
    /// </summary>
    public class ModesTracker
    {
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public HashSet<BravodexModes> Modes { get; set; } = new HashSet<BravodexModes>();

        /// <summary>
        /// Marking a mode that is already in the set changes nothing.
        /// </summary>
        public void MarkMode(BravodexModes mode)
        {
            Modes.Add(mode);
        }

        public bool Contains(BravodexModes mode)
        {
            return Modes.Contains(mode);
        }

        public int Count()
        {
            return Modes.Count;
        }

        public void Clear()
        {
            Modes.Clear();
        }

        /// <summary>
        /// The modes as a JSON array of names, for the support report.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(Modes, new StringEnumConverter());
        }
    }
}
