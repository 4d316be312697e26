/*
 * Builds SVG transforms as a 2D affine matrix in doubles and hands them to GDI+. Each operation
 * makes the matrix for one step and multiplies it on the right, so Translate(10,0) then
 * ScaleNonUniform(2,2) maps (1,0) to (12,0): the scale acts first.
 */
using System;
using System.Drawing.Drawing2D;

namespace Svg.Transforms
{
	/// <summary>
	/// SVG matrix [a c e; b d f; 0 0 1]. Each operation returns a new matrix, this one times the
	/// operation (the operation applies first to the points, as in SVG).
	/// </summary>
	public class SvgMatrix
	{
		private double a, b, c, d, e, f;

		public SvgMatrix() : this(1, 0, 0, 1, 0, 0) { }

		public SvgMatrix(Matrix m)
		{
			// Elements come in the order m11, m12, m21, m22, dx, dy, which is a to f.
			float[] el = m.Elements;
			a = el[0]; b = el[1]; c = el[2]; d = el[3]; e = el[4]; f = el[5];
		}

		public SvgMatrix(double a, double b, double c, double d, double e, double f)
		{
			this.a = a; this.b = b; this.c = c; this.d = d; this.e = e; this.f = f;
		}

		public SvgMatrix Multiply(SvgMatrix m)
		{
			// Product this × m: m's mapping of a point is done first, then this one's.
			return new SvgMatrix(
				a * m.a + c * m.b,
				b * m.a + d * m.b,
				a * m.c + c * m.d,
				b * m.c + d * m.d,
				a * m.e + c * m.f + e,
				b * m.e + d * m.f + f);
		}

		public SvgMatrix Translate(double x, double y)
		{
			return Multiply(new SvgMatrix(1, 0, 0, 1, x, y));
		}

		public SvgMatrix Rotate(double angle)
		{
			// Angles are in degrees.
			double r = angle * Math.PI / 180.0;
			double cos = Math.Cos(r), sin = Math.Sin(r);
			return Multiply(new SvgMatrix(cos, sin, -sin, cos, 0, 0));
		}

		public SvgMatrix ScaleNonUniform(double sx, double sy)
		{
			return Multiply(new SvgMatrix(sx, 0, 0, sy, 0, 0));
		}

		public SvgMatrix SkewX(double angle)
		{
			return Multiply(new SvgMatrix(1, 0, Math.Tan(angle * Math.PI / 180.0), 1, 0, 0));
		}

		public SvgMatrix SkewY(double angle)
		{
			return Multiply(new SvgMatrix(1, Math.Tan(angle * Math.PI / 180.0), 0, 1, 0, 0));
		}

		public Matrix ToMatrix()
		{
			// The doubles are narrowed to float here.
			return new Matrix((float)a, (float)b, (float)c, (float)d, (float)e, (float)f);
		}
	}
}
