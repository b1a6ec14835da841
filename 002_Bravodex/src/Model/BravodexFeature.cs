/*
 * Holds a named feature tied to a module ID and an expiry time.
 */
using System;

namespace Bravodex.Model
{
    public class BravodexFeature
    {
        public string FeatureName { get; set; }
        public DateTime AllowedUntil { get; set; }
        public int ModuleID { get; set; }
    }
}
