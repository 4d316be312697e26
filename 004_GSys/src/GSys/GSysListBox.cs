/*
 * Adds XML design support to a list box. Unlike the button and check-box bases, it creates its own
 * GXmlDsgData at construction, so the data exists before any XML call. StateFromXmlDoc and
 * StateToXmlDoc forward to the protected workers. Writing stores the design data, then looks up
 * each attribute and child id.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public partial class GSysListBox : ListBox, IXmlFormatted
	{
		private enum IdProp {
			PIdColumnWidth,PIdHorizontalScrollbar
		}
		private enum IdAttr {
			AIdNoOp
		}
		static private GXmlEnumProps _Props;
		protected GXmlDsgData _DsgData;

		static GSysListBox()
		{
			InitStatic();
		}
		public GSysListBox()
		{
			bool bInz=false;
			try {
				InitInst();
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GSysControl	GSysCtrl { get{ return _DsgData.GSysCtrl;}}
		public virtual GXmlDsgData	DsgData { get { return _DsgData;}}
		public virtual GSysString	XpoName { get { return DsgData._XpoName;}}
		public virtual string		XpoNameS { get { return XpoName.Value;}}
		public virtual GSysString	DsgName {
			get { return DsgData.DsgName; }
			set { DsgData.DsgName=value; }
		}
		public virtual string		DsgNameS {
			get { return DsgName.Value; }
			set { DsgData.DsgNameS=value; }
		}

		public virtual void	StateFromXmlDoc(GXmlElement inxml) { ExecStateFromXmlDoc(inxml);}
		public virtual void	StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { ExecStateToXmlDoc(inxml, fmt);}

		protected virtual void	ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			// A null element still reaches _DsgData.StateToXmlDoc; only the loops treat it as
			// empty.
			_DsgData.StateToXmlDoc(inxml, fmt);
			
			uint uuIdx;
			int iAttrs=inxml!=null ? inxml.Attrs : 0;
			for (uuIdx=1; uuIdx<=(uint)iAttrs; uuIdx++) {
				_Props.GetXmlAttr(uuIdx, inxml);
			}
			
			int iChilds=inxml!=null ? inxml.Childs : 0;
			for (uuIdx=1; uuIdx<=(uint)iChilds; uuIdx++) {
				XmlElement		xe=					inxml.NthXmlEle(uuIdx);
				GXmlElement		xml;
				xml=xe!=null ?	new GXmlElement(xe) : null;
				_Props.GetXmlProp(xml);
			}
		}

		private void InitInst()
		{
			_DsgData=		new GXmlDsgData(this);
			Text=			"ListBox";
		}
		/// <summary>
		/// Built once per type, so every list box shares this name table.
		/// </summary>
		private static void InitStatic() {
			_Props=			new GXmlEnumProps();
			_Props.Props=	Enum.GetNames(typeof(IdProp));
			_Props.Attrs=	Enum.GetNames(typeof(IdAttr));
		}
	}
}
