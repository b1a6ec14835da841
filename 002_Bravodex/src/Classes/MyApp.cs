namespace BravodexLib
{
    /// <summary>
    /// Option codes stored in BravodexSettings. The values are the ones the option screens and
    /// Measurement switch on (for example CircleResultMode 0 = radius ... 3 = area).
    /// </summary>
    public static class MyApp
    {
        // PrintDimensionsOrLabels
        public const int PRINT_SHOW_NONE_HEADER = 0;
        public const int PRINT_SHOW_DIMENSIONS = 1;
        public const int PRINT_SHOW_LABELS = 2;

        // CircleResultMode
        public const int MIS_PI_RADIUS = 0;
        public const int MIS_PI_DIAMETER = 1;
        public const int MIS_PI_CIRCUMFERENCE = 2;
        public const int MIS_PI_AREA = 3;

        // ArcResultMode
        public const int MIS_ARC_ArcLength = 0;
        public const int MIS_ARC_ArcAngle = 1;
        public const int MIS_ARC_Area = 2;
        public const int MIS_ARC_ChordLength = 3;
        public const int MIS_ARC_Radius = 4;

        // PolygonMode (0 = best fit, 1 = plan view) and PolygonOutput (0 = area only)
        public const int MIS_BESTFIT = 0;
        public const int MIS_BESTFIT_AREA_ONLY = 0;

        // DigitalLevelMode
        public const int MIS_FLAT_HORIZON = 0;
        public const int MIS_NOTCH_HORIZON = 1;

        // M3DOutputMode
        public const int SAVE_FILE_ONLY = 0;
        public const int SHARE = 2;

        /// <summary>
        /// M3DOutputFormat. DXF, DXF2D and CSV are the format numbers Measurement.ExportCAD takes.
        /// </summary>
        public static class OutputFormatEnum
        {
            public const int PDF = 0;
            public const int DXF = 1;
            public const int DXF2D = 2;
            public const int CSV = 3;
        }
    }
}
