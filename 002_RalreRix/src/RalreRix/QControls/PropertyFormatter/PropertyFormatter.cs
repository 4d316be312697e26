/*
 * Provides IPropertyFormatter implementations, each of which moves one property of object c
 * between a live component and XML. Parse reads a child element or attribute of xn and writes it
 * through the PropertyDescriptor. Format reads the property and appends an element to x1, or sets
 * an attribute on it, using x1's owner document. XmlSizeFormatter and XmlGlobalFormatter take
 * their node name from the constructor, while the other formatters use fixed element names. Most
 * Parse methods catch every exception, so missing or malformed XML leaves the property as it was.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyveRio.DsgControls;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Maps a Size property to a named element with Width and Height children.
	/// </summary>
	public class XmlSizeFormatter : IPropertyFormatter 
	{
		string xmlNodeName;

		public XmlSizeFormatter(string t)
		{
			xmlNodeName=t;
		}

		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			XmlNode size = null;
			XmlNode w, h;
			int width = 0;
			int height = 0;

			try
			{
				size = xn.SelectSingleNode(xmlNodeName);

				if (size!=null)
				{
					try
					{
						w = size.SelectSingleNode("Width");
						if (w!=null)
						{
							// Width and Height are read in separate try blocks, so bad text in one
							// leaves that dimension at 0 without losing the other.
							width = Convert.ToInt32(w.InnerXml);
						}
					}
					catch {}

					try
					{
						h = size.SelectSingleNode("Height");
						if (h!=null)
						{
							height = Convert.ToInt32(h.InnerXml);
						}
					}
					catch {}
				}

				
			}
			catch {}

			// The Size is set through the descriptor only when both values are positive; for
			// example Width 120 with Height missing skips this branch.
			if (width>0 && height>0)
			{
				Size s = new Size(width,height);
				property.SetValue(c, s);
			}
			else 
			{
				// Partial sizes go straight onto a Control: in the example only col.Width becomes
				// 120. For an object that is not a Control, nothing is set.
				Control col = c as Control;
				if (col!=null)
				{
					if (width>0)
					{
						col.Width = width;
					}
					if (height>0)
					{
						col.Height = height;
					}
				}
			}
			
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			Size s = (Size)property.GetValue(c);
			// Writes <name><Width>w</Width><Height>h</Height></name>, which is the shape Parse
			// reads back.
			XmlElement element = x1.OwnerDocument.CreateElement(xmlNodeName);
			XmlElement width = x1.OwnerDocument.CreateElement("Width");
			XmlElement height = x1.OwnerDocument.CreateElement("Height");

			x1.AppendChild(element);
			element.AppendChild(width);
			element.AppendChild(height);
			width.InnerText = s.Width.ToString();
			height.InnerText = s.Height.ToString();
		}
	}


	public class XmlGlobalFormatter : IPropertyFormatter 
	{
		string xmlNodeName;
		/// <summary>
		/// When true, the value is read from and written to an attribute named xmlNodeName on the
		/// element, not a child element.
		/// </summary>
		bool asAttr = false;
		public XmlGlobalFormatter(string t)
		{
			xmlNodeName=t;				
		}
		public XmlGlobalFormatter(string t, bool asAtt)
		{
			xmlNodeName=t;	
			asAttr = asAtt;
		}
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			string wert = null;

			Type propertyType = property.PropertyType;
			try
			{
				if (!asAttr)
				{

					XmlNode node = xn.SelectSingleNode(xmlNodeName);
					
					if (node!=null)
					{
						wert = node.InnerText;
					}
				}
				else 
				{
					if (xn.Attributes!=null)
					{
						XmlNode node = xn.Attributes.GetNamedItem(xmlNodeName);
						if (node!=null)
						{
							wert = node.Value;
						}
					}
				}

				// Converts only to int, double or string; a property of any other type is left
				// unchanged, as is one whose text fails to convert.
				if (wert!=null)
				{
					if (propertyType==typeof(int)) 
					{
						int i = Convert.ToInt32(wert);
						property.SetValue(c, i);
					}
					
					if (propertyType==typeof(double)) 
					{
						double d = Convert.ToDouble(wert);
						property.SetValue(c, d);
					}
					else if (propertyType==typeof(string))
					{
						property.SetValue(c, wert);
					}
				}
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			object o = property.GetValue(c);

			if (o!=null)
			{
				try 
				{
					if (!asAttr)
					{
						XmlElement element = x1.OwnerDocument.CreateElement(xmlNodeName);
						x1.AppendChild(element);
							
						// Element mode writes any non-null value, including an empty string, as
						// its ToString() text.
						element.InnerText = o.ToString();
					}
					else
					{
						// Attribute mode writes only non-empty strings; a non-string value makes
						// the cast yield null, so no attribute is written.
						string s = o as string;
						if (s!=null&&s.Length>0)	
						{
							x1.SetAttribute(xmlNodeName,o.ToString());
						}
					}
				}
				catch {}
			}
		}
	}
	public class UrlFormatter : IPropertyFormatter 
	{
		public UrlFormatter()
		{
		}
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				// A missing Url element or a string the Uri constructor rejects throws, and the
				// catch leaves the property unchanged.
				string s = xn.SelectSingleNode("Url").InnerText;
				Uri uri = new Uri(s);

				property.SetValue(c, uri);
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			Uri uri = (Uri)property.GetValue(c);
			if (uri!=null)
			{
				// Writes the absolute form of the Uri, and only when it is non-empty.
				string s = uri.AbsoluteUri;
				if (s!=null&&s.Length>0)
				{
					XmlElement element = x1.OwnerDocument.CreateElement("Url");
					x1.AppendChild(element);
							
					element.InnerText = s;
				}
			}
		}
	}
	
	public class ShowUpDownFormatter : IPropertyFormatter 
	{
		public ShowUpDownFormatter()
		{
		}
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			string wert = null;
			try
			{
				XmlNode node = xn.SelectSingleNode("ShowUpDown");
					
				if (node!=null)
				{
					wert = node.InnerXml;
				}
			}
			catch {}

			// Runs even when the element is absent, passing null to Util.GetBoolQ with false as
			// its second argument.
			property.SetValue(c, Util.GetBoolQ(wert,false));
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			bool b = Convert.ToBoolean(property.GetValue(c));

				// Only a true value is written; a false value produces no element.
				if (b==true)
				{
					XmlElement element = x1.OwnerDocument.CreateElement("ShowUpDown");
					x1.AppendChild(element);
							
					element.InnerText = b.ToString();
				}
		}
	}

	public class InitialFileNameFormatter : IPropertyFormatter 
	{
		public InitialFileNameFormatter()
		{
		}
		
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			string ifn = null;
			try
			{
				XmlNode node = xn.SelectSingleNode("InitialFileName");
					
				if (node!=null)
				{
					// Reads InnerXml, and the property is set only when the element exists.
					ifn = node.InnerXml;
					property.SetValue(c, ifn.ToString());
				}
			}
			catch {}		
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			object o = property.GetValue(c);

			if (o!=null)
			{
				try
				{
					string s = (string) o;
					// Null, empty or whitespace-only names produce no element.
					if (s!=null&&s.Trim().Length>0)
					{
						XmlElement element = x1.OwnerDocument.CreateElement("InitialFileName");
						x1.AppendChild(element);
							
						element.InnerText = s;
					}
				}
				catch {}
			}
		}
	}

	public class HelpKwdFormatter : IPropertyFormatter 
	{
		public HelpKwdFormatter()
		{
		}
		
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			string kwd = null;
			try
			{
				XmlNode node = xn.SelectSingleNode("HelpKwd");
					
				if (node!=null)
				{
					kwd = node.InnerXml;
					property.SetValue(c, kwd.ToString());
				}
			}
			catch {}		
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			object o = property.GetValue(c);

			if (o!=null)
			{
				try
				{
					string s = (string) o;
					// Empty or whitespace-only keywords are not written, so Parse later finds no
					// HelpKwd element and keeps the existing value.
					if (s!=null&&s.Trim().Length>0)
					{
						XmlElement element = x1.OwnerDocument.CreateElement("HelpKwd");
						x1.AppendChild(element);
							
						element.InnerText = s;
					}
				}
				catch {}
			}
		}
	}

	public class FlatStyleFormatter : IPropertyFormatter 
	{
		public FlatStyleFormatter()
		{
		}
		
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode("FlatStyle");
				string s = node.InnerXml;
				// The name is matched ignoring case, so "popup" parses as FlatStyle.Popup; a
				// missing node or an unknown name is caught and ignored.
				property.SetValue(c, Enum.Parse(typeof(System.Windows.Forms.FlatStyle),s,true));
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			// Always writes the element, because an enum value is never empty.
			System.Windows.Forms.FlatStyle s = (System.Windows.Forms.FlatStyle)property.GetValue(c);
			
			XmlElement element = x1.OwnerDocument.CreateElement("FlatStyle");
			x1.AppendChild(element);
				
			element.InnerText = s.ToString();
		}
	}

	public class AutoSizeFormatter : IPropertyFormatter 
	{
		public AutoSizeFormatter()
		{
		}
		
		public void Parse(System.Xml.XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				XmlNode node = xn.SelectSingleNode("AutoSize");
				if (node!=null)
				{
					string s = node.InnerXml;
					property.SetValue(c, Util.GetBoolQ(s, false));
				}
			}
			catch {}
		}

		public void Format(System.Xml.XmlElement x1, PropertyDescriptor property, object c)
		{
			object o = property.GetValue(c);
			// A null value is written as "False", so the AutoSize element is written on every
			// call.
			if (o==null) o="False";
			if (o!=null)
			{
				XmlElement element = x1.OwnerDocument.CreateElement("AutoSize");
				x1.AppendChild(element);
							
				element.InnerText = o.ToString();
			}
		}
	}
}
