// Stand-in for the DotNetMatrix library (not rebuilt): hands on to MathNet.Numerics.
using MathNet.Numerics.LinearAlgebra;

namespace DotNetMatrix
{
	public class GeneralMatrix
	{
		Matrix<double> m;
		public GeneralMatrix(int rows, int cols) { m = Matrix<double>.Build.Dense(rows, cols); }
		GeneralMatrix(Matrix<double> m) { this.m = m; }
		public void SetElement(int i, int j, double s) { m[i, j] = s; }
		public double GetElement(int i, int j) { return m[i, j]; }
		public GeneralMatrix Solve(GeneralMatrix b) { return new GeneralMatrix(m.Solve(b.m)); }
	}
}
