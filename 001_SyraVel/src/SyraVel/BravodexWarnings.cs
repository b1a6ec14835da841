/*
 * Gives every Bravodex warning an explicit int code, so each name keeps its number whatever the
 * order of members. The names at the end are aliases: each takes the value of a primary member, so
 * both names compare equal and cast to the same int.
 */
namespace SyraVel
{
    /// <summary>
    /// The Bravodex Warnings.
    /// </summary>
    public enum BravodexWarnings : int
    {
        /// <summary>
        /// Zero, so a default or uninitialised BravodexWarnings field reads as Time.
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
        InconsistentMeasurements = 18,
        IntersectShape = 19,
        MagnitudeFluctuation = 20,
        MagnitudeOnPlaneFluctuation = 21,
        MeasurementUnstable = 22,
        Misc = 23,
        NonSmoothMovement = 24,
        Off_Axis = 25,
        PIPE_RUN_OUTLIERS = 26,
        SidewaysDifference = 27,
        TrackerpointAnomaly = 28,
        ValueDifference = 29,
        falldown = 30,
        phoneOrientation = 31,
        poorSmoothing = 32,
        WarningNoSpaceDetected = 33,
        PointDistanceRatio = 34,
        ReferenceOutOfFrame = 35,
        MeasurementNotStable = 36,
        ConfidenceTooLowForSpeckleReading = 37,

        // The same warnings under other names.
        InconsistentMeasurement = InconsistentMeasurements,
        /// <summary>
        /// An alias shares its target's value, so ToString or Enum.GetName on such a value may
        /// return either name; code should not depend on which name is printed.
        /// </summary>
        inconsistentMeasurements = InconsistentMeasurements,
        WarningTiming = Time,
        WarningMovement = UnexpectedMovement,
        WarningNoRotation = TooMuchRotation,
        WarningNo180Rotation = Space180,
        WarningRotationTooFast = RotationTooFast,
        WarningJerk = CrashImpact,
        WarningShapeInvalid = ShapeInvalid
    }
}
