/*
 * Represents a matrix of doubles stored as an array of row arrays, with zero and identity
 * factories, transposition, multiplication and a linear-system solver. Each operation returns a
 * new Matrix2D built through Zero or the copying constructors, so results share no row arrays with
 * their inputs. SolveFor applies Gauss-Jordan elimination and then back-substitutes to read off
 * one value per column.
 */
namespace Matrices
{
    using System;

    public class Matrix2D
    {
        /// <summary>
        /// Jagged storage indexed as Matrix[row][column]; the parameterless constructor leaves it
        /// null until Zero assigns it.
        /// </summary>
        private double[][] Matrix;
        public int SizeM
        {
            get
            {
                return Matrix.Length;
            }
        }
        /// <summary>
        /// Reads the length of the first row, so it assumes at least one row and that every row
        /// shares that length.
        /// </summary>
        public int SizeN
        {
            get
            {
                return Matrix[0].Length;
            }
        }
        public Matrix2D()
        {
        }
        /// <summary>
        /// Builds a column vector: an array {1, 2, 3} becomes a 3x1 matrix with one element per
        /// row.
        /// </summary>
        public Matrix2D(double[] mat)
        {
            if (mat == null)
            {
                throw
              new ArgumentNullException("mat");
            }
            Matrix = new double[mat.Length][];
            for (int t = 0; t < mat.Length; t++)
            {
                Matrix[t] = new double[1];
                Matrix[t][0] = mat[t];
            }
        }
        /// <summary>
        /// Copies each row element by element, so later changes to mat do not reach this matrix;
        /// row lengths are copied as given.
        /// </summary>
        public Matrix2D(double[][] mat)
        {
            if (mat == null)
            {
                throw
              new ArgumentNullException("mat");
            }
            Matrix = new double[mat.Length][];
            for (int t = 0; t < mat.Length; t++)
            {
                Matrix[t] = new double[mat[t].Length];
                for (int h = 0; h < mat[t].Length; h++)
                {
                    Matrix[t][h] = mat[t][h];
                }
            }
        }
        public Matrix2D(int sizeM, int sizeN)
        {
            Matrix = Zero(sizeM, sizeN).Matrix;
        }
        /// <summary>
        /// Allocates sizeM rows of sizeN doubles; the explicit 0.0 writes repeat the default of a
        /// new double array.
        /// </summary>
        public static Matrix2D Zero(int sizeM, int sizeN)
        {
            Matrix2D zero = new Matrix2D();
            zero.Matrix = new double[sizeM][];
            for (int t = 0; t < sizeM; t++)
            {
                zero.Matrix[t] = new double[sizeN];
                for (int h = 0; h < sizeN; h++)
                {
                    zero.Matrix[t][h] = 0.0;
                }
            }
            return zero;
        }
        public Matrix2D Transpose()
        {
            Matrix2D transposed = Matrix2D.Zero(this.SizeN, this.SizeM);
            for (int t = 0; t < this.SizeM; t++)
            {
                for (int h = 0; h < this.SizeN; h++)
                {
                    transposed.Matrix[h][t] = this.Matrix[t][h];
                }
            }
            return transposed;
        }
        public static Matrix2D Identity(int sizeM, int sizeN)
        {
            Matrix2D identity = Matrix2D.Zero(sizeM, sizeN);
            // Ones go only on the main diagonal, up to the smaller dimension: Identity(2, 3) sets
            // (0,0) and (1,1) and leaves the third column zero.
            for (int i = 0; i < sizeM && i < sizeN; i++)
            {
                identity.Matrix[i][i] = 1.0;
            }
            return identity;
        }
        public Matrix2D Multiply(Matrix2D mat)
        {
            if (mat == null)
            {
                throw
              new ArgumentNullException("mat");
            }
            if (this.SizeN != mat.SizeM)
            {
                throw
              new ArgumentException("Matrices wrong size for multiplication.");
            }
            Matrix2D product = Matrix2D.Zero(this.SizeM, mat.SizeN);
            for (int t = 0; t < this.SizeM; t++)
            {
                for (int h = 0; h < mat.SizeN; h++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < this.SizeN; k++)
                    {
                        sum += this.Matrix[t][k] * mat.Matrix[k][h];
                    }
                    product.Matrix[t][h] = sum;
                }
            }
            return product;
        }
        /// <summary>
        /// Gauss-Jordan elimination on copies, so this matrix and augment are left unchanged.
        /// Returns false when a zero pivot row still has a nonzero right-hand side; the solution
        /// always has SizeN entries.
        /// </summary>
        public bool SolveFor(Matrix2D augment, out Matrix2D solution)
        {
            if (augment == null)
            {
                throw
              new ArgumentNullException("augment");
            }
            if (augment.SizeN != 1 || augment.SizeM != this.SizeM)
            {
                throw
              new ArgumentException("Can not solve - augment is not an Mx1 matrix.");
            }
            int pivotCount;
            // Elimination places at most one pivot per row and per column, so it runs over the
            // smaller dimension.
            if (this.SizeM < this.SizeN)
            {
                pivotCount = this.SizeM;
            }
            else
            {
                pivotCount = this.SizeN;
            }
            Matrix2D reduced = new Matrix2D(this.Matrix);
            Matrix2D rightSide = new Matrix2D(augment.Matrix);
            for (int i = 0; i < pivotCount; i++)
            {
                // On a zero diagonal entry, each lower row with a nonzero entry in column i is
                // exchanged with row i (columns from i onward plus the right side). The scan
                // continues after a swap, so the last such row ends up in row i.
                if (reduced.Matrix[i][i] == 0.0)
                {
                    for (int t = i + 1; t < this.SizeM; t++)
                    {
                        if (reduced.Matrix[t][i] != 0.0)
                        {
                            for (int j = i; j < this.SizeN; j++)
                            {
                                double swapped = reduced.Matrix[i][j];
                                reduced.Matrix[i][j] = reduced.Matrix[t][j];
                                reduced.Matrix[t][j] = swapped;
                            }
                            double swap = rightSide.Matrix[i][0];
                            rightSide.Matrix[i][0] = rightSide.Matrix[t][0];
                            rightSide.Matrix[t][0] = swap;
                        }
                    }
                }
                // A nonzero pivot scales its row to 1 in column i, then multiples of that row are
                // added to every other row, above and below, to clear column i. A column whose
                // pivot stays zero is skipped here.
                if (reduced.Matrix[i][i] != 0.0)
                {
                    double pivot = reduced.Matrix[i][i];
                    for (int k = 0; k < this.SizeN; k++)
                    {
                        reduced.Matrix[i][k] /= pivot;
                    }
                    rightSide.Matrix[i][0] /= pivot;
                    for (int l = 0; l < this.SizeM; l++)
                    {
                        if (l != i)
                        {
                            double factor = -reduced.Matrix[l][i];
                            for (int m = i; m < this.SizeN; m++)
                            {
                                reduced.Matrix[l][m] += factor * reduced.Matrix[i][m];
                            }
                            rightSide.Matrix[l][0] += factor * rightSide.Matrix[i][0];
                        }
                    }
                }
            }
            bool result = true;
            // Unknowns start at 0, so when SizeM < SizeN the columns past the last row stay 0 in
            // the solution.
            double[] values = new double[this.SizeN];
            // Example: coefficients [[2,0],[0,0]] with right side [4,0] reduce to [[1,0],[0,0]]
            // and [2,0]. Row 1 has no pivot and 0 remaining, so values become (2, 0) and the
            // result is true. A right side [4,1] leaves 1 remaining and returns false.
            for (int i = this.SizeM - 1; i >= 0; i--)
            {
                double remaining = rightSide.Matrix[i][0];
                for (int n = this.SizeN - 1; n > i; n--)
                {
                    remaining -= reduced.Matrix[i][n] * values[n];
                }
                // With no pivot the unknown is set to 0, which is consistent only if the remaining
                // value is also 0. A row past the last column has no unknown of its own.
                if (i >= this.SizeN || reduced.Matrix[i][i] == 0.0)
                {
                    if (remaining != 0.0)
                    {
                        result = false;
                    }
                    if (i < this.SizeN)
                        values[i] = 0.0;
                }
                else
                {
                    remaining /= reduced.Matrix[i][i];
                    values[i] = remaining;
                }
            }
            solution = new Matrix2D(values);
            return result;
        }
        /// <summary>
        /// Returns the internal row arrays themselves, so changes made through the result alter
        /// this matrix.
        /// </summary>
        public double[][] GetMatrix()
        {
            return Matrix;
        }
    }
}
