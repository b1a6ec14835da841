namespace SyraVel
{
    /// <summary>
    /// Values of a result's smoothness check.
    /// </summary>
    public enum SmoothingErrorFlag : int
    {
        noErrors = 0
    }
}
