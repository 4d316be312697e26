/*
 * Writes the document and viewer property sets of an IViewBox to XML and reads them back into the
 * same box. Format creates a "Root" element with "Doc" and "Viewer" children. Each property
 * becomes a child element named after it, and its value sits in attributes: "Value", X/Y/Z, or
 * A/R/G/B. Parse looks up the same element names and assigns only the properties whose elements
 * are present, so a partial file leaves the box's other current settings as they were. The string
 * helpers fix the text form, and both directions must agree on it.
 */
using System;
using System.Drawing;
using System.Xml;
using GDef;
using GCad;

namespace GCad
{
	public partial class GPropsXmlFormat
	{
		private GPropsXmlFormat()
		{
		}

//********************************************************
// Static methods
		public static XmlDocument Format(IViewBox box)
		{
			XmlDocument doc = null;
			// A null box yields a null document.
			if ( box != null )
			{
				doc = new XmlDocument();
				XmlDeclaration dec =
					doc.CreateXmlDeclaration("1.0", "Unicode", "");
				doc.AppendChild(dec);
				XmlElement root = doc.CreateElement("Root");
				doc.AppendChild(root);
				XmlElement docNode = doc.CreateElement("Doc");
				root.AppendChild(docNode);
				FormatDocProps(docNode, box);
				XmlElement viewerNode = doc.CreateElement("Viewer");
				root.AppendChild(viewerNode);
				FormatViewerProps(viewerNode, box);
			}
			return doc;
		}

		public static void Parse(XmlDocument doc, IViewBox box)
		{
			XmlElement viewerNode = null;
			XmlElement docNode = null;

			if ( doc != null )
			{
				// Only a top-level element named "Root" is recognised; without it nothing is read
				// and the box is left as it was.
				XmlElement root = doc["Root"];
				if ( root != null )
				{
					docNode = root["Doc"];
				}
				// Document properties are applied before viewer properties.
				if ( docNode != null )
				{
					ParseDocProps(docNode, box);
				}

				if ( root != null )
				{
					viewerNode = root["Viewer"];
				}
				if ( viewerNode != null )
				{
					ParseViewerProps(viewerNode, box);
				}

			}
		}

		///////////////////////////////////////////////
		private static string BoolToString(bool v)
		{
			// Writes "True" or "False", which StringToBool reads back by their first letter.
			string s = v.ToString();
			return s;
		}
		
		///////////////////////////////////////////////
		private static bool StringToBool(string v)
		{
			// Any text starting with t or T counts as true; null, empty or anything else is false.
			// So a missing Value attribute, which GetAttribute returns as "", parses as false.
			bool b = v != null && v.Length > 0 && Char.ToLower(v[0])=='t';
			return b;
		}
		
		///////////////////////////////////////////////
		private static string IntToString(int v)
		{
			string s = Convert.ToString(v);
			return s;
		}

		///////////////////////////////////////////////
		private static string DoubleToString(double v)
		{
			// Invariant culture keeps a dot as the decimal separator, so 0.25 is written "0.25" on
			// every locale.
			string s = Convert.ToString(v,
				System.Globalization.CultureInfo.InvariantCulture);
			return s;
		}

		/// <summary>
		/// Each Format* helper creates one element named after the property, stores the value in
		/// attributes and appends it to node. The matching Parse* helper reads the same attribute
		/// names from that element.
		/// </summary>
		private static void FormatBool(XmlElement node, string name, bool b)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			element.SetAttribute("Value", BoolToString(b));
			node.AppendChild(element);
		}

		private static bool ParseBool(XmlElement node)
		{
			// GetAttribute returns an empty string when the attribute is missing.
			bool b = StringToBool(node.GetAttribute("Value"));
			return b;
		}

		private static void FormatInt(XmlElement node, string name, int i)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			element.SetAttribute("Value", IntToString(i));
			node.AppendChild(element);
		}

		private static int ParseInt(XmlElement node)
		{
			int i = StringToInt(node.GetAttribute("Value"));
			return i;
		}

		private static void FormatDouble(XmlElement node, string name, double d)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			element.SetAttribute("Value", DoubleToString(d));
			node.AppendChild(element);
		}

		private static double ParseDouble(XmlElement node)
		{
			double d = StringToDouble(node.GetAttribute("Value"));
			return d;
		}

		private static void  FormatP2D(XmlElement node, string name, Point2D p)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			element.SetAttribute("X", DoubleToString(p.X));
			element.SetAttribute("Y", DoubleToString(p.Y));
			node.AppendChild(element);
		}

		private static void ParseP2D(XmlElement node, Point2D p)
		{
			double x = StringToDouble(node.GetAttribute("X"));
			double y = StringToDouble(node.GetAttribute("Y"));
			// The values go into the given point through Set, rather than into a new point, so the
			// caller's point receives them.
			p.Set(x, y);
		}

		private static void  FormatP3D(XmlElement node, string name, Point3D p)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			element.SetAttribute("X", DoubleToString(p.X));
			element.SetAttribute("Y", DoubleToString(p.Y));
			element.SetAttribute("Z", DoubleToString(p.Z));
			node.AppendChild(element);
		}

		private static void ParseP3D(XmlElement node, Point3D p)
		{
			double x = StringToDouble(node.GetAttribute("X"));
			double y = StringToDouble(node.GetAttribute("Y"));
			double z = StringToDouble(node.GetAttribute("Z"));
			p.Set(x, y, z);
		}

		private static void FormatColor(XmlElement node, string name, Color color)
		{
			XmlElement element = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			element = doc.CreateElement(name);
			// Each channel is written as its 0 to 255 integer value.
			element.SetAttribute("A", IntToString(color.A));
			element.SetAttribute("R", IntToString(color.R));
			element.SetAttribute("G", IntToString(color.G));
			element.SetAttribute("B", IntToString(color.B));
			node.AppendChild(element);

		}

		private static Color ParseColor(XmlElement node)
		{
			int a = StringToInt(node.GetAttribute("A"));
			int r = StringToInt(node.GetAttribute("R"));
			int g = StringToInt(node.GetAttribute("G"));
			int b = StringToInt(node.GetAttribute("B"));
			// Color.FromArgb throws if any channel read back lies outside 0 to 255.
			Color color = Color.FromArgb(a, r, g, b);
			return color;
		}

		private static void FormatDocProps(XmlElement node, IViewBox box)
		{
			GDocProperties dprop = null;
			dprop = box.DocProps;
			// These element names must match the ones ParseDocProps looks up, or saved values will
			// not be read back.
			FormatInt(node, "Material", dprop.Material);
			FormatColor(node, "PartColor", dprop.PartColor);
			FormatColor(node, "GroupColor", dprop.GroupColor);
			FormatColor(node, "RemainColor", dprop.RemainColor);
			FormatDouble(node, "PartTransp", dprop.PartTransp);
			FormatDouble(node, "GroupTransp", dprop.GroupTransp);
			FormatDouble(node, "RemainTransp", dprop.RemainTransp);
		}

		private static void FormatViewerProps(XmlElement node, IViewBox box)
		{
			GViewerProperties vprop = null;
			vprop = box.ViewerProps;

			FormatColor(node, "BackColor", vprop.BackColor);
			FormatColor(node, "SelectionColor", vprop.SelectionColor);
			FormatColor(node, "HilightColor", vprop.HilightColor);
			// Points are written as coordinate attributes, Scale as an invariant double, and the
			// two flags as True/False.
			FormatP3D(node, "EyePoint", vprop.EyePoint);
			FormatP3D(node, "AtPoint", vprop.AtPoint);
			FormatP3D(node, "UpDir", vprop.UpDir);
			FormatP2D(node, "Center", vprop.Center);
			FormatDouble(node, "Scale", vprop.Scale);
			FormatBool(node, "AutoScale", vprop.AutoScale);
			FormatBool(node, "WireFrame", vprop.WireFrame);
		}

		private static void ParseDocProps(XmlElement node, IViewBox box)
		{
			XmlElement element = null;
			GDocProperties dprop = null;
			dprop = box.DocProps;
			// Each property is read only if its element exists; a missing one keeps the value
			// dprop already holds.
			element = node["Material"];
			if ( element != null )
			{	dprop.Material = ParseInt(element);
			}
			element = node["PartColor"];
			if ( element != null )
			{	dprop.PartColor = ParseColor(element);
			}
			element = node["GroupColor"];
			if ( element != null )
			{	dprop.GroupColor = ParseColor(element);
			}
			element = node["RemainColor"];
			if ( element != null )
			{	dprop.RemainColor = ParseColor(element);
			}
			element = node["PartTransp"];
			if ( element != null )
			{	dprop.PartTransp = ParseDouble(element);
			}
			element = node["GroupTransp"];
			if ( element != null )
			{	dprop.GroupTransp = ParseDouble(element);
			}
			element = node["RemainTransp"];
			if ( element != null )
			{	dprop.RemainTransp = ParseDouble(element);
			}
		}

		private static void ParseViewerProps(XmlElement node, IViewBox box)
		{
			XmlElement element = null;
			GViewerProperties vprop = null;
			vprop = box.ViewerProps;

			element = node["BackColor"];
			if ( element != null )
			{	vprop.BackColor = ParseColor(element);
			}
			element = node["SelectionColor"];
			if ( element != null )
			{	vprop.SelectionColor = ParseColor(element);
			}
			element = node["HilightColor"];
			if ( element != null )
			{	vprop.HilightColor = ParseColor(element);
			}
			element = node["EyePoint"];
			// Points are filled in place through ParseP3D and ParseP2D, not assigned, unlike the
			// colors and scalars.
			if ( element != null )
			{	ParseP3D(element, vprop.EyePoint);
			}
			element = node["AtPoint"];
			if ( element != null )
			{	ParseP3D(element, vprop.AtPoint);
			}
			element = node["UpDir"];
			if ( element != null )
			{	ParseP3D(element, vprop.UpDir);
			}
			element = node["Center"];
			if ( element != null )
			{	ParseP2D(element, vprop.Center);
			}
			element = node["Scale"];
			if ( element != null )
			{	vprop.Scale = ParseDouble(element);
			}
			element = node["AutoScale"];
			if ( element != null )
			{	vprop.AutoScale = ParseBool(element);
			}
			element = node["WireFrame"];
			if ( element != null )
			{	vprop.WireFrame = ParseBool(element);
			}
		}
	}
}
