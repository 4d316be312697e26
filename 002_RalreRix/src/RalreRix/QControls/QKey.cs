/*
 * Holds a named key read from and written to XML: an optional QdsName attribute and a list of
 * QKeyItem entries, one per KField child. Parse replaces the item list on each call. Format
 * appends a QKey element under the given node and has each item write itself into it.
 */
using System.Xml;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

using CyveRio.DsgControls;
using RalreRix.QControls.PropertyFormatter;

namespace RalreRix.QControls
{
	[TypeConverter(typeof(ObjectConverterQKey))]
	public class QKey
	{
		#region members
		private string qdsName;
		private ArrayList items = new ArrayList();
		#endregion

		public QKey(){}
		public QKey(XmlNode xn) 
		{
			Parse(xn);
		} 
		#region properties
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
		#endregion
        
		public virtual void Parse(XmlNode xn)
		{
			try
			{
				// A missing attribute throws here and is caught, so the previous name stays.
				qdsName = xn.Attributes.GetNamedItem("QdsName").Value;
			}
			catch{}

			// Clearing first means a second Parse does not accumulate items.
			items.Clear();
			XmlNodeList nodes = xn.SelectNodes("KField");
			if (nodes.Count>0)
			{
				QKeyItem kfi;
				foreach (XmlNode node in nodes)
				{
					kfi = new QKeyItem(node);
					items.Add(kfi);
				}
			}
		}

		public virtual void Format(XmlNode xn)
		{
			XmlElement x1 = xn.OwnerDocument.CreateElement("QKey");
			xn.AppendChild(x1);
			// Empty names are not written.
			if (qdsName!=null && qdsName.Length > 0)
			{
				x1.SetAttribute("QdsName", qdsName);
			}
			foreach (QKeyItem kfi in items)
				kfi.Format(x1);
		}
	}
}
