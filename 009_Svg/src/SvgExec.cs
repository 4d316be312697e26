using System;
using System.Collections;
using System.Drawing;

using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;

namespace Svg
{
	/// <summary>
	/// defs is shared static state. GetSvgArray resets it and FormatDefs reads it, so loading
	/// another drawing changes the defs the next save writes.
	/// </summary>
	public class SvgExec
	{
		private SvgExec()
		{
			
		}

		public static Hashtable defs;

		// Statische Methoden

		/// <summary>
		/// Erzeugt ausgehend von einem Rectangle einen neue XmlNode im Schema der SVG-Datei.
		/// Der hier erzeugte Knoten hat allerdings als XML-Text-Knoten eine andere Form als sie 
		/// für SVG-Dateien gedacht ist :
		/// hier &lt;svg viewBox="0 0 Width Height"&gt;...&lt;/svg&gt;
		/// dort &lt;svg xmlns:svg="http://www.w3.org/2000/svg" width="Width" height="Height"&gt;...&lt;/svg&gt;
		/// </summary>
		/// <param name="R">Rectangle mit Breite und Länge</param>
		/// <returns>XmlNode</returns>
		public static XmlNode NewSvgNode(Rectangle R)
		{
			// The node stays attached to its own new document, so inserting it into another
			// document needs ImportNode.
			XmlDocument doc = new XmlDocument();

			// erzeuge Svg-Knoten
			XmlNode svgNode = doc.CreateNode(XmlNodeType.Element,"svg","");

			// erzeuge viewBox-Attribut
			XmlNode viewBox = doc.CreateNode(XmlNodeType.Attribute,"viewBox","");

			// ordne NamedNodeMap und Element zu
			viewBox.Value = "0 0 " + R.Width.ToString() + " "+ R.Height.ToString();
			svgNode.Attributes.SetNamedItem(viewBox);
			doc.PrependChild(svgNode);

			// gib den Knoten zurück ( Caution: der return-Knoten hat die falsche Form => siehe oben)
			return svgNode;
		}
		
		public static XmlNode GetSvgNode(string filename)
		{
			// Neuer XmlDocument-Wrapper
			XmlDocument doc = new XmlDocument();
			// Rückgabewert initialisieren
			XmlNode nde = null;

			// wenn es die Datei gibt, dann...
			if(File.Exists(filename ))
			{
				// A missing or unreadable file yields null without a message. The reader overload
				// shows a message box instead.
				try
				{
					// With no resolver, external DTDs and entities are not fetched during Load.
					doc.XmlResolver = null;			// sonst gibt es Störung beim erstmaligem Lesen; mit dem XmlResolver geht der Prozess aber wesentlich flotter!!!
					doc.Load(filename);
					nde = doc.DocumentElement;
				}
				catch (Exception)
				{
				}
			}

			// Gib Wrapper zurück
			return nde;
		}

		public static XmlNode GetSvgNode(TextReader tr)
		{
			// Neuer XmlDocument-Wrapper
			XmlDocument doc = new XmlDocument();
			// Rückgabewert initialisieren
			XmlNode nde;

			try
			{
				doc.XmlResolver = null;			// sonst gibt es Störung beim erstmaligem Lesen; mit dem XmlResolver geht der Prozess aber wesentlich flotter!!!
				doc.Load(tr);
				nde = doc.DocumentElement;
			}
			catch (Exception e)
			{
				MessageBox.Show("Error SvgExec::GetSvgNode !\n"+e.Message);
				return null;
			}

			// Gib Wrapper zurück
			return nde;
		}

		/// <summary>
		/// Draws the file fitted into width x height; null when the file can't be read or drawn.
		/// </summary>
		public static Image GetImage(string filename, float width, float height)
		{
			XmlNode node = GetSvgNode(filename);
			if(node==null)
				return null;
			using(SvgObject so = new SvgObject())
			{
				so.SvgNode = node;
				return GetImage(so, width, height);
			}
		}

		public static Image GetImage(XmlDocument svg, float width, float height)
		{
			if(svg==null || svg.DocumentElement==null)
				return null;
			using(SvgObject so = new SvgObject())
			{
				so.SvgNode = svg.DocumentElement;
				return GetImage(so, width, height);
			}
		}

		/// <summary>
		/// Draws the drawing fitted into a new bitmap of at least 16 x 16 pixels. Sizes are cut to
		/// whole pixels for the bitmap (20.7 gives 20) while the fitting uses the exact size. Any
		/// drawing failure gives null.
		/// </summary>
		public static Image GetImage(SvgObject svgObject, float width, float height)
		{
			width = Math.Max(width, 16);
			height = Math.Max(height, 16);
			Bitmap bmp = new Bitmap((int)width, (int)height);

			try
			{
				using (Graphics graph = Graphics.FromImage(bmp))
				{
					svgObject.Scale(graph, width, height);
					svgObject.BaseShapes.Draw(graph);
				}
			}
			catch (Exception)
			{
				bmp.Dispose();
				bmp = null;
			}

			return bmp;
		}

		public static Rectangle GetSvgViewBox(XmlNode svgNode)
		{
			float left=0, top=0, width=0, height=0;

			XmlAttributeCollection attributes = svgNode.Attributes;
			// Attributes are read in document order, so a later width or height overrides the
			// viewBox size. viewBox="0 0 800 600" width="400" gives width 400. All four values are
			// cut to int: 10.9 gives 10.
			if(attributes.Count>0)
			{
				foreach(XmlAttribute a in attributes)
				{
					switch(a.Name)
					{
						case "viewBox":
							// Spaces and commas separate the four numbers, as SVG allows
							// ("0 0 100 100", "0,0,100,100", "0, 0 100  100"). Fewer than four
							// parts throw IndexOutOfRangeException.
							string[] v = a.InnerXml.Split(new char[] {' ', ',', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
							left   = SvgValue.GetFloat(v[0]);
							top    = SvgValue.GetFloat(v[1]);
							width  = SvgValue.GetFloat(v[2]);
							height = SvgValue.GetFloat(v[3]);
							continue;
						case "width":
							width  = SvgValue.GetFloat(a.InnerXml);
							continue;
						case "height":
							height = SvgValue.GetFloat(a.InnerXml);
							continue;
					}
				}
			}
			return new Rectangle((int)left,(int)top,(int)width,(int)height);
		}

		public static ArrayList GetSvgArray(XmlNode svgNode)
		{

			// A fresh table is created for each load.
			defs = new Hashtable();

			ArrayList al = new ArrayList();
			al = CreateArrayRecursiv(al,svgNode,new SvgProperties());

			return al;
		}

		private static ArrayList CreateArrayRecursiv(ArrayList al, XmlNode xn, SvgProperties inhProps)
		{
			if(xn!=null)
			{
				foreach(XmlNode cxn in xn.ChildNodes)
				{
					// A group's properties pass to its children only, not to later siblings.
					SvgProperties childProps = inhProps;
					switch(cxn.Name)
					{
						case "g":
							childProps = new SvgProperties(cxn,inhProps);
							break;
						case "defs":
							foreach(XmlNode dxn in cxn.ChildNodes)
							{
								// Whitespace and comments are skipped; for a repeated id the
								// first definition is kept.
								XmlElement e = dxn as XmlElement;
								if(e==null)
									continue;
								string id = e.GetAttribute("id");
								if(!defs.ContainsKey(id))
									defs.Add(id, new SvgDefsElement(dxn));
							}
							break;
						case "line":
							al.Add(new SvgLineElement(cxn,inhProps));
							break;
						case "circle":
							al.Add(new SvgCircleElement(cxn,inhProps));
							break;
						case "ellipse":
							al.Add(new SvgEllipseElement(cxn,inhProps));
							break;
						case "rect":
							al.Add(new SvgRectElement(cxn,inhProps));
							break;
						case "polyline":
							al.Add(new SvgPolylineElement(cxn,inhProps));
							break;
						case "polygon":
							al.Add(new SvgPolygonElement(cxn,inhProps));
							break;
						case "path":
							al.Add(new SvgPathElement(cxn,inhProps));
							break;
						case "text":
							al.Add(new SvgTextElement(cxn,inhProps));
							break;
						case "image":
							al.Add(new SvgImageElement(cxn,inhProps));
							break;
						case "#comment":
							al.Add(new SvgCommentElement(cxn));
							break;
						default:
							break;
					}
					// Children are visited after the node itself, so shapes stay in document order
					// in the list. Shapes inside defs are definitions, not drawn.
					if(cxn.HasChildNodes && cxn.Name!="defs")
					{
						al = CreateArrayRecursiv(al,cxn,childProps);
					}
				}
			}
			return al;
		}

		/// <summary>
		/// Appends one defs element after the existing children. xn must belong to a document,
		/// because OwnerDocument supplies the factory.
		/// </summary>
		public static XmlNode FormatDefs(XmlNode xn)
		{
			if(SvgExec.defs!=null && SvgExec.defs.Count>0)
			{
				XmlDocument doc = xn.OwnerDocument;
				XmlElement defsNode = doc.CreateElement("defs");
				
				IDictionaryEnumerator iDicEnum = SvgExec.defs.GetEnumerator();
				while(iDicEnum.MoveNext())
				{
					string key = (string)iDicEnum.Key;
					SvgDefsElement val = (SvgDefsElement)iDicEnum.Value;
					val.FormatMe(defsNode);
				}

				xn.AppendChild(defsNode);
			}
			return xn;
		}

		public static Color GetColorFromBrush(object B)
		{
			// The type match is exact, so classes derived from SolidBrush return Color.Empty.
			if(B!=null && B.GetType() == typeof(SolidBrush))
			{
				SolidBrush sb = (SolidBrush)B;
				return sb.Color;
			}
			else if(B!=null && B.GetType() == typeof(SvgDefsElement))
			{
				SvgDefsElement se = (SvgDefsElement)B;
				object o = se.GetBrush();
			}

			return Color.Empty;
		}

		public static float GetWidthFromPen(object P)
		{
			if(P!=null && P.GetType() == typeof(Pen))
			{
				Pen p = (Pen)P;
				// The width is cut to a whole number: 2.7 gives 2.
				return (int)p.Width;
			}
			else if(P!=null && P.GetType() == typeof(SvgDefsElement))
			{
			}

			return 0;
		}

		public static Color GetColorFromPen(object P)
		{
			if(P!=null && P.GetType() == typeof(Pen))
			{
				Pen p = (Pen)P;
				return p.Color;
			}
			else if(P!=null && P.GetType() == typeof(SvgDefsElement))
			{
			}

			return Color.Empty;
		}
	}
}
