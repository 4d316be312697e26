/*
 * Property formatters that move single control properties between a DLP element and the control.
 * Parse looks up a child element of xn by name and sets the property from its text or attributes;
 * Format appends such a child to x1 from the property's value. Most take the element name in their
 * constructor, and the small derived classes only fix that name and any further base arguments.
 * Format writes nothing for a null or empty value, so a later Parse finds no element and leaves
 * the control's value as it was. Each Parse catches errors from reading the XML, so malformed
 * input leaves the property unchanged instead of stopping the load.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Xml;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>Writes a StringCollection as an element of Command children (as VerifyProcInst).</summary>
	public class CommandListFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public CommandListFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode(xmlNodeName);
				// The property is replaced only when the element has children. An element whose
				// children are all non-Command nodes, such as XML comments, still yields an empty
				// collection.
				if (node != null && node.HasChildNodes)
				{
					StringCollection sc = new StringCollection();
					foreach (XmlNode n in node.ChildNodes)
					{
						// Only children named Command count, and the list keeps document order.
						if (n.Name == "Command")
							sc.Add(n.InnerText);
					}
					property.SetValue(c, sc);
				}
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			StringCollection sc = property.GetValue(c) as StringCollection;
			// An empty list writes no element, so on reload the property keeps the control's own
			// value rather than becoming an empty collection.
			if (sc == null || sc.Count == 0) return;
			XmlElement node = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(node);
			foreach (string cmd in sc)
			{
				XmlElement cmdNd = x1.OwnerDocument.CreateElement("Command");
				node.AppendChild(cmdNd);
				cmdNd.InnerText = cmd;
			}
		}
	}

	public class InitialProcInstFormatter : CommandListFormatter
	{
		public InitialProcInstFormatter() : base("InitialProcInst") {}
	}

	public class ExitProcInstFormatter : CommandListFormatter
	{
		public ExitProcInstFormatter() : base("ExitProcInst") {}
	}

	public class ImageAlignFormatter : XmlEnumFormatter
	{
		public ImageAlignFormatter() : base("ImageAlign", typeof(ContentAlignment), "MiddleCenter") {}
	}

	public class PictureAlignFormatter : XmlEnumFormatter
	{
		public PictureAlignFormatter() : base("PictureAlign", typeof(ContentAlignment), "MiddleCenter") {}
	}

	public class PictureSizeFormatter : XmlSizeFormatter
	{
		public PictureSizeFormatter() : base("PictureSize") {}
	}

	public class ShowNewFolderButtonFormatter : XmlBoolFormatter
	{
		public ShowNewFolderButtonFormatter() : base("ShowNewFolderButton", true) {}
	}

	/// <summary>Writes a string property as a child element when it is not blank (as InitialDir).</summary>
	public class XmlStringFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlStringFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xm = xn.SelectSingleNode(xmlNodeName);
				// An element with empty text sets the property to an empty string.
				if (xm != null)
					property.SetValue(c, xm.InnerText);
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			string v = property.GetValue(c) as string;
			// Whitespace-only strings count as blank and write nothing, but a non-blank value is
			// written untrimmed: " C:\temp " keeps its spaces.
			if (v == null || v.Trim().Length == 0) return;
			XmlElement xel = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(xel);
			xel.InnerText = v;
		}
	}

	public class SelectedPathFormatter : XmlStringFormatter
	{
		public SelectedPathFormatter() : base("SelectedPath") {}
	}

	public class InputPatternTypeFormatter : XmlStringFormatter
	{
		public InputPatternTypeFormatter() : base("InputPatternType") {}
	}

	/// <summary>Writes an int property as a child element (as TabIndex).</summary>
	public class XmlIntFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlIntFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode xni = xn.SelectSingleNode(xmlNodeName);
				// Convert.ToInt32 parses with the current culture. Text such as 12.5, or an empty
				// element, throws and is swallowed, so the property keeps its value.
				if (xni != null)
					property.SetValue(c, Convert.ToInt32(xni.InnerText));
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object ob = property.GetValue(c);
			// A null value writes no element; otherwise the value's ToString() is the text, so a
			// DropDownWidth of 120 is written as 120.
			if (ob == null) return;
			XmlElement xe = x1.OwnerDocument.CreateElement(xmlNodeName);
			xe.InnerText = ob.ToString();
			x1.AppendChild(xe);
		}
	}

	public class DropDownWidthFormatter : XmlIntFormatter
	{
		public DropDownWidthFormatter() : base("DropDownWidth") {}
	}

	public class MaxDropDownItemsFormatter : XmlIntFormatter
	{
		public MaxDropDownItemsFormatter() : base("MaxDropDownItems") {}
	}

	public class FilterIndexFormatter : XmlIntFormatter
	{
		public FilterIndexFormatter() : base("FilterIndex") {}
	}

	/// <summary>BarPadding as Left/Top/Right/Bottom children (as Padding).</summary>
	public class BarPaddingFormatter : IPropertyFormatter
	{
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode("BarPadding");
				if (node == null) return;
				// Sides without a child element stay 0, so <BarPadding><Left>3</Left></BarPadding>
				// gives Left 3 and Top, Right, Bottom 0. One unparsable side throws before
				// SetValue, so the whole padding is left unchanged.
				System.Windows.Forms.Padding p = new System.Windows.Forms.Padding();
				XmlNode n;
				if ((n = node.SelectSingleNode("Left")) != null) p.Left = Convert.ToInt32(n.InnerText);
				if ((n = node.SelectSingleNode("Top")) != null) p.Top = Convert.ToInt32(n.InnerText);
				if ((n = node.SelectSingleNode("Right")) != null) p.Right = Convert.ToInt32(n.InnerText);
				if ((n = node.SelectSingleNode("Bottom")) != null) p.Bottom = Convert.ToInt32(n.InnerText);
				property.SetValue(c, p);
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			// Padding is a struct, so the cast unboxes the value. Unlike the other formatters,
			// this one always writes the element with all four sides, even when they are 0.
			System.Windows.Forms.Padding p = (System.Windows.Forms.Padding)property.GetValue(c);
			XmlElement xe = x1.OwnerDocument.CreateElement("BarPadding");
			x1.AppendChild(xe);
			string[] names = { "Left", "Top", "Right", "Bottom" };
			int[] values = { p.Left, p.Top, p.Right, p.Bottom };
			for (int i = 0; i < 4; i++)
			{
				XmlElement e = x1.OwnerDocument.CreateElement(names[i]);
				e.InnerText = values[i].ToString();
				xe.AppendChild(e);
			}
		}
	}

	/// <summary>A CultureInfo as its name.</summary>
	public class CultureInfoFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public CultureInfoFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode(xmlNodeName);
				// new CultureInfo throws for a name it does not know; the exception is caught and
				// the property keeps its culture.
				if (node != null)
					property.SetValue(c, new CultureInfo(node.InnerText));
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			CultureInfo ci = property.GetValue(c) as CultureInfo;
			if (ci == null) return;
			XmlElement xe = x1.OwnerDocument.CreateElement(xmlNodeName);
			// The culture's name, such as de-DE, is what Parse later hands back to the CultureInfo
			// constructor.
			xe.InnerText = ci.Name;
			x1.AppendChild(xe);
		}
	}

	/// <summary>FlatAppearance as colour and size children, the form its XmlElement constructor reads.</summary>
	public class FlatAppearanceFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public FlatAppearanceFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlElement node = xn.SelectSingleNode(xmlNodeName) as XmlElement;
				FlatAppearance fa = property.GetValue(c) as FlatAppearance;
				// Parse does not replace the property. It builds a FlatAppearance from the element
				// and copies it into the existing instance through Set, so nothing happens when
				// the control's current value is null.
				if (node != null && fa != null)
					fa.Set(new FlatAppearance(node));
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			FlatAppearance fa = property.GetValue(c) as FlatAppearance;
			if (fa == null) return;
			XmlElement xe = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(xe);
			// The child order is border colour, border size, then the checked, mouse-down and
			// mouse-over back colours.
			Add(xe, "BorderColor", Util.ColorToString(fa.BorderColor));
			Add(xe, "BorderSize", fa.BorderSize.ToString());
			Add(xe, "CheckedBackColor", Util.ColorToString(fa.CheckedBackColor));
			Add(xe, "MouseDownBackColor", Util.ColorToString(fa.MouseDownBackColor));
			Add(xe, "MouseOverBackColor", Util.ColorToString(fa.MouseOverBackColor));
		}

		private static void Add(XmlElement parent, string name, string value)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(name);
			e.InnerText = value;
			parent.AppendChild(e);
		}
	}

	/// <summary>A ColorContainer as "focus,nofocus,disabled", the form its XmlNode constructor reads.</summary>
	public class XmlColorContainerFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlColorContainerFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode(xmlNodeName);
				if (node != null)
					property.SetValue(c, new ColorContainer(node));
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			ColorContainer cc = property.GetValue(c) as ColorContainer;
			if (cc == null) return;
			XmlElement xe = x1.OwnerDocument.CreateElement(xmlNodeName);
			// The three colours are joined in the fixed order focus, no-focus, disabled. Changing
			// that order would swap the colours when the ColorContainer constructor reads them
			// back.
			xe.InnerText = ColorHelper.FormatColor(cc.FocusColor) + "," + ColorHelper.FormatColor(cc.NoFocusColor) + "," + ColorHelper.FormatColor(cc.DisabledColor);
			x1.AppendChild(xe);
		}
	}

	/// <summary>A Font as an element with Name, Size, Style and Unit attributes (as CalendarFont).</summary>
	public class XmlFontFormatter : IPropertyFormatter
	{
		private string xmlNodeName;

		public XmlFontFormatter(string t)
		{
			xmlNodeName = t;
		}

		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			// font stays null when any attribute is missing (GetNamedItem returns null, so .Value
			// throws) or cannot be parsed, and then the property is not touched. SetValue itself
			// runs outside the try.
			Font font = null;
			try
			{
				XmlNode xf = xn.SelectSingleNode(xmlNodeName);
				if (xf == null) return;
				string name = xf.Attributes.GetNamedItem("Name").Value;
				float size = (float)Convert.ToDouble(xf.Attributes.GetNamedItem("Size").Value, CultureInfo.InvariantCulture);
				// Parsing is case-sensitive. A combined style is written by ToString as "Bold,
				// Italic", which Enum.Parse accepts back as the same flag combination.
				FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), xf.Attributes.GetNamedItem("Style").Value, false);
				GraphicsUnit unit = (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), xf.Attributes.GetNamedItem("Unit").Value, false);
				font = new Font(name, size, style, unit);
			}
			catch {}
			if (font != null)
				property.SetValue(c, font);
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			Font font = property.GetValue(c) as Font;
			if (font == null) return;
			XmlElement xel = x1.OwnerDocument.CreateElement(xmlNodeName);
			x1.AppendChild(xel);
			xel.SetAttribute("Name", font.Name);
			xel.SetAttribute("Size", font.Size.ToString(CultureInfo.InvariantCulture));
			xel.SetAttribute("Style", font.Style.ToString());
			xel.SetAttribute("Unit", font.Unit.ToString());
		}
	}
}
