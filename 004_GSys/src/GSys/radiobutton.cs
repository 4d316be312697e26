/*
 * Defines two radio button layers. GSysSimpleRB draws flat and carries an ActionId. It reports
 * state changes to a parent that implements IClickable, and reports clicks to the button container
 * found from its parent. GSysRadioButton adds XML design support: reading applies the design data,
 * image attributes, and style and alignment child elements to the control; writing stores the
 * design data while its loops only look up each id. Its design data starts null until a subclass
 * assigns it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysSimpleRB : RadioButton, IActionId
	{
		private ActionId	_ActionId;

		public GSysSimpleRB()
		{
			bool bInz=false;
			try {
				InitInst();
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public virtual GSys.ActionId	ActionId {
			get { return _ActionId;}
			set {_ActionId=value;}
		}

		/// <summary>
		/// The parent is told after the base raises CheckedChanged. This happens on every change of
		/// Checked, unchecking included.
		/// </summary>
		protected override void OnCheckedChanged(EventArgs ea)
		{
			base.OnCheckedChanged(ea);

			IClickable gsp=				Parent as IClickable;
			if (gsp!=null)				gsp.ChildClicked(this, 0);
		}
		protected override void OnClick(EventArgs ea)
		{
			base.OnClick(ea);
			
			// Uses GSysSimpleButton's container lookup on the parent; nothing happens when no
			// container is found.
			IButtonContainer	container=	GSysSimpleButton.LookupButtonContainer(Parent);
			if (container!=null)			container.ChildButtonClicked(this);
		}
		
		private void InitInst()
		{
			// Flat by default; a FlatStyle child element read later by GSysRadioButton replaces
			// it.
			FlatStyle=		FlatStyle.Flat;
		}
	}
	public class GSysRadioButton : GSysSimpleRB, IXmlFormatted
	{
		private enum IdProp {
			PIdFlatStyle,PIdImageAlign,PIdTextAlign, PIdCheckAlign
		}
		private enum IdAttr {
			AIdImageList,AIdImage
		}
		static private GXmlEnumProps _Props;
		protected GXmlDsgData _DsgData;

		static GSysRadioButton()
		{
			InitStatic();
		}
		public GSysRadioButton()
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
			// Attributes are counted from 1. A null element gives 0 attributes and 0 children, so
			// both loops are skipped.
			for (uuIdx=1; uuIdx<=(uint)iAttrs; uuIdx++) {
				int iAId=_Props.GetXmlAttr(uuIdx, inxml);
				switch (iAId) {
				case (int)IdAttr.AIdImageList: {
					GSysString			son=			inxml.GetSAttr("ImageList");
					GImageList			imgl =			Module1.GetImageLists().GetImageList(son);
					this.ImageList=						imgl.List;
					// The list is set before the index so that ImageIndex picks from this list.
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
				case (int)IdProp.PIdCheckAlign:		CheckAlign=			xml.GetContentAln(CheckAlign);	break;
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
			// Runs after GSysSimpleRB's constructor. GRadioButton then creates the design data,
			// which the XML reader uses first.
			_DsgData=		null;
			Text=			"RadioButton";
		}
		private static void InitStatic() {
			_Props=			new GXmlEnumProps();
			// Built from the enum names once per type and shared by all instances.
			_Props.Props=	Enum.GetNames(typeof(IdProp));
			_Props.Attrs=	Enum.GetNames(typeof(IdAttr));
		}
	}
}
