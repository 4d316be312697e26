using System.Collections;
using System.Xml;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// The column headers of a table, kept locally (TableColHdr children) or named globally by
	/// QdsName.
	/// </summary>
	public class TableHeaderList : ArrayList
	{
		private string qdsName;

		public TableHeaderList()
		{
		}

		public TableHeaderList(XmlNode xn)
		{
			Parse(xn);
		}

		public TableHeaderList(XmlElement xe) : this((XmlNode)xe)
		{
		}

		public string QdsName
		{
			get { return qdsName; }
			set { qdsName = value; }
		}

		/// <summary>
		/// GlobalList when a QdsName is set, LocalList when headers are held, else None.
		/// </summary>
		public DBListTyp Typ
		{
			get
			{
				if (qdsName != null && qdsName.Length > 0) return DBListTyp.GlobalList;
				if (Count > 0) return DBListTyp.LocalList;
				return DBListTyp.None;
			}
		}

		/// <summary>
		/// The descriptors of the headers, in list order.
		/// </summary>
		public string[] Dscs
		{
			get
			{
				string[] dscs = new string[Count];
				for (int i = 0; i < Count; i++)
					dscs[i] = ((TableHeader)this[i]).Descriptor;
				return dscs;
			}
		}

		public void Parse(XmlNode xn)
		{
			Clear();
			if (xn == null) return;
			if (xn.Attributes != null)
			{
				XmlNode p = xn.Attributes.GetNamedItem("QdsName");
				if (p != null) qdsName = p.Value;
			}
			foreach (XmlNode item in xn.SelectNodes("TableColHdr"))
				Add(new TableHeader(item));
		}

		/// <summary>
		/// Appends a TableHeader element with the name, if any, and the headers held: a reference to
		/// a global list holds no headers (it is cleared when made global), the named list itself
		/// (the table-header page's) holds both.
		/// </summary>
		public void Format(XmlElement xn)
		{
			XmlElement th = xn.OwnerDocument.CreateElement("TableHeader");
			xn.AppendChild(th);
			if (Typ == DBListTyp.GlobalList)
				th.SetAttribute("QdsName", qdsName);
			foreach (TableHeader h in this)
				h.Format(th);
		}
	}
}
