/*
 * A mutable 3D vector of doubles with subtraction, cross product and normalization, each returning
 * a new vector and leaving operands unchanged.
 */
using System;

namespace Temper.Controller
{
	/// <summary>
	/// Вектор в пространстве, для поиска точки на грани.
	/// </summary>
	public class Vector3
	{
		public double X;
		public double Y;
		public double Z;

		public Vector3(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public Vector3 CrossProduct(Vector3 v)
		{
			// Right-hand rule, so order matters: (1,0,0) × (0,1,0) = (0,0,1), and swapping the
			// operands negates the result.
			return new Vector3(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
		}

		public static Vector3 Normalize(Vector3 v)
		{
			double length = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
			// A zero-length vector gives 0/0 here, so the components are NaN and no exception is
			// thrown.
			return new Vector3(v.X / length, v.Y / length, v.Z / length);
		}
	}
}
