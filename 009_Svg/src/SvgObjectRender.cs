using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using Drareno.Services;

namespace Svg
{
	/// <summary>
	/// Shared services of all drawings (the database manager for "Img:" images, the definitions
	/// of the last load), the hooks for designer subclasses and drawing fitted into an area.
	/// </summary>
	public partial class SvgObject : IDisposable
	{
		private static IDBsMgr _dbsMgr;

		/// <summary>Loads "Img:" images; set by the program's database manager.</summary>
		public static IDBsMgr DBsMgr
		{
			get { return _dbsMgr; }
			set { _dbsMgr = value; }
		}

		/// <summary>The &lt;defs&gt; entries by id (the table SvgExec fills); never null.</summary>
		public static Hashtable Defs
		{
			get
			{
				if (SvgExec.defs == null)
					SvgExec.defs = new Hashtable();
				return SvgExec.defs;
			}
		}

		/// <summary>Name of the drawing in the database: the QdsName attribute of the svg node.</summary>
		[Category("SVG Object")]
		public string QdsName
		{
			get
			{
				XmlElement e = _svgNode as XmlElement;
				return e == null ? "" : e.GetAttribute("QdsName");
			}
			set
			{
				XmlElement e = _svgNode as XmlElement;
				if (e != null)
					e.SetAttribute("QdsName", value);
			}
		}

		/// <summary>Limits the view box read from the node; the base keeps it as it is.</summary>
		protected virtual Rectangle CheckBounds(Rectangle r)
		{
			return r;
		}

		/// <summary>Creates the shape list; designers return their own subclass.</summary>
		protected virtual BaseShapeArray CreateShapeArray()
		{
			return new BaseShapeArray();
		}

		/// <summary>
		/// Sets the transform of g so the view box fills w x h, keeping its aspect ratio, centred
		/// along the axis with room to spare. A view box of 50x50 in 200x100 gives scale 2 and a
		/// shift of 50 along x.
		/// </summary>
		public void Scale(Graphics g, float w, float h)
		{
			Rectangle vb = SvgViewBox;
			float minx = vb.Left;
			float miny = vb.Top;
			float width = vb.Width;
			float height = vb.Height;
			if (width <= 0 || height <= 0 || w <= 0 || h <= 0)
				return;

			float wRatio = w / h;
			float mRatio = width / height;
			float scale = mRatio > wRatio ? w / width : h / height;

			Matrix m = new Matrix();
			float tx = 0f;
			float ty = 0f;
			if (wRatio >= mRatio)
				tx = w / 2f - (width / 2f * scale);
			else
				ty = h / 2f - (height / 2f * scale);

			m.Translate(tx, ty);
			m.Scale(scale, scale);
			m.Translate(-minx, -miny);
			g.Transform = m;
		}

		/// <summary>Draws the shapes fitted into w x h (see Scale).</summary>
		public void Draw(Graphics g, float w, float h)
		{
			if (_svgNode == null)
				return;
			Scale(g, w, h);
			_aBS.Draw(g);
		}

		public void Dispose()
		{
			_aBS.Clear();
		}
	}
}
