using System;
using SyraVel;

namespace Bravodex.Classes
{
    /// <summary>
    /// One update of a motion measurement: what happened, the engine's status and, where the
    /// update carries one, a copy of the engine's result.
    /// </summary>
    public class MotionMeasureEventArgs : EventArgs
    {
        public MotionMeasure.Status Status { get; set; }
        public StatusFlag EngineStatus { get; set; }
        public BravodexResult EngineResult { get; set; }
    }
}
