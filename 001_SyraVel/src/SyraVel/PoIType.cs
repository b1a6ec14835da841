namespace SyraVel
{
    /// <summary>
    /// The Point of Interest Type.
    /// </summary>
    public enum PoIType : int
    {
        /// <summary>
        /// Zero is the default, so an unset point reads as Corner.
        /// </summary>
        Corner = 0,
        Other = 1,
        EndOfMove = 2
    }
}
