/*
 * Holds one sensor reading: sensor type, value array and timestamp.
 */
using SyraVel;

namespace Bravodex.Classes
{
    class SensorDataObject
    {
        internal SensorType type;
        internal double[] data;
        internal double timestamp;
    }
}
