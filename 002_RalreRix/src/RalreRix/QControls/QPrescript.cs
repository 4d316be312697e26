/*
 * Holds a QPrescript's name and its list of QPrescriptItem fields, and converts them to and from a
 * QPrescript element with one KField child per item.
 */
using System.Xml;
using System.ComponentModel;
using System.Collections;

namespace RalreRix.QControls
{
	/// <summary>
	/// A QPrescript database object: a QPrescript element with QdsName and one KField per
	/// QPrescriptItem (built like QKey).
	/// </summary>
	[TypeConverter(typeof(ObjectConverterQKey))]
	public class QPrescript
	{
		private string qdsName;
				private ArrayList items = new ArrayList();

		public QPrescript(){}
		public QPrescript(XmlNode xn)
		{
			Parse(xn);
		}

		[Browsable(true)]
		[Category("Quindos specific")]
		[Description("QdsName")]
		public string QdsName
		{
			get{return qdsName;}
			set{qdsName = value;}
		}

		public override string ToString()
		{
			return QdsName;
		}

		public ArrayList Items
		{
			get{return items;}
			set{items = value;}
		}

		public virtual void Parse(XmlNode xn)
		{
			XmlElement el = xn as XmlElement;
			if (el == null) return;
			if (el.HasAttribute("QdsName")) qdsName = el.GetAttribute("QdsName");
			// Items are cleared before reading, so parsing again replaces the list, while a
			// missing QdsName attribute keeps the old name. A node that is not an element,
			// including null, returns before this and leaves the object untouched.
			items.Clear();
			foreach (XmlNode node in xn.SelectNodes("KField"))
				items.Add(new QPrescriptItem(node));
		}

		public virtual void Format(XmlNode xn)
		{
			XmlElement x1 = xn.OwnerDocument.CreateElement("QPrescript");
			xn.AppendChild(x1);
			// No QdsName attribute is written for a null or empty name.
			if (qdsName != null && qdsName.Length > 0)
				x1.SetAttribute("QdsName", qdsName);
			foreach (QPrescriptItem qi in items)
				qi.Format(x1);
		}
	}
}
