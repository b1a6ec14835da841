namespace SyraVel
{
    /// <summary>
    /// Indices of special entries in a result's points of interest.
    /// </summary>
    public enum PointFlag : int
    {
        /// <summary>
        /// The root point of an area: the first point of interest.
        /// </summary>
        Root = 0
    }
}
