/*
 * Holds a sorted key/value list that also carries a QdsName and an XmlObj string, saved to and
 * read from an XmlObjList element. Typ is derived from this data on every read. Format writes
 * either QdsName (global) or the entries as XmlObj children (local), never both.
 */
using System.Collections;
using System.ComponentModel;
using System.Xml;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
	/// <summary>
	/// Zusammenfassung f?r XmlObjList.
	/// </summary>
	[TypeConverter(typeof(ObjectConverterItemList))]
	public class XmlObjList : System.Collections.SortedList
	{
		private string qdsName;
		private string xmlObj;
		private CyveRio.DsgControls.DBListTyp typ;
		
		public XmlObjList()
		{
		}

		public XmlObjList(XmlNode xn)
		{
			Parse(xn);
		}
		
		[Category("Quindos specific")]
		[Description("QdsName")]
		[Browsable(true)]
		public string QdsName
		{
			get{return qdsName;}
			set{qdsName = value;}
		}

		public string XmlObj
		{
			get{return xmlObj;}
			set{xmlObj = value;}
		}

		public override string ToString() {return QdsName;}

		public DBListTyp Typ
		{
			get
			{
				DBListTyp t = DBListTyp.None;
				// A non-empty QdsName wins: with QdsName "A" and three entries, the list still
				// counts as GlobalList. Otherwise, entries or XmlObj make it LocalList, else None.
				if (qdsName != null && qdsName.Length > 0)
				{
					t=DBListTyp.GlobalList;
				}
				else if (Count > 0 || (xmlObj != null && xmlObj.Length > 0))
				{
					t =  DBListTyp.LocalList;
				}
				return t;
			}
			set
			{
				typ = value;
			}
		}

		public override void Clear()
		{
			// XmlObj is reset but QdsName is not, so Parse on a reused list keeps an old QdsName
			// when the new node has none.
			base.Clear ();
			xmlObj = "";
		}

		public virtual void Parse(XmlNode xn)
		{
			Clear ();
			XmlNode xnd;
			if (xn.Attributes != null)
			{
				xnd = xn.Attributes.GetNamedItem("QdsName");
				if (xnd != null)
				{
					qdsName = xnd.Value;
				}
				xnd = xn.Attributes.GetNamedItem("XmlObj");
				if (xnd != null)
				{
					xmlObj = xnd.Value;
				}
			}
			// Parse XmlList
			XmlNodeList xnl = xn.SelectNodes("XmlObj");
			
			// Expects xn to be the XmlObjList element that Format creates. Each XmlObj child adds
			// one pair, a missing attribute reads as an empty string, and SortedList.Add throws
			// ArgumentException on a repeated Key.
			if (xnl.Count > 0)
			{
				XmlElement x1;
				foreach(XmlNode x2 in xnl)
				{
					x1 = x2 as XmlElement;
					Add(x1.GetAttribute("Key"), x1.GetAttribute("Value"));
				}
			}
		}

		public virtual void Format(XmlNode xn)
		{			
			// Save XmlList
			XmlElement x1, x2;
			bool hasProps = false;
			if (xmlObj != null && xmlObj.Length > 0)
			{
				hasProps = true;
			}
			if (qdsName != null && qdsName.Length > 0)
			{
				hasProps = true;
			}
			if (Count > 0)
			{
				hasProps = true;
			}
			// Nothing is written when the entries, XmlObj and QdsName are all empty.
			if (hasProps)
			{
				x1 = xn.OwnerDocument.CreateElement("XmlObjList");
				xn.AppendChild(x1);
				if (xmlObj != null && xmlObj.Length > 0)
				{
					x1.SetAttribute("XmlObj", xmlObj);
				}

				switch (Typ)
				{
					case DBListTyp.GlobalList:
						x1.SetAttribute("QdsName", qdsName);
						break;
					case DBListTyp.LocalList:
						IDictionaryEnumerator enumerator = GetEnumerator ();
						while (enumerator.MoveNext())
						{
							x2 = xn.OwnerDocument.CreateElement("XmlObj");
							x2.SetAttribute("Key", enumerator.Key.ToString());
							x2.SetAttribute("Value", enumerator.Value.ToString());
							x1.AppendChild(x2);
						}
						break;
				}
			}
		}
	}
}
