namespace SyraVel
{
    /// <summary>
    /// The Bravodex Warnings.
    /// </summary>
    public enum BravodexWarnings : int
    {
        /// <summary>
        /// Zero is the default, so an unset warning reads as Time.
        /// </summary>
        Time = 0,
        SensorFault = 1,
        UnexpectedMovement = 2,
        BadAverage = 3,
        TooMuchRotation = 4,
        Space180 = 5,
        RotationTooFast = 6,
        AccelSaturation = 7,
        CrashImpact = 8,
        ShapeInvalid = 9
    }
}
