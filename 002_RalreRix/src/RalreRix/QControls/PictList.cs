/*
 * Holds a picture list that reads itself from XML and writes itself back. It is either a reference
 * to a global list by QdsName, or local key/value picture entries kept sorted by key, plus an
 * optional Picture attribute. Parse fills the list from a node, Format appends a PictList element,
 * and Typ decides which form Format writes.
 */
using CyveRio.DsgControls;
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls
{
	[TypeConverter(typeof(ObjectConverterItemList))]
	public class PictList : System.Collections.SortedList
	{
		private string qdsName;
		private string picture;
		private DBListTyp typ;

		public PictList()
		{
		}
		public PictList(XmlNode xn)
		{
			Parse(xn);
		}
		//////////////////////properties
		[Browsable(true)]
		[Description("QdsName")]
		[Category("Quindos specific")]
		public string QdsName
		{
			get {return qdsName;}
			set {qdsName=value;}
		}
		public string Picture
		{
			get {return picture;}
			set {picture=value;}
		}
		//////////////////////

		public override string ToString()
		{
			return QdsName;
		}

		public DBListTyp Typ
		{
			get 
			{
				// Derived from the contents on each read: a non-empty QdsName gives GlobalList
				// even when entries exist, entries or a Picture give LocalList, and anything else
				// gives None.
				DBListTyp t = DBListTyp.None;
				if(qdsName!=null && qdsName.Length>0) t=DBListTyp.GlobalList;
				else if(Count>0 || (picture!=null && picture.Length>0)) t=DBListTyp.LocalList;
				return t;
			}
			set {typ = value;}
		}
		public override void Clear()
		{
			base.Clear ();			
			picture="";
		}

		//////////////////////////////////////Parse
		public virtual void Parse(XmlNode xn)
		{
			Clear();
			XmlNode p;
			if(xn.Attributes!=null)
			{
				p = xn.Attributes.GetNamedItem("QdsName");
				if(p!=null) this.qdsName = p.Value;
				p = xn.Attributes.GetNamedItem("Picture");
				if(p!=null) this.picture = p.Value;
			}
			
			// Each child Picture element becomes an entry; a repeated Key makes SortedList.Add
			// throw.
			XmlNodeList nl = xn.SelectNodes("Picture");
			if(nl.Count>0)
			{
				foreach(XmlNode item in nl)
				{
					XmlElement xel = item as XmlElement;
					this.Add(xel.GetAttribute("Key"), xel.GetAttribute("Value"));
				}
			}
		}
		/////////////////////////////////////Format
		public virtual void Format(XmlNode xn)
		{
			bool isSet = false;
			if(picture!=null && picture.Length>0) 
				isSet=true;

			if(qdsName!=null && qdsName.Length>0) 
				isSet=true;

			if(Count>0) 
				isSet=true;

			// With no Picture, no QdsName and no entries, nothing is appended, so an empty list
			// leaves no element.
			if(isSet)
			{
				XmlElement li = xn.OwnerDocument.CreateElement("PictList");
				xn.AppendChild(li);

				if(picture!=null && picture.Length>0) 
					li.SetAttribute("Picture", picture);
				switch(Typ)
				{
					case DBListTyp.GlobalList:
						li.SetAttribute("QdsName", qdsName);
						break;
					case DBListTyp.LocalList:
						XmlElement picti;
						// Entries are written in key order, so keys added as "b" then "a" come out
						// as a, then b.
						foreach(System.Collections.DictionaryEntry item in (System.Collections.IDictionary)this)
						{
							picti = xn.OwnerDocument.CreateElement("Picture");
							picti.SetAttribute("Key", item.Key.ToString());
							picti.SetAttribute("Value", item.Value.ToString());
							li.AppendChild(picti);
						} 
						break;
				}
			}
		}
	}
}
