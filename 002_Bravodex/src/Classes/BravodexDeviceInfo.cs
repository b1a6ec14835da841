namespace Bravodex.Classes
{
    /// <summary>
    /// A module heard while scanning: its advertised name, its address and its signal.
    /// </summary>
    public class BravodexDeviceInfo
    {
        public string DeviceName { get; set; }
        public string DeviceMAC { get; set; }
        public int RSSI { get; set; }
        /// <summary>
        /// 0 to 4 bars, set by UpdateSignalLevel.
        /// </summary>
        public int SignalLevel { get; private set; }

        /// <summary>
        /// Stores the RSSI and sets the level: -60 dBm or stronger gives 4, each 10 dB weaker one
        /// less, below -90 dBm 0. Returns true when the level changed.
        /// </summary>
        public bool UpdateSignalLevel(int rssi)
        {
            RSSI = rssi;
            int level = rssi >= -60 ? 4 : rssi >= -70 ? 3 : rssi >= -80 ? 2 : rssi >= -90 ? 1 : 0;
            bool changed = level != SignalLevel;
            SignalLevel = level;
            return changed;
        }
    }
}
