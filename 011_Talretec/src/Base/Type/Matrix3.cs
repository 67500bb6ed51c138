/*
 * Holds a 3x3 float matrix that starts as the identity, can be combined with another matrix by
 * multiplying on the left, and applies itself to a three-component vector.
 */
using System;
using System.Windows.Controls;
using System.Security.Cryptography;


namespace Talretec.Base.Type
{
    public sealed class Matrix3
    {
        public float[,] A { get { return a; } }

        /// <summary>
        /// Uses exact float comparison, so a matrix that only rounds to the identity reports false.
        /// </summary>
        public Boolean Identity { get { return A[0, 0] == 1.0f && A[0, 1] == 0.0f && A[0, 2] == 0.0f && A[1, 0] == 0.0f && A[1, 1] == 1.0f && A[1, 2] == 0.0f && A[2, 0] == 0.0f && A[2, 1] == 0.0f && A[2, 2] == 1.0f; } }

        private float[,] a = new float[,] { { 1.0f, 0.0f, 0.0f }, { 0.0f, 1.0f, 0.0f }, { 0.0f, 0.0f, 1.0f } };

        private Matrix3()
        {

        }

        public static Matrix3 Create()
        {
            return new Matrix3();
        }

        public void PreMultiply(Matrix3 left)
        {
            // Products go into a separate array first because every entry of A is still read for
            // later rows; this also lets left be this same matrix.
            float[,] result = new float[,] { { 1.0f, 0.0f, 0.0f }, { 0.0f, 1.0f, 0.0f }, { 0.0f, 0.0f, 1.0f } };

            for (int r = 0; r < 3; r++)
            {
                // Example: a left matrix with 2 on the diagonal and A as the identity leaves 2 on
                // A's diagonal.
                result[r, 0] = left.A[r, 0] * A[0, 0] + left.A[r, 1] * A[1, 0] + left.A[r, 2] * A[2, 0];
                result[r, 1] = left.A[r, 0] * A[0, 1] + left.A[r, 1] * A[1, 1] + left.A[r, 2] * A[2, 1];
                result[r, 2] = left.A[r, 0] * A[0, 2] + left.A[r, 1] * A[1, 2] + left.A[r, 2] * A[2, 2];
            }
            for (int r = 0; r < 3; r++)
            {
                A[r, 0] = result[r, 0];
                A[r, 1] = result[r, 1];
                A[r, 2] = result[r, 2];
            }
        }

        /// <summary>
        /// Writes A times the column (a, b, c) into x, y, z; with the identity, x, y, z receive a,
        /// b, c unchanged.
        /// </summary>
        public void Mutiply(ref float x, ref float y, ref float z, float a, float b, float c)
        {
            x = A[0, 0] * a + A[0, 1] * b + A[0, 2] * c;
            y = A[1, 0] * a + A[1, 1] * b + A[1, 2] * c;
            z = A[2, 0] * a + A[2, 1] * b + A[2, 2] * c;
        }
    }
}
