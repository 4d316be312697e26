/*
 * Adds XML design support to a simple button. A per-instance GXmlDsgData holds the design names.
 * ExecStateFromXmlDoc loads that data first, then applies image attributes and the layout child
 * elements to the control. Attribute and child ids are looked up in a name table built once from
 * the private enums. The constructor leaves the design data null, so a subclass must assign
 * _DsgData before any XML call or name property is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace GSys
{
	public class GSysButton : GSysSimpleButton, IXmlFormatted
	{
		private enum IdProp {
			PIdFlatStyle,PIdImageAlign,PIdTextAlign
		}
		private enum IdAttr {
			AIdImageList,AIdImage
		}
		static private GXmlEnumProps _Props;
		protected GXmlDsgData _DsgData;

		static GSysButton()
		{
			InitStatic();
		}
		public GSysButton()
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

		protected virtual void	ExecStateFromXmlDoc(GXmlElement inxml)
		{
			_DsgData.StateFromXmlDoc(inxml);
			
			uint uuIdx;
			int iAttrs=inxml!=null ? inxml.Attrs : 0;
			// Attributes are visited by index starting at 1. A null element counts as having no
			// attributes or children, so both loops are skipped.
			for (uuIdx=1; uuIdx<=(uint)iAttrs; uuIdx++) {
				int iAId=_Props.GetXmlAttr(uuIdx, inxml);
				switch (iAId) {
				case (int)IdAttr.AIdImageList: {
					GSysString			son=			inxml.GetSAttr("ImageList");
					GImageList			imgl =			Module1.GetImageLists().GetImageList(son);
					// The list is assigned before ImageIndex so that the index refers to this
					// list.
					this.ImageList=						imgl.List;
					this.ImageIndex=					inxml.GetImageIndex(imgl, null);
					break;
				}
				case (int)IdAttr.AIdImage: {
					GSysString	pn=						inxml.GetSAttr("Picture");
					this.Image=							Module1.GetPictureList().GetPicture(pn);
					break;
				}
				}
			}

			int iChilds=inxml!=null ? inxml.Childs : 0;
			for (uuIdx=1; uuIdx<=(uint)iChilds; uuIdx++) {
				XmlElement		xe=					inxml.NthXmlEle(uuIdx);
				GXmlElement		xml;
				xml=xe!=null ?	new GXmlElement(xe) : null;
				int	iPId=		_Props.GetXmlProp(xml);
				switch (iPId) {
				case (int)IdProp.PIdFlatStyle:		this.FlatStyle=		xml.GetFlatStyle();				break;
				case (int)IdProp.PIdImageAlign:		ImageAlign=			xml.GetContentAln(ImageAlign);	break;
				case (int)IdProp.PIdTextAlign:		TextAlign=			xml.GetContentAln(TextAlign);	break;
				}
			}
		}
		protected virtual void	ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			// The design data is written first. After that, only existing child elements that map
			// to PIdFlatStyle are updated with the current FlatStyle; no new elements are added.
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
				int	iPId=		_Props.GetXmlProp(xml);
				switch (iPId) {
				case (int)IdProp.PIdFlatStyle:	GFlatStyle.FmtStyle(FlatStyle, xml.XmlEle);		break;
				}
			}
		}

		private void InitInst()
		{
			// Subclasses such as GButton replace this null with real design data after this
			// constructor returns.
			_DsgData=		null;
			Text=			"Button";
		}
		private static void InitStatic() {
			_Props=			new GXmlEnumProps();
			// Both tables come from Enum.GetNames, so adding an enum member also adds its name to
			// the lookup.
			_Props.Props=	Enum.GetNames(typeof(IdProp));
			_Props.Attrs=	Enum.GetNames(typeof(IdAttr));
		}

	}
}
