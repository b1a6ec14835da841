namespace Bravodex.Classes
{
    /// <summary>
    /// A motion measurement run by SensorHandler; Status names what one of its updates reports.
    /// </summary>
    public class MotionMeasure
    {
        public enum Status
        {
            Searching,
            Connecting,
            FirstData,
            EngineUpdate,
            Error,
            StationaryChange,
            HoldStill,
            WrongSide
        }
    }
}
