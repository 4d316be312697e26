/*
 * Shows an SvgObject's shapes in a Windows Forms panel, scaled to fit with the aspect ratio kept
 * and centred. Setting SourceFile or SourceXml updates the SvgObject and invalidates; OnPaint then
 * sets the transform via ScalePanel before drawing BaseShapes.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using Svg;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Svg
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof (SvgPanel))]
	public class SvgPanel : Panel
	{
		private SvgObject _svgObject = null;
		private bool _stopPaint = false;

		/// <summary>
		/// Constructor, Standard
		/// </summary>
		public SvgPanel()
		{
			//Standard, Double Buffering
			this.SetStyle(ControlStyles.DoubleBuffer,true);
			// Must be enabled before BackColor is set to Transparent below, otherwise that
			// assignment throws.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			// Repaints on every resize so ScalePanel recomputes the fit.
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			this.SetStyle(ControlStyles.UserPaint,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			this.BackColor = Color.Transparent;
			this.BorderStyle = BorderStyle.FixedSingle;

			this._svgObject = new SvgObject();
		}

		[DescriptionAttribute("Path to the svg-File"), CategoryAttribute("Svg"), EditorAttribute(typeof(SvgFileNameEditor), typeof(System.Drawing.Design.UITypeEditor)), BindableAttribute(true)]
		public string SourceFile
		{
			get {return this._svgObject.SvgFileName;}
			set 
			{
				this._svgObject.SvgFileName = value;
				this.Invalidate ();
			}
		}

		[CategoryAttribute("Svg"),DescriptionAttribute("XmlNode of svg-fragment")]
		public System.Xml.XmlNode SourceXml
		{
			get {return this._svgObject.SvgNode;}
			set 
			{
				this._svgObject.SvgNode = value;
				this.Invalidate ();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// The transform must precede drawing so viewBox coordinates map to panel pixels.
			this.ScalePanel (g, this.Width, this.Height);

			// Draw svg
			this._svgObject.BaseShapes.Draw(g);
			base.OnPaint (e);
		}

		/// <summary> Scale Paint From SVG Viewbox Size to Panel Size </summary>
		private void ScalePanel(Graphics g, float w, float h)
		{
			float minx   = this._svgObject.SvgViewBox.Left;
			float miny   = this._svgObject.SvgViewBox.Top;
			float width  = this._svgObject.SvgViewBox.Width;
			float height = this._svgObject.SvgViewBox.Height;

			float wRatio = w / h;
			float mRatio = (float)width / (float)height;
			// Fits whichever side limits: a 200x100 panel (ratio 2) with a 100x100 viewBox (ratio
			// 1) gives scale 100/100 = 1, and below tx = 100 - 50 = 50 centres it horizontally.
			float scale  = mRatio > wRatio ? (float)w / width : (float)h / height;

			Matrix m = new Matrix ();
			float tx = 0f;
			float ty = 0f;
			if (wRatio >= mRatio)
			{
				tx = w / 2f - (width / 2f * scale);
			}
			else
			{
				ty = h / 2f - (height / 2f * scale);
			}

			// GDI+ prepends each operation, so points are first shifted by the viewBox origin,
			// then scaled, then offset.
			m.Translate(tx,ty);
			m.Scale(scale,scale); 
			m.Translate(-minx, -miny);
			g.Transform = m;
		}
	}
}
