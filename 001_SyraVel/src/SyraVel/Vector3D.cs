using App;

namespace SyraVel
{
    /// <summary>
    /// The geometry classes' names for AttitudeMath's vector arithmetic.
    /// </summary>
    public static class Vector3D
    {
        public static double MagnitudeOf(double[] vector)
        {
            return AttitudeMath.Norm(vector);
        }

        /// <summary>
        /// Returns a - b; the result has the length of a.
        /// </summary>
        public static double[] Subtract(double[] a, double[] b)
        {
            return AttitudeMath.SubtractVectors(a, b);
        }
    }
}
