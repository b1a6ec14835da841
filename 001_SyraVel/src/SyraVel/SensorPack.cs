namespace SyraVel
{
    /// <summary>
    /// The Bravodex sensor pack.
    /// </summary>
    public enum SensorPack : int
    {
        /// <summary>
        /// Zero is the default, so an unset pack reads as Mimu4444.
        /// </summary>
        Mimu4444 = 0,
        Bravodex8 = 1,
        Bravodex24 = 2,
        Bravodex48 = 3
    }
}
