/*
 * Ties a loaded SVG drawing to its list of shapes and to the design panel settings. XML comes in
 * through Parse, SvgNode or SvgFileName. The root node is kept, and its child elements become
 * shapes through SvgExec.GetSvgArray, which also refills the static defs table shared by all
 * instances. Size and position are read again from the root's viewBox on every access. SvgString
 * writes a new document whose defs come from that static table and whose shapes are formatted by
 * the shape array.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Svg
{
	public partial class SvgObject : IPage
	{
		private SvgEditor _svgEditor;
		private string _svgFileName;
		/// <summary>
		/// Stays null after the editor constructor until Parse, SvgNode or SvgFileName sets it, and
		/// becomes null again when a load fails.
		/// </summary>
		private XmlNode _svgNode;
		private Color _svgBackColor = Color.Empty;
		
		private BaseShapeArray _aBS;

		private DesignBackImage _backImage = new DesignBackImage();
		private int _gridSize = 10;
		private bool _hideGrid = false;
		private Color _designBackColor = Color.White;
		/// <summary>
		/// Set by Parse(TextReader): true when the reader could not be loaded as XML, false after a
		/// successful load.
		/// </summary>
		public bool IsWrong = false;


		#region (-) constructors ..............................

		public SvgObject()
		{
			_aBS = CreateShapeArray();
			_svgNode = SvgExec.NewSvgNode(new Rectangle(0,0,800,600));
		}
		
		public SvgObject(SvgEditor se)
		{
			_aBS = CreateShapeArray();
			_svgEditor = se;
		}

		#endregion (-) Ende ...................................

		#region (-) Methods ...................................

		/// <summary>
		/// A null reader changes nothing. On a load failure SvgExec shows an error box, _svgNode
		/// becomes null and the previous shapes stay.
		/// </summary>
		public void Parse(TextReader tr)
		{
			if(tr!=null)
			{
				_svgNode = SvgExec.GetSvgNode(tr);
				if(_svgNode==null) 
				{
					IsWrong = true;
					return;
				}
				else 
				{
					IsWrong = false;
					Parse(_svgNode);
				}
			}
		}

		public void Parse(XmlNode xn)
		{
			if(xn!=null)
			{
				// Parsing runs before the clear, so an exception here keeps the previous shapes.
				// Items that are not SvgElement get no shape. Shapes are added through the
				// array's CreateBaseShape hook, so a subclass array gets its own shape type.
				ArrayList al = SvgExec.GetSvgArray(xn);
				_aBS.Clear();
				foreach(object o in al) 
				{
					SvgElement svgE = o as SvgElement;
					if(svgE!=null)
					{
						_aBS.Add(svgE);
					}
				}
			}
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public DesignBackImage BackImage 
		{
			get 
			{
				return _backImage;
			}
			set 
			{
				_backImage = value;
			}
		}
		[Browsable(false)]
		public XmlNode SvgNode
		{
			get {return _svgNode;}
			set
			{
				_svgNode = value;
				Parse(_svgNode);
			}
		}
		[Browsable(false)]
		public BaseShapeArray BaseShapes { get {return _aBS;}}
		[Browsable(false)]
		public string SvgViewBoxString 
		{
			get 
			{
				// Each of the four getters parses the viewBox again, and numbers are cut to whole
				// values, so "0 0 100.5 50" gives "0 0 100 50".
				return 
					this.Left.ToString() + " " + 
					this.Top.ToString() + " " + 
					this.Width.ToString() + " " + 
					this.Height.ToString();
			}
		}
		[Browsable(false)]
		public int Height 
		{
			get 
			{
				Rectangle r = SvgExec.GetSvgViewBox(_svgNode);
				return r.Height;
			}
			set 
			{
			}
		}
		[Browsable(false)]
		public int Width 
		{
			get 
			{
				Rectangle r = SvgExec.GetSvgViewBox(_svgNode);
				return r.Width;
			}
			set 
			{
			}
		}
		[Browsable(false)]
		public int Top 
		{
			get 
			{
				Rectangle r = SvgExec.GetSvgViewBox(_svgNode);
				return r.Top;
			}
			set 
			{
			}
		}
		[Browsable(false)]
		public int Left 
		{
			get 
			{
				Rectangle r = SvgExec.GetSvgViewBox(_svgNode);
				return r.Left;
			}
			set 
			{
			}
		}
		#endregion

		#region public methods on svgObject
		public void AddShape(BaseShape s)
		{
			_aBS.Add(s);
		}

		public void Draw(Graphics g)
		{
			_aBS.Draw(g);
		}

		public void DeleteSelected()
		{
			_aBS.DeleteSelected();
		}

		public void DeselectAll()
		{
			_aBS.DeselectAll();
		}

		public void Clear()
		{
			_aBS.Clear();
		}

		public void ToFront()
		{
			_aBS.ToFront();
		}
		public void ToBack()
		{
			_aBS.ToBack();
		}

		/// <summary>
		/// Builds a fresh document whose root carries only viewBox. The root is formatted before it
		/// is appended, and the defs element, created through its owner document, comes before the
		/// shapes.
		/// </summary>
		public string SvgString()
		{
			XmlDocument doc = new XmlDocument();
			doc.PrependChild(doc.CreateXmlDeclaration("1.0",String.Empty,"yes"));
			XmlElement node = doc.CreateElement("svg");
			node.SetAttribute("viewBox",this.SvgViewBoxString);

			Format(node);

			doc.AppendChild(node);

			StringWriter sw = new System.IO.StringWriter();
			doc.Save(sw);
			string s = sw.ToString();
			sw.Close();

			return s;
		}

		/// <summary>
		/// The defs written are those in SvgExec.defs, which holds the table from the most recent
		/// GetSvgArray call by any SvgObject, not necessarily this one.
		/// </summary>
		public XmlNode Format(XmlNode node)
		{
			SvgExec.FormatDefs(node);

			return _aBS.Format(node);
		}
		#endregion

		#region Properties
		[Category("SVG Object")]
		[Editor( typeof(SvgFileNameEditor), typeof(UITypeEditor))]
		public string SvgFileName
		{
			get {return _svgFileName;}
			// Null or empty names are ignored, and a missing file only shows a message; in both
			// cases the old file, node and shapes stay. A file that exists but fails to load sets
			// the name and a null node while the old shapes stay.
			set 
			{
				string s = value;
				if(s!=null && s!="")
				{
					if(File.Exists(s))
					{
						_svgFileName = s;
						_svgNode = SvgExec.GetSvgNode(_svgFileName);
						Parse(_svgNode);
					}
					else
					{
						MessageBox.Show("File not found : " + s);
					}
				}
			}
		}

		[Category("SVG Object")]
		public Rectangle SvgViewBox
		{
			get 
			{
				return CheckBounds(SvgExec.GetSvgViewBox(_svgNode));
			}
			set
			{
				float left=value.X,top=value.Y,width=value.Width,height=value.Height;
				// A node with no viewBox attribute, such as a file with only width and height,
				// gets one added.
				XmlNode x  = _svgNode.Attributes.GetNamedItem("viewBox");
				if(x==null) x = _svgNode.Attributes.Append(_svgNode.OwnerDocument.CreateAttribute("viewBox"));
				// GetSvgViewBox lets the later attribute win, so an appended viewBox overrides
				// width and height written before it. For example, Rectangle(0,0,640,480) is
				// stored as "0 0 640 480".
				x.Value = left.ToString() + " " + top.ToString() + " " + width.ToString() + " " + height.ToString();	
			}
		}
		[Category("SVG Object")]
		public Color SvgBackColor {get {return _svgBackColor;} set {_svgBackColor = value;}}

		#region (-) DesignBackImage Properties ................
		[Category("DesignPanel")]
		[Editor(typeof(ImgFileNameEditor), typeof(UITypeEditor))]
		public string DesignBackImage
		{
			get 
			{
				return _backImage.FileName;
			}
			// Fits the image into the viewBox, keeping its aspect ratio and centring it, using its
			// size in inches (pixels over resolution). For example, 300 x 200 pixels at 100 dpi is
			// 3 x 2. In a viewBox of 0 0 800 600 the factor is min(266.7, 300) = 266.7, giving Box
			// (0, 33, 800, 533).
			set 
			{
				_backImage.FileName = value;
				SizeF sf = new SizeF(_backImage.Image.Width/_backImage.Image.HorizontalResolution,_backImage.Image.Height/_backImage.Image.VerticalResolution);
				Rectangle r = SvgExec.GetSvgViewBox(_svgNode);
				float factor = Math.Min(r.Width/sf.Width,r.Height/sf.Height);
				sf.Width *= factor;
				sf.Height *= factor;
				_backImage.Box = new Rectangle((int)(r.X + (r.Width-sf.Width)/2),(int)(r.Y + (r.Height-sf.Height)/2),(int)(sf.Width),(int)(sf.Height));
			}
		}

		[Category("DesignPanel")]
		public bool HideBackImage 
		{
			get 
			{
				return _backImage.Hide;
			}
			set 
			{
				_backImage.Hide = value;
			}
		}

		[Category("DesignPanel")]
		public Rectangle BackImageBox
		{
			get 
			{
				return _backImage.Box;
			}
			set 
			{
				_backImage.Box = value;
			}
		}

		[Category("DesignPanel")]
		[Editor(typeof(SliderEditor), typeof(UITypeEditor))]
		public int BackImageOpacity
		{
			get 
			{
				return _backImage.Opacity;
			}
			// Among the design panel properties, this is the only setter that raises Changed.
			set 
			{
				_backImage.Opacity = value;
				OnChanged();
			}
		}
		#endregion

		public event EventHandler Changed;
		
		protected virtual void OnChanged()
		{
			if(Changed!=null)
			{
				Changed(this,EventArgs.Empty);
			}
		}


		[Category("DesignPanel")]
		public Color DesignBackColor 
		{
			get 
			{
				return _designBackColor;
			}
			set 
			{
				_designBackColor = value;
			}
		}


		[Category("DesignPanel")]
		public int GridSize
		{
			get 
			{
				return _gridSize;
			}
			set 
			{
				_gridSize = value;
			}
		}
		[Category("DesignPanel")]
		public bool HideGrid
		{
			get 
			{
				return _hideGrid;
			}
			set 
			{
				_hideGrid = value;
			}
		}

		#endregion
	}
}
