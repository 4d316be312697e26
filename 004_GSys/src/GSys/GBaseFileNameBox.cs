//////////////////////////////////////////////////////////////////////////////
using System;
using System.Text;
using System.Windows.Forms;

using CyveRio;
using GSys;

namespace GSys
{
//#####################################################################################################
	/// <summary>
	/// 	Base file name box. Here, we add a Xml properties management interface.
	/// </summary>
	public abstract partial class GBaseFileNameBox : DropTargetFileNameBox
	{
//
		private enum IdProp : int
		{
			/// <summary>
			/// These names become _Props.Props in value order. Unlike the combo box list, this one
			/// has PIdRootFolder and no wheel or cursor-key entries.
			/// </summary>
			PIdDropDownStyle=0, PIdAllowDrop, PIdMaxDropDownItems, PIdDropDownWidth, PIdRootFolder
		}
		private enum IdAttr : int
		{
			AIdExact=0
		}
		//
		static GXmlEnumProps _Props;
//--------------------------------------------------
		private static void InitStatic()
		{
			// Created once in the static constructor and shared by every instance.
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}
//--------------------------------------------------
		static GBaseFileNameBox()
		{
			InitStatic();
		}
//--------------------------------------------------
		public GBaseFileNameBox()
		{
		}
//--------------------------------------------------
//--------------------------------------------------
		public bool AddUniqueItem(string s, bool top)
		{
		// Case-sensitive, culture-aware linear search that ends at the first match; non-string
		// items compare as null. It returns true when s was already present, and then nothing is
		// inserted. Example: for list "x","y", adding "z" with top=true makes the list "z","x","y"
		// and returns false.
		bool found = false;
		int n = Items.Count;
			if (n > 0)
			{
			int i = 0;
				do
				{
			    string ss = Items[i] as string;
					found = (string.Compare(s, ss) == 0);
					++i;
				}
				while (!found && i < n);
			}
			if (!found)
			{
				if (top)
					AddItemAtTop(s);
				else
					AddItem(s);
			}
			return found;
		}
		//
		//------------------------------------
		public bool AddUniqueItem()
		{
			// Uses the current Text and inserts it at the top when it is new.
			return AddUniqueItem(Text, true);
		}
		//
		//------------------------------------
		public bool ApnUniqueItem(string s)
		{
			return AddUniqueItem(s, false);
		}
		//
		//------------------------------------
		public void AddItem(string s)
		{
			Items.Add(s);
		}
		//
		//------------------------------------
		public void AddItemAtTop(string s)
		{
			Items.Insert(0, s);
		}
		//
		//------------------------------------
		public void ClearItems()
		{
			Items.Clear();
		}
		//
		//------------------------------------
		public string GetSelString()
		{
		// With no selection, no string is returned.
		int idx = SelectedIndex;
			// SelectedIndex is -1 when nothing is selected, and then null comes back.
			if (idx < 0)
				return null;
		uint sel = (uint)idx;
			return GetStringAt((int)sel);
		}
		//
		//------------------------------------
		public string GetStringAt(int at)
		{
			// Items that are not strings give null.
			return Items[(int)at] as string;
		}
//
//--------------------------------------
	public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
	{
		// Same joining rule as the combo box: one item gives its string, and n items at indexes
		// 1..n give "(a, b, ...)". SetText here is SysFileNameBoxBase's, which moves the update
		// onto the control's thread.
		uint n = (uint)dds.ItemsToDrop;
		if (n > 0)
		{
			string sds = null;
			if (n == 1)
				sds = dds.FirstItemToDrop.ToString();
			else if (n > 1)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("(");
				// Each of items 1 to n-1 is followed by ", ", and index n is appended last before
				// the closing bracket.
				for (uint i = 1; i < n; ++i)
				{
					object o = dds[i];
					sb.Append(o.ToString());
					sb.Append(", ");
				}
				object o1 = dds[n];
				sb.Append(o1.ToString());
				sb.Append(")");
				sds = sb.ToString();
			}
			if (sds != null)
			{
				SetText(sds);
			}
            return true;
		}
        return false;
	}
//
//-----------------------------
		protected string CreateXmlItemListFromItems()
		{
		GXmlDocument xdoc;
		// With no items the result is null. Otherwise each entry becomes an Item element under one
		// ItemList marked Pairs="No".
		string xml = null;
		uint n = (uint)Items.Count;
			if (n > 0)
			{
                xdoc = new GXmlDocument();
                xdoc.InitRoot();
				GXmlElement xroot = xdoc.Root;
				GXmlElement ael = new GXmlElement(xdoc.Doc, "ItemList");
				ael.MakeSetAttrVal("Pairs", "No");
				for (uint i = 0; i < n; ++i)
				{
				string ss = Items[(int)i] as string;
					GXmlElement ea = new GXmlElement(xdoc.Doc, "Item");
					ea.MakeSetAttrVal("Value", ss);
					ael.AppendChild(ea);
				}
				xroot.AppendChild(ael);
                xml = xdoc.SaveToString(false, 16);
			}
			return xml;
		}
//--------------------------------------------------
//--------------------------------------------------
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: the shared control state is read.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    // All XML state goes through the shared GSysCtrl object; the box adds none of its own.
		    GSysCtrl.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
            GSysCtrl.StateToXmlDoc(inxml, fmt);
		}
//--------------------------------------------------
	}
//####################################################################################################
}
