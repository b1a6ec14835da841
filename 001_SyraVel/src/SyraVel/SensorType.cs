namespace SyraVel
{
    /// <summary>
    /// The Bravodex sensor types.
    /// </summary>
    public enum SensorType : int
    {
        /// <summary>
        /// Zero is the default, so an unset field reads as ACCEL.
        /// </summary>
        ACCEL = 0,
        GYRO = 1,
        MAG = 2
    }
}
