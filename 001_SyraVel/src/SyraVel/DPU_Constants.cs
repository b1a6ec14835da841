namespace SyraVel
{
    /// <summary>
    /// Defaults of the device model.
    /// </summary>
    public static class DPU_Constants
    {
        /// <summary>
        /// Accepted deviation of the gyro sample interval, as a share of the nominal interval.
        /// </summary>
        public const double GYRO_DT_TOLERANCE_CONST = 0.5;

        /// <summary>
        /// Accepted deviation of the accelerometer sample interval, as a share of the nominal
        /// interval.
        /// </summary>
        public const double ACCEL_DT_TOLERANCE_CONST = 0.5;
    }
}
