using System;

namespace SyraVel
{
    /// <summary>
    /// 3x3 matrices stored flat, row by row, in 9 elements.
    /// </summary>
    public static class Matrix3x3
    {
        /// <summary>
        /// Returns the transpose of the rotation R that turns the direction of from onto the
        /// direction of to (about their common normal), so MultiplyMatrixByVector(v, result, true)
        /// gives R v. The two directions must not be opposite.
        /// </summary>
        public static double[] GetMatrixTrasposedRotationMatrixToAlignVectorToAnother(double[] from, double[] to)
        {
            double[] a = Unit(from);
            double[] b = Unit(to);
            // Rodrigues: R = I + [k]x + [k]x^2 / (1 + cos), with k = a x b and cos = a . b.
            double[] k = { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
            double c = a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
            double[] kx = { 0, -k[2], k[1], k[2], 0, -k[0], -k[1], k[0], 0 };
            double[] rotation = new double[9];
            for (int r = 0; r < 3; r++)
            {
                for (int col = 0; col < 3; col++)
                {
                    double square = 0.0;
                    for (int i = 0; i < 3; i++)
                    {
                        square += kx[r * 3 + i] * kx[i * 3 + col];
                    }
                    rotation[r * 3 + col] = (r == col ? 1.0 : 0.0) + kx[r * 3 + col] + square / (1.0 + c);
                }
            }
            return Transpose(rotation);
        }

        /// <summary>
        /// Returns m v, or m' v when transposed is true.
        /// </summary>
        public static double[] MultiplyMatrixByVector(double[] v, double[] m, bool transposed)
        {
            double[] result = new double[3];
            for (int r = 0; r < 3; r++)
            {
                for (int col = 0; col < 3; col++)
                {
                    result[r] += (transposed ? m[col * 3 + r] : m[r * 3 + col]) * v[col];
                }
            }
            return result;
        }

        private static double[] Transpose(double[] m)
        {
            return new double[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] };
        }

        private static double[] Unit(double[] v)
        {
            double length = Vector3D.MagnitudeOf(v);
            return new double[] { v[0] / length, v[1] / length, v[2] / length };
        }
    }
}
