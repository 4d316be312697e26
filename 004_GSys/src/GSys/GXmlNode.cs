/*
 * Wraps XML elements for list and tree views. The list item caches its view item and an image
 * index taken from the shared icon list. The list element returns the text of the first child
 * whose Dsc attribute matches a code. The tree node exposes children as nodes, appends formatted
 * child elements and attributes, and sorts by element name. Child and attribute positions are
 * 1-based.
 */
using System;
using System.Xml;

namespace GSys

{
		public abstract class GSysListViewDataItem : GSysLVDataItem
	{
		 protected GSysListViewItem  _ListViewItem;
		
		 protected int _ImgIndex;
		
		/// <summary>
		/// If reading the image index throws, instOk stays false and the finally block disposes the
		/// half-built item before the exception propagates.
		/// </summary>
		public GSysListViewDataItem(ISysLVDataTag tag):base(tag)
		{
			bool instOk = false;
			try
			{
				_ListViewItem = null;
				
				_ImgIndex = DataTag.GetImageIndex(Module1.GetIconList(),null);
				instOk = true;
			}
			finally
			{
				if(!instOk)
				{
					Dispose(true);
				}
			}
		}
		
		public GSysListViewDataItem()
		{
			bool instOk = false;
			try
			{
				_ListViewItem = null;
				_ImgIndex = DataTag.GetImageIndex(Module1.GetIconList(),null);
				instOk = true;
			}
			finally
			{
				if(!instOk)
				{
					Dispose(true);
				}
			}
		}
		
		public override GSysListViewItem  LVItem
		{
			get
			{
				return _ListViewItem;
			}
			set
			{
				_ListViewItem =value;
			}
		}
		
		/// <summary>
		/// True once a list-view item has been assigned through LVItem; assigning null makes it
		/// false again.
		/// </summary>
		public override bool LVItemOk
		{
			
			get
			{
				bool tV;
				
				tV =  (_ListViewItem != null);
				
				return tV;
			}
		}
		public override int ImageIndex
		{
			get
			{
				return _ImgIndex;
			}
		}
		
		 private void InitInst()
		{
			_ListViewItem = null;
			_ImgIndex =
			  DataTag.GetImageIndex(Module1.GetIconList(),null);
		}
	}
		
	
	public class GXmlLVItemElement : GSysListViewDataItem
	{

		public GXmlLVItemElement(GXmlElement xml):base(xml)
		{
			

		}

		public GXmlElement GXmlEle
		{
			get
			{
				return  DataTag  as GXmlElement;
			}
		}

		
		public  override string FormatToString()
		{
			return  " ";
			
		}
		
		public override string GetDscString(int dsc)
		{
			return GetFmtdDscString(dsc,null);
		}
		
		 public override string GetFmtdDscString(int dsc, NumberFormat fmt)
		{
			
			int iCh;
			
			GXmlElement  sxml = null, pxml = null;
			
			bool done;
			
			string  tS = null ;

			int n;
			
			n = (this.DataTag as GXmlElement).Childs;
			
			iCh=0;done=false;
			// Scans children from 1 up and stops at the first whose Dsc attribute converts to dsc;
			// non-element children give null and are passed over. Example: with dsc 2 matching the
			// third child, iCh runs 1, 2, 3 and that child's inner text is returned; with no match
			// the result is null.
			while (( iCh < n) && (!done))
			{
				
				iCh   =iCh + 1;
				pxml =NthGXmlEle((uint)iCh);
				
				if(pxml != null)
				{
					done = pxml.GetSAttr("Dsc").IntDsc() == dsc;
				}
				
			}

			if (done)
			{
				sxml = pxml;

				tS = sxml.XmlEle.InnerText;
			}
			
			return tS;
			
		}
		
		
		/// <summary>
		/// Positions are 1-based; a position past the child count, or a child that is not an
		/// element, gives null.
		/// </summary>
		public GXmlElement NthGXmlEle(uint n)
		{
			
			XmlElement nth;
			XmlElement rootxml = (this.DataTag as GXmlElement).XmlEle;
			GXmlElement tV = null;
			
			nth =null;
			
			if (n <= rootxml.ChildNodes.Count)
			{
				nth = rootxml.ChildNodes.Item((int)n - 1) as XmlElement;
			}
			
			if(nth != null)
			{
				tV = new GXmlElement(nth);
			}
			
			return tV;
			
		}
		
	}
	
	
	public class GXmlNodeElement : GSysTreeDataNode
	{
		public GXmlNodeElement(XmlElement xml):base(xml)
		{

		}
		
		/// <summary>
		/// The new element belongs to doc but stays unattached until a parent's AppendChild adds
		/// it; failure during creation disposes the node as in the list item.
		/// </summary>
		public GXmlNodeElement(XmlDocument doc, string name)
		{
			bool instOk = false;
			try
			{
				DataTag =  doc.CreateElement(name);
				instOk = true;
			}
			finally
			{
				if(!instOk)
				{
					Dispose(true);
				}
			}
			
		}
		
		public  XmlElement XmlEle 
		{
			get
			{
				return DataTag as XmlElement;
			}
		}
		
		public XmlNode Node
		{
			get
			{
				return DataTag as XmlElement;
			}
		}
		
		public GSysString Name
		{
			get
			{
				return new GSysString((DataTag as XmlElement).Name);
			}
		}
		
		public string InText
		{
			get
			{
				return (DataTag as XmlElement).InnerText  ;
			}
			set
			{
				(DataTag as XmlElement).InnerText = value;
			}
		}
		
		 public override string Text
		{
			get
			{
				
				return (DataTag as XmlElement).Name;
						
			}
			set
			{
				
			}
		}
		
		public override bool IsEndNode
		{
			get
			{
				
				return false;
			
			}
			
		}

		/// <summary>
		/// Builds a fresh wrapper on every call; returns null where the child at n is text or
		/// another non-element node.
		/// </summary>
		protected override ISysDataNode GetDataAtn(uint n)
		{
				
			GXmlNodeElement ret = null;
			
			XmlElement xe = this.NthXmlEle(n);
			
			if(xe != null)	
			{
				ret = new GXmlNodeElement(xe);
			}
			
			return ret;
			
		}
		
		/// <summary>
		/// Counts every child node, text and comments included, so some positions up to DataCount
		/// can yield null from GetDataAtn.
		/// </summary>
		public override uint DataCount
		{
			get
			{
				
				return
				  (uint)((DataTag as XmlElement).ChildNodes.Count);
			}
		}
		
		public override bool HasDataChildren
		{
			
			get
			{
				
				bool tV;
				
				tV    = (DataCount != 0);
				
				return tV;
				
			}
			
		}
				
		public XmlElement get_XmlEleAt(uint n)
		{
					
			return NthXmlEle(n);
					
		}
		
		/// <summary>
		/// IndexerName makes the indexer visible to other .NET languages under that name; n is a
		/// 1-based attribute position.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("XmlAttAt")]
		public XmlAttribute this[uint n]
		{
			get
			{
				return NthXmlAtt(n);
			}
		}
		
		public override bool ShowInTree
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Each overload creates an element named n in d, sets its inner text and appends it as the
		/// last child, so d must be the document that owns this element.
		/// </summary>
		public void AddChildITx(XmlDocument d,string n,GSysString s)
		{
			XmlElement c = d.CreateElement(n);
			
			c.InnerText = s.Value;
			
			(DataTag  as XmlElement).AppendChild(c);
			
		}
		
		public void AddChildITx(XmlDocument d,string n,double v)
		{

			
			GSysString s = new GSysString();
			
			XmlElement c;
			
			s.FormatAt(1u,v,0u,4u,true);
			
			c = d.CreateElement(n);
			
			c.InnerText = s.Value;
			
			(DataTag  as XmlElement).AppendChild(c);
			
		}
		
		/// <summary>
		/// Widens to double so floats share the double overload's formatting.
		/// </summary>
		public void AddChildITx(XmlDocument d,string n, float v)
		{
			
			AddChildITx(d,n,(double) v);
		}
		
		public void AddChildITx(XmlDocument d,string n,int v)
		{
			XmlElement c;
			
			GSysString s = new GSysString();
			
			s.FormatAt(1u,v,0u,false);
			
			c = d.CreateElement(n);
			
			c.InnerText = s.Value;
			
			(DataTag  as XmlElement).AppendChild(c);
			
		}
		
		
		/// <summary>
		/// XmlNode.AppendChild takes c's element out of any old parent first, and c must come from
		/// the same document as this element.
		/// </summary>
		public void AppendChild(GXmlNodeElement c)
		{
			
			XmlElement xc =  c.DataTag as XmlElement;
			
			(DataTag as XmlElement).AppendChild(xc);
			
		}
		
		
		/// <summary>
		/// Attributes.Append replaces an existing attribute of the same name, so repeated calls
		/// with one name keep only the last value.
		/// </summary>
		public void AddAttrib(XmlDocument d, string n, GSysString s)
		{
			
			XmlAttribute c;  c = d.CreateAttribute(n);
			
			c.Value = s.Value;
			
			(DataTag as XmlElement).Attributes.Append(c);
			
		}
		
		public void AddAttrib(XmlDocument d, string n, double v)
		{
			
			GSysString S = new GSysString();
			
			XmlAttribute c;
			
			S.FormatAt(1u,v,0u,4u,true);
			
			c = d.CreateAttribute(n);
			
			c.Value = S.Value;
			
			(DataTag as XmlElement).Attributes.Append(c);
			
		}
		
		public void AddAttrib(XmlDocument d, string n, uint v)
		{
			
			XmlAttribute c;
			
			GSysString S= new GSysString();
			
			S.FormatAt(1u,(int)v,0u,false);
			
			c = d.CreateAttribute(n);
			
			c.Value = S.Value;
			
			(DataTag as XmlElement).Attributes.Append(c);
			
		}
		
		public void AddAttrib(XmlDocument d, string n, int v)
		{
			
			
			XmlAttribute c;
			
			GSysString S= new GSysString();
			
			S.FormatAt(1u,v,0u,false);
			
			c = d.CreateAttribute(n);
			
			c.Value = S.Value;
			
			(DataTag as XmlElement).Attributes.Append(c);
			
			
		}
		
		
		public ISysDataNode GetChildAtn(uint n)
		{
			
			GXmlNodeElement ret  = null;
			
			XmlElement xe  ;
			
			
			xe = NthXmlEle(n);
			
			if(xe != null)
			{
				ret = new GXmlNodeElement(xe);
			}

			return ret;
			
		}

		
		/// <summary>
		/// Example: with children text "x" then &lt;b/&gt;, n=1 gives null, n=2 gives the b
		/// element, and n=3 gives null because 3 exceeds the count of 2.
		/// </summary>
		public XmlElement NthXmlEle(uint n)
		{
			
			XmlElement xv = DataTag as XmlElement;
			XmlElement nth;
			
			nth =null;
			
			if (n <= xv.ChildNodes.Count)
			{
				nth = xv.ChildNodes.Item((int)n - 1) as XmlElement;
				
			}
			
			return nth;
		}
		
		
		/// <summary>
		/// Uses the same 1-based rule as NthXmlEle, applied to the attribute collection; n above
		/// the count gives null.
		/// </summary>
		public XmlAttribute NthXmlAtt(uint n)
		{
			
			XmlElement xv  = DataTag as XmlElement;
			XmlAttribute nth;
			
			nth =null;
			
			if (n <= xv.Attributes.Count)
			{
				nth =
				  xv.Attributes.Item((int)n - 1) as XmlAttribute;
			
			}

			
			return nth;
			
		}
		
		
		/// <summary>
		/// n must lie between 1 and the attribute count, since a null attribute from NthXmlAtt
		/// leaves no Name to read.
		/// </summary>
		public GSysString  NthAttrName(int n)
		{
			GSysString tV;
			
			tV =   new GSysString(NthXmlAtt((uint)n).Name,true);
			
			return tV;
		}
		
		public GSysString  NthAttrValue(int n)
		{
			return new GSysString(NthXmlAtt((uint)n).Value,true);
		}
		
		public override bool CanBeDropped(IDragDropSource  dds,uint eff)
		{
			return false;
		}
		
		public override bool DropData(IDragDropSource  dds, uint eff)
		{			
			return false;
		}
		
		/// <summary>
		/// Only marks the node expanded; each child is wrapped when GetDataAtn is asked for it.
		/// </summary>
		public override void ExpandData()
		{
			DataExpanded = true;
		}
		
		public override void UpdateData()
		{
			
		}
		
		public override bool DeleteData()
		{
			
			
			return false;
		}

		public override void RmvDataAtn(uint n)
		{
			
		}
		
		/// <summary>
		/// Orders nodes by element name with the culture-aware String.Compare, so "item" sorts
		/// before "name"; obj must be a GXmlNodeElement for gxl.Text to be read.
		/// </summary>
		public override int  CompareTo(object obj)
		{
			GXmlNodeElement gxl = obj as GXmlNodeElement;
			
			int tV;  
			
			tV = String.Compare(Text,gxl.Text);
			
			return tV;
		}
	}
}
