/*
 * Gives a check box XML design support. Reading applies the design data, then the image
 * attributes, then the child elements for style, alignment and the check options, in that order.
 * Writing stores the design data; its loops then only look up each attribute and child. Lookups
 * use one static name table per type, built from the private enums. The design data starts null
 * until a subclass sets it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysCheckBox : CheckBox, IXmlFormatted
	{
		private enum IdProp {
			PIdFlatStyle,PIdImageAlign,PIdTextAlign,PIdAppearance,PIdAutoCheck,PIdCheckAlign,PIdThreeState
		}
		private enum IdAttr {
			AIdImageList,AIdImage
		}
		static private GXmlEnumProps _Props;
		protected GXmlDsgData _DsgData;

		static GSysCheckBox()
		{
			InitStatic();
		}
		/// <summary>
		/// If InitInst throws, the base is disposed in the finally block and the exception still
		/// propagates.
		/// </summary>
		public GSysCheckBox()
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
		/// <summary>
		/// The getter reads through DsgName, while the setter goes through DsgData.DsgNameS.
		/// </summary>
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
			// Attribute indices start at 1. A null element gives a count of 0, so neither loop
			// runs.
			for (uuIdx=1; uuIdx<=(uint)iAttrs; uuIdx++) {
				int iAId=_Props.GetXmlAttr(uuIdx, inxml);
				switch (iAId) {
				case (int)IdAttr.AIdImageList: {
					GSysString			son=			inxml.GetSAttr("ImageList");
					GImageList			imgl =			Module1.GetImageLists().GetImageList(son);
					this.ImageList=						imgl.List;
					// ImageList is set before ImageIndex so that the index applies within the
					// chosen list.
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
				case (int)IdProp.PIdAppearance:		Appearance=			xml.GetAppearance();			break;
				// AutoCheck and ThreeState each take the result of ParseInTxtTrue on their own
				// child element.
				case (int)IdProp.PIdAutoCheck:		AutoCheck=			xml.ParseInTxtTrue();			break;
				case (int)IdProp.PIdCheckAlign:		CheckAlign=			xml.GetContentAln(CheckAlign);	break;
				case (int)IdProp.PIdThreeState:		ThreeState=			xml.ParseInTxtTrue();			break;
				}
			}
		}
		protected virtual void	ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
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
			_DsgData=		null;
			// _DsgData stays null until a subclass such as GCheckBox assigns it after this
			// constructor finishes.
			Text=			"CheckBox";
		}
		private static void InitStatic() {
			_Props=			new GXmlEnumProps();
			_Props.Props=	Enum.GetNames(typeof(IdProp));
			_Props.Attrs=	Enum.GetNames(typeof(IdAttr));
		}
	}
}
