using System;

namespace SyraVel
{
    /// <summary>
    /// Plain vector arithmetic for the geometry classes.
    /// </summary>
    public static class Vector3D
    {
        public static double MagnitudeOf(double[] vector)
        {
            double sum = 0.0;
            foreach (double v in vector)
            {
                sum += v * v;
            }
            return Math.Sqrt(sum);
        }

        /// <summary>
        /// Returns a - b; the result has the length of a.
        /// </summary>
        public static double[] Subtract(double[] a, double[] b)
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                result[i] = a[i] - b[i];
            }
            return result;
        }
    }
}
