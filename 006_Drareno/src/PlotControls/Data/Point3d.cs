using System.Text;

namespace Drareno.PlotControls.Data
{
	/// <summary>
	/// 三维坐标点
	/// </summary>
	public class Point3d : PointBase
	{
		/// <summary>
		/// 点的x坐标
		/// </summary>
		private float _x;

		/// <summary>
		/// 点的y坐标
		/// </summary>
		private float _y;

		/// <summary>
		/// 点的z坐标
		/// </summary>
		private float _z;

		/// <summary>
		/// 内部点构造函数
		/// </summary>
		/// <param name="x">点的x坐标</param>
		/// <param name="y">点的y坐标</param>
		/// <param name="z">点的z坐标</param>
		internal Point3d(float x, float y, float z)
			: base(0)
		{
			// Internal points always get tag 0.
			Set(x, y, z);
		}

		/// <summary>
		/// 普通点构造函数
		/// </summary>
		/// <param name="x">点的x坐标</param>
		/// <param name="y">点的y坐标</param>
		/// <param name="z">点的z坐标</param>
		public Point3d(int tag, float x, float y, float z)
			: base(tag)
		{
			Set(x, y, z);
		}

		/// <summary>
		/// 拷贝构造函数
		/// </summary>
		/// <param name="pt">源点</param>
		public Point3d(Point3d pt)
			: base(pt.Tag)
		{
			SetPoint(pt);
		}

		/// <summary>
		/// 点的x坐标
		/// </summary>
		public float X
		{
			get { return this._x; }
			set { this._x = value; }
		}

		/// <summary>
		/// 点的y坐标
		/// </summary>
		public float Y
		{
			get { return this._y; }
			set { this._y = value; }
		}

		/// <summary>
		/// 点的z坐标
		/// </summary>
		public float Z
		{
			get { return this._z; }
			set { this._z = value; }
		}

		/// <summary>
		/// 为坐标点设置新值
		/// </summary>
		/// <param name="x">点的x坐标</param>
		/// <param name="y">点的y坐标</param>
		/// <param name="z">点的z坐标</param>
		public void Set(float x, float y, float z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}

		public override void Set(object obj)
		{
			// The base class copies its own state first; then the coordinates are taken only when
			// obj is a Point3d, so any other type (or null) resets X, Y and Z to zero.
			base.Set(obj);
			SetPoint(obj as Point3d);
		}

		private void SetPoint(Point3d pt)
		{
			// A null source yields the origin rather than throwing.
			if (pt != null)
			{
				this.X = pt.X;
				this.Y = pt.Y;
				this.Z = pt.Z;
			}
			else
			{
				this.X = 0;
				this.Y = 0;
				this.Z = 0;
			}
		}

		/// <summary>
		/// 深度拷贝
		/// </summary>
		/// <returns>复制出的新对象</returns>
		public Point3d Copy()
		{
			// The coordinates are float values, so the copy constructor gives a fully independent
			// point.
			return new Point3d(this);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// A selected point is wrapped in asterisks instead of brackets, e.g. "*x=1.000;
			// y=2.000; z=3.000*" versus "[x=1.000; y=2.000; z=3.000]".
			sb.Append(this.Selected ? '*' : '[');
			sb.Append("x=");
			sb.Append(Utils.Format(_x, 3));
			sb.Append("; y=");
			sb.Append(Utils.Format(_y, 3));
			sb.Append("; z=");
			sb.Append(Utils.Format(_z, 3));
			sb.Append(this.Selected ? '*' : ']');
			return sb.ToString();
		}
	}
}
