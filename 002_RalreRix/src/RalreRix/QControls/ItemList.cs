/*
 * A control-based description of a selection list, read from and written to XML. It covers the
 * From, SubTyp, QdsName, Pairs and AddEmptyItem attributes plus the child Item elements. Parse
 * fills the fields and rebuilds the item list. Format writes one element, named after ListTyp,
 * under a parent node. Typ works out the kind of list from which of the name, the source and the
 * items are filled.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using RalreRix.QDesigner;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
	[TypeConverter(typeof(ObjectConverterItemList))]	
	public class ItemList : System.Windows.Forms.Control
	{		
		private string qdsName;
		private bool pairs = false;
		private string from;
		private string subtyp;
		private bool addEmptyItem = false;

		private CyveRio.DsgControls.DBListTyp typ;
		private ItemListListTyp listTyp;

		public ItemList()
		{	
		}

		public ItemList(XmlNode xn)
		{
			// This works because the items field initializer runs before the constructor body, so
			// Parse finds an existing list to clear.
			this.Parse(xn);					
		}


		[System.ComponentModel.Category("Quindos specific")]
		[System.ComponentModel.Description("QdsName")]
		[System.ComponentModel.Browsable(true)]					
		public string QdsName
		{
			get
			{
				return qdsName;
			}
			set
			{
				qdsName = value;
			}
		}
		public bool Pairs
		{
			get
			{
				return this.pairs;
			}
			set
			{
				this.pairs = value;
			}
		}
		public bool AddEmptyItem
		{
			get
			{
				return this.addEmptyItem;
			}
			set
			{
				this.addEmptyItem = value;
			}
		}
		public string From
		{
			get
			{
				return this.from;
			}
			set
			{
				this.from = value;
			}
		}

		public string SubTyp
		{
			get
			{
				return this.subtyp;
			}
			set
			{
				this.subtyp = value;
			}
		}

		public override string ToString()
		{
			// Returns QdsName, which stays null for lists that come from From or from local items.
			return this.QdsName;
		}
	

		public ArrayList Items 
		{
			get
			{	
				return this.items;
			}
			set
			{
				this.items = value;
			}
		}
	
		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}
		
		public ItemListListTyp ListTyp
		{
			get
			{
				return this.listTyp;
			}
			set
			{
				this.listTyp = value;
			}
		}

		public DBListTyp Typ
		{
			get
			{
				// The checks run in order of precedence: a QdsName gives GlobalList, otherwise any
				// items give LocalList, otherwise a From alone gives DBObjects, else None. For
				// example, From="T" with two items yields LocalList.
				DBListTyp t = DBListTyp.None;				
				
				if (this.from != null && this.from.Length > 0) t = DBListTyp.DBObjects ;
				if (this.QdsName != null && this.QdsName.Length > 0) t = DBListTyp.GlobalList;
				else if (this.Items.Count > 0) 
					t = DBListTyp.LocalList;
				return t;
			}
			set
			{
                this.typ = value;				
			}
		}
		public virtual void Parse(XmlNode xn) 
		{			
			// Only attributes present in the node overwrite fields; absent ones keep their earlier
			// values. Pairs and AddEmptyItem are read through GetBoolQ with false as its default
			// argument.
			if (xn.Attributes != null)
			{				
				
				XmlNode xnn = xn.Attributes.GetNamedItem("From");
				if (xnn != null) this.from = xnn.Value;

				xnn = xn.Attributes.GetNamedItem("SubTyp");
				if (xnn != null) this.subtyp = xnn.Value;

				xnn = xn.Attributes.GetNamedItem("QdsName");
				if (xnn != null) this.qdsName = xnn.Value;				

				xnn = xn.Attributes.GetNamedItem("Pairs");
				if (xnn != null) this.pairs = CyveRio.DsgControls.Util.GetBoolQ(xnn.Value,false);				

				xnn = xn.Attributes.GetNamedItem("AddEmptyItem");
				if (xnn != null) this.addEmptyItem = CyveRio.DsgControls.Util.GetBoolQ(xnn.Value,false);								
				
			}
			
			// Items are replaced, not merged: the list is cleared and then refilled with one
			// ItemListItem per child Item element, in document order.
			items.Clear();
			XmlNodeList xnl = xn.SelectNodes("Item");
			if (xnl.Count > 0)
			{
				ItemListItem li;				
				
				foreach (XmlNode xni in xnl)
				{					
					li = new ItemListItem(xni);
					items.Add(li);										
				}						
			}
		}

		public virtual void Format(XmlNode xn) 
		{
			// The element name is the ListTyp enum value's text, so ListTyp has to be set before
			// Format, or the default ListTyp value decides the name.
			XmlElement xel = xn.OwnerDocument.CreateElement(this.listTyp.ToString());
			xn.AppendChild(xel);						
					
			// The two flags are written only when true, and a fresh object starts with both false,
			// so leaving them out still reads back the same.
			if (this.pairs) xel.SetAttribute("Pairs",this.pairs.ToString());
			if (this.addEmptyItem) xel.SetAttribute("AddEmptyItem",this.addEmptyItem.ToString());			
			// QdsName is written only when longer than four characters: "ABCD" is dropped and
			// "ABCDE" is kept.
			if (this.qdsName != null && this.qdsName.Length > 4) xel.SetAttribute("QdsName",this.qdsName);

			if (this.from != null && this.from.Length >0) 
				xel.SetAttribute("From",this.from);								
			
			if (this.subtyp != null && this.subtyp.Length >0) 
				xel.SetAttribute("SubTyp",this.subtyp);								
			
			
			foreach(ItemListItem li in items)
			{				
				// Each item writes itself under the new element and is told whether the list holds
				// pairs.
				li.Format(xel,pairs);
			}						
		}

		#region private Members
		/// <summary>
		/// Created along with the object, so Parse, Count and Format have a list before any item is
		/// added.
		/// </summary>
		private ArrayList items = new ArrayList();

		#endregion
		
	}
}
