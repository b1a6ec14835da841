namespace SyraVel
{
    /// <summary>
    /// Values are set explicitly, so a stored or serialized number maps back to the same mode even
    /// if members are reordered.
    /// </summary>
    public enum BravodexModes : int
    {
        /// <summary>
        /// Zero is the default for an unset field, so an uninitialised mode reads as Calibration.
        /// </summary>
        Calibration = 0,
        Object = 1,
        Space = 2,
        AngleLines = 3,
        AngleSurfaces = 4,
        HeightDiff = 5,
        Gradient = 6,
        GradientDist = 7,
        HLevel = 8,
        VLevel = 9,
        HLevelDist = 10,
        VLevelDist = 11,
        RiseRun = 12,
        Piperun = 13,
        Circle = 14,
        Arc = 15,
        Thickness = 16,
        Area2D = 17,
        Volume3D = 18,
        Points3D = 19,
        Layout = 20,
        DigitalLevel = 21,
        IrregularShape = 22,
        Polygon = 23,
        IrregularCurveLength = 24,
        Trajectory3D = 25
    }
}
