/*
 * Extends SvgObject with design-time state: a background image, a design background color and a
 * grid flag, mostly exposed as DesignPanel properties for a property grid. It swaps in
 * DesignBaseShapeArray as the shape collection and caps bounds at 3200 by 2400. The static
 * GetBaseShapeArray walks an SVG XML tree depth-first and gathers drawable elements in document
 * order. Along the way it registers defs children in the shared Defs table, then wraps each
 * element in a DesignBaseShape.
 */
using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using Svg;

using CyveRio.DsgControls;

namespace RalreRix
{
	public class DesignSvgObject : SvgObject
	{
		private bool _hideGrid = false;
		private DesignBackImage _backImage = new DesignBackImage();
		private Color _designBackColor = Color.WhiteSmoke;

		public DesignSvgObject():base(){}

		/// <summary>
		/// Only upper limits are applied; e.g. 4000x1000 becomes 3200x1000, and smaller or negative
		/// sizes pass through unchanged.
		/// </summary>
		protected override Rectangle CheckBounds(Rectangle r)
		{
			r.Width  = Math.Min(r.Width , 3200);
			r.Height = Math.Min(r.Height, 2400);
            return r;
        }

		protected override BaseShapeArray CreateShapeArray()
		{
			return new DesignBaseShapeArray();
		}

		[Browsable(false)]
		public DesignBackImage BackImage
		{
			get{return _backImage;}
			set{_backImage=value;} 
		}
		[Browsable(false)]
		public DesignBaseShapeArray DesignBaseShapes
		{
			// The as cast yields null when BaseShapes holds any other array type.
			get{return this.BaseShapes as DesignBaseShapeArray;}
		}
		
		
		/// <summary>
		/// Hides the base method with new, so which method runs depends on the static type the call
		/// is made through. Objects in the list that are not SvgElement are skipped.
		/// </summary>
		public new static DesignBaseShapeArray GetBaseShapeArray(XmlNode xn)
		{
			DesignBaseShapeArray ba = new DesignBaseShapeArray();

			ArrayList al = new ArrayList();
			al = CreateArrayRecursiv(al,xn,new SvgProperties());
			SvgElement e;
			DesignBaseShape b;
			foreach (object o in al)
			{
				e = o as SvgElement;
				if (e != null)
				{
					b = new DesignBaseShape(e);
					ba.Add(b);
				}
			}
			return ba;
		}

		private static ArrayList CreateArrayRecursiv(ArrayList al,
			XmlNode xn,
			SvgProperties inhProps)
		{
			if (xn != null)
			{
				foreach (XmlNode tn in xn.ChildNodes)
				{
					// By default children get the same properties object passed in; only a g node
					// replaces it for its subtree. Shape constructors receive inhProps, the
					// properties in force at their parent.
					SvgProperties childProps = inhProps;
					switch(tn.Name)
					{
						// Applies the group's properties only to its own children, not to later
						// siblings in the same parent.
						case "g":		childProps = new SvgProperties(tn,inhProps);
							break;
						case "defs":	foreach (XmlNode gn in tn.ChildNodes)
									{
										// Only element children are read; whitespace, comments
										// and other nodes are skipped.
										if(gn is XmlElement)
										{
											XmlElement defNode = (XmlElement)gn;
											string id = defNode.GetAttribute("id");
											
											// Defs is keyed by id, so the first definition with a
											// given id is kept and later duplicates are ignored.
											if (Defs[id] == null)
												Defs.Add(id,new SvgDefsElement(gn));
										}										
									}
							break;

						case "line":	al.Add(new SvgLineElement(tn,inhProps)); break;
						case "circle":	al.Add(new SvgCircleElement(tn,inhProps)); break;
						case "ellipse":	al.Add(new SvgEllipseElement(tn,inhProps)); break;
						case "rect":	al.Add(new SvgRectElement(tn,inhProps)); break;
						case "polyline":al.Add(new SvgPolylineElement(tn,inhProps)); break;
						case "polygon": al.Add(new SvgPolygonElement(tn,inhProps)); break;
						case "path":	al.Add(new SvgPathElement(tn,inhProps)); break;
						case "text":	al.Add(new SvgTextElement(tn,inhProps)); break;
						case "image":	al.Add(new SvgImageElement(tn,inhProps)); break;
						case "#comment":al.Add(new SvgCommentElement(tn)); break;
					}
					// Recurses into every node with children except defs, including text, so their
					// children are also matched by name.
					if (tn.HasChildNodes && tn.Name != "defs") al = CreateArrayRecursiv(al,tn,childProps);
				}
			}
			return al;
		}

		#region Design Properties
		
		[Editor(typeof(ImgFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("DesignPanel")]
		public string DesignBackImage 
		{ 
			get{return _backImage.FileName;}
			set
			{
				_backImage.FileName = value; 
				// The physical size in inches (pixels divided by DPI) is scaled to fit the view
				// box, keeping its aspect ratio, and centered. E.g. a 960x480 image at 96 dpi is
				// 10x5; in a 0,0,800,600 view box the factor is min(80,120)=80, giving 800x400
				// placed at (0,100).
				SizeF backImgSize = new SizeF(_backImage.Image.Width / _backImage.Image.HorizontalResolution, _backImage.Image.Height / _backImage.Image.VerticalResolution); 
				Rectangle r = SvgViewBox; 
				float sizeFactor = Math.Min(r.Width / backImgSize.Width, r.Height / backImgSize.Height);
				backImgSize.Width  *= sizeFactor;
				backImgSize.Height *= sizeFactor;
				_backImage.Box = new Rectangle((int)(r.X + (r.Width  - backImgSize.Width) / 2), (int)(r.Y + (r.Height - backImgSize.Height) / 2), (int)backImgSize.Width, (int)backImgSize.Height); 
			} 
		}
		[Category("DesignPanel")]
		public bool HideBackImage
		{
			get{return _backImage.Hide;}
			set{_backImage.Hide = value;}
		}
		[Category("DesignPanel")]
		public Rectangle BackImageBox
		{
			get{return _backImage.Box;}
			set{_backImage.Box = value;}
		}
		[Category("DesignPanel")]
		public int BackImageOpacity
		{ 
			get{return _backImage.Opacity;}
			set
			{
				_backImage.Opacity = value;
				// Of the DesignPanel setters only this one calls OnChanged.
				OnChanged();
			}
		}
		[Category("DesignPanel")]
		public Color DesignBackColor
		{
			get{return _designBackColor;}
			set{_designBackColor = value;} 
		}
		[Category("DesignPanel")]
		public bool HideGrid
		{
			get{return _hideGrid;}
			set{_hideGrid = value;}
		}

		#endregion
	}

}
