namespace SyraVel
{
    /// <summary>
    /// The Bravodex sensor types.
    /// </summary>
    public enum SensorType : int
    {
        /// <summary>
        /// Zero is the default, so an unset field reads as Accelerometer.
        /// </summary>
        Accelerometer = 0,
        Gyroscope = 1,
        MAG = 2,
        ACCEL = Accelerometer,
        GYRO = Gyroscope
    }
}
