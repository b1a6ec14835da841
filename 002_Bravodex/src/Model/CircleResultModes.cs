namespace Bravodex.Model
{
    /// <summary>
    /// Result label codes of the circling mode, read from BravodexSettings.CircleResultMode by
    /// MeasuringActivity.
    /// </summary>
    public static class CircleResultModes
    {
        public const int G = 0;
        public const int FTIN = 1;
        public const int IN = 2;
        public const int MM = 3;
        public const int TOT = 4;
        public const int FT = 5;
    }
}
