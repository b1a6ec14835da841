using System;

namespace Bravodex.Classes
{
    /// <summary>
    /// A problem met while measuring; FlagWarnBluetooth5 asks for the Bluetooth 5 warning.
    /// </summary>
    public class MeasurementErrorEventArgs : EventArgs
    {
        public bool FlagWarnBluetooth5 { get; set; }
    }
}
