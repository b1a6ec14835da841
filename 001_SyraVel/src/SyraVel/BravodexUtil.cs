using System;

namespace SyraVel
{
    /// <summary>
    /// Constants of the result classes.
    /// </summary>
    public static class BravodexUtil
    {
        public const double ZERO = 0.0;

        public const double MSEC2SEC = 0.001;

        public const double RAD2DEG = 180.0 / Math.PI;

        /// <summary>
        /// Least horizontal share of a point's length that gives it a usable heading.
        /// </summary>
        public const double MAX_YPR_Z = 0.1;

        /// <summary>
        /// One full turn in radians.
        /// </summary>
        public const double ROLLOVER = 2.0 * Math.PI;

        /// <summary>
        /// Longest plausible measured distance, in metres.
        /// </summary>
        public const double SILLY_DISTANCE = 100.0;

        /// <summary>
        /// Highest plausible speed of a measuring movement, in metres per second.
        /// </summary>
        public const double SILLY_VELOCITY = 4.0;
    }
}
