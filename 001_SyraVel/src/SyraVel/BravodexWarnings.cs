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
        ShapeInvalid = 9,
        AverageCirC = 10,
        BAD_CONSISTENCY = 11,
        BALISTIC_AVERAGE_DIST = 12,
        BRAVODEX_WARNING_IMPORT_EVENTFL = 13,
        BRAVODEX_WARNING_PRECISION = 14,
        BRAVODEX_WARNING_REPEATP = 15,
        BRAVODEX_WARNING_REPEATW = 16,
        ImperfectGradient = 17,
        InconsistentMeasurement = 18,
        InconsistentMeasurements = 19,
        inconsistentMeasurements = 20,
        IntersectShape = 21,
        MagnitudeFluctuation = 22,
        MagnitudeOnPlaneFluctuation = 23,
        MeasurementUnstable = 24,
        Misc = 25,
        NonSmoothMovement = 26,
        Off_Axis = 27,
        PIPE_RUN_OUTLIERS = 28,
        SidewaysDifference = 29,
        TrackerpointAnomaly = 30,
        ValueDifference = 31,
        falldown = 32,
        phoneOrientation = 33,
        poorSmoothing = 34
    }
}
