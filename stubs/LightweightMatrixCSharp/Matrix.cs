// Stand-in for the LightweightMatrixCSharp library: a dense matrix of doubles with the calls the game makes.
using System;

namespace LightweightMatrixCSharp
{
    /// <summary>
    /// A rows x cols matrix of doubles, zero-filled when created.
    /// </summary>
    public class Matrix
    {
        public readonly int rows;
        public readonly int cols;

        private readonly double[,] _values;

        public Matrix(int rows, int cols)
        {
            if (rows < 0 || cols < 0)
            {
                throw new ArgumentOutOfRangeException(rows < 0 ? "rows" : "cols");
            }
            this.rows = rows;
            this.cols = cols;
            _values = new double[rows, cols];
        }

        public double this[int row, int col]
        {
            get { return _values[row, col]; }
            set { _values[row, col] = value; }
        }

        public static Matrix Transpose(Matrix m)
        {
            Matrix t = new Matrix(m.cols, m.rows);
            for (int i = 0; i < m.rows; i++)
            {
                for (int j = 0; j < m.cols; j++)
                {
                    t[j, i] = m[i, j];
                }
            }
            return t;
        }

        /// <summary>
        /// Matrix product; a's column count must equal b's row count.
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.cols != b.rows)
            {
                throw new ArgumentException("Wrong dimensions of matrix!");
            }
            Matrix result = new Matrix(a.rows, b.cols);
            for (int i = 0; i < a.rows; i++)
            {
                for (int j = 0; j < b.cols; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < a.cols; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }
                    result[i, j] = sum;
                }
            }
            return result;
        }
    }
}
