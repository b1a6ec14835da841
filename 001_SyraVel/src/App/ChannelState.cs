/*
 * Holds one channel's numeric state and offers two reads over it and one write-back.
 * IsBoundaryState classifies three entries of Readings, stores the outcome in State and reports
 * whether it matches one value. It must run before Serialize if the serialized State is to reflect
 * the current readings. SumComponents adds three Components entries. Serialize renders Offset,
 * Scale, three entries each of Samples, Components and History, and State into one labelled
 * string. All array positions and labels come from EmbeddedResources and EmbeddedStrings lookups.
 */
using System;
using System.Linq;
using SyraVel;
using Newtonsoft.Json;

namespace App
{
    internal class ChannelState
    {
        /// <summary>
        /// Set by every IsBoundaryState call, whichever branch wins, and written as an integer at
        /// the end of Serialize.
        /// </summary>
        internal int State;
        /// <summary>
        /// IsBoundaryState reads three entries of this array, so it must be non-null and long
        /// enough for the looked-up indices, or the call throws.
        /// </summary>
        internal double[] Readings;
        internal double[] Samples;
        internal double[] Components;
        internal double[] Buffer;
        internal double[] History;
        internal double Offset;
        internal double Scale;
        internal int Index;
        internal int Length;
        internal int Order;
        internal int Mode;

        /// <summary>
        /// Checks, in order, whether one of the three readings lies beyond threshold (positive
        /// first, then negative) while the other two are within tolerance of zero. The first
        /// matching branch sets State, and no match gives the fallback value. When threshold is at
        /// least tolerance, at most one branch can match, because the dominant reading cannot also
        /// be within tolerance. Example: threshold 0.5 and tolerance 0.1, with readings 0.9, 0.02
        /// and -0.05, take the first branch.
        /// </summary>
        internal bool IsBoundaryState(double threshold, double tolerance)
        {
            double a = Readings[EmbeddedResources.ReadInt(3301)];
            double b = Readings[EmbeddedResources.ReadInt(3305)];
            double c = Readings[EmbeddedResources.ReadInt(3309)];
            if (a > threshold && Math.Abs(b) < tolerance && Math.Abs(c) < tolerance)
                State = EmbeddedResources.ReadInt(3313);
            else if (a < -threshold && Math.Abs(b) < tolerance && Math.Abs(c) < tolerance)
                State = EmbeddedResources.ReadInt(3317);
            else if (b > threshold && Math.Abs(a) < tolerance && Math.Abs(c) < tolerance)
                State = EmbeddedResources.ReadInt(3321);
            else if (b < -threshold && Math.Abs(a) < tolerance && Math.Abs(c) < tolerance)
                State = EmbeddedResources.ReadInt(3325);
            else if (c > threshold && Math.Abs(a) < tolerance && Math.Abs(b) < tolerance)
                State = EmbeddedResources.ReadInt(3329);
            else if (c < -threshold && Math.Abs(a) < tolerance && Math.Abs(b) < tolerance)
                State = EmbeddedResources.ReadInt(3333);
            else
                State = EmbeddedResources.ReadInt(3337);
            // Compares the freshly set State with one looked-up value, so the result is true for
            // only that one outcome.
            return State == EmbeddedResources.ReadInt(3341);
        }

        /// <summary>
        /// No bounds check is made: this throws if Components is null or shorter than any looked-up
        /// index.
        /// </summary>
        internal double SumComponents()
        {
            return Components[EmbeddedResources.ReadInt(3345)]
                + Components[EmbeddedResources.ReadInt(3349)]
                + Components[EmbeddedResources.ReadInt(3353)];
        }

        internal string Serialize()
        {
            // The same format string applies to every Samples, Components and History value.
            // Offset and Scale use the default ToString, so they follow the current culture
            // without this format.
            string format = EmbeddedStrings.ReadString(372);
            string separator = EmbeddedStrings.ReadString(377);
            // Slots never assigned below stay null, and string.Concat treats null as empty, so the
            // array only has to be large enough for the highest index used.
            string[] parts = new string[EmbeddedResources.ReadInt(3357)];
            parts[EmbeddedResources.ReadInt(3361)] = EmbeddedStrings.ReadString(313);
            parts[EmbeddedResources.ReadInt(3365)] = Offset.ToString();
            parts[EmbeddedResources.ReadInt(3369)] = EmbeddedStrings.ReadString(336);
            parts[EmbeddedResources.ReadInt(3373)] = Scale.ToString();
            parts[EmbeddedResources.ReadInt(3377)] = EmbeddedStrings.ReadString(341);
            parts[EmbeddedResources.ReadInt(3381)] = Samples[EmbeddedResources.ReadInt(3385)].ToString(format);
            parts[EmbeddedResources.ReadInt(3389)] = separator;
            parts[EmbeddedResources.ReadInt(3393)] = Samples[EmbeddedResources.ReadInt(3397)].ToString(format);
            parts[EmbeddedResources.ReadInt(3401)] = separator;
            parts[EmbeddedResources.ReadInt(3405)] = Samples[EmbeddedResources.ReadInt(3409)].ToString(format);
            parts[EmbeddedResources.ReadInt(3413)] = EmbeddedStrings.ReadString(382);
            parts[EmbeddedResources.ReadInt(3417)] = Components[EmbeddedResources.ReadInt(3421)].ToString(format);
            parts[EmbeddedResources.ReadInt(3425)] = separator;
            parts[EmbeddedResources.ReadInt(3429)] = Components[EmbeddedResources.ReadInt(3433)].ToString(format);
            parts[EmbeddedResources.ReadInt(3437)] = separator;
            parts[EmbeddedResources.ReadInt(3441)] = Components[EmbeddedResources.ReadInt(3445)].ToString(format);
            parts[EmbeddedResources.ReadInt(3449)] = EmbeddedStrings.ReadString(419);
            parts[EmbeddedResources.ReadInt(3453)] = History[EmbeddedResources.ReadInt(3457)].ToString(format);
            parts[EmbeddedResources.ReadInt(3461)] = separator;
            parts[EmbeddedResources.ReadInt(3465)] = History[EmbeddedResources.ReadInt(3469)].ToString(format);
            parts[EmbeddedResources.ReadInt(3473)] = separator;
            parts[EmbeddedResources.ReadInt(3477)] = History[EmbeddedResources.ReadInt(3481)].ToString(format);
            parts[EmbeddedResources.ReadInt(3485)] = EmbeddedStrings.ReadString(456);
            parts[EmbeddedResources.ReadInt(3489)] = State.ToString();
            return string.Concat(parts);
        }
    }
}
