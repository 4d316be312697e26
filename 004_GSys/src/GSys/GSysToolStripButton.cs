/*
 * Tool strip button backed by a GSysToolStripMenuItem: its design name, enabled state and click
 * are forwarded to that item. Its image is looked up by index in the parent GSysToolStrip's image
 * list. When state is read from XML, the tooltip defaults to the item's action name. Img and Style
 * attributes and Text and ToolTipText children are then applied, with a fallback image lookup by
 * action name. The menu item and the GSysToolStrip parent must be set before XML is read.
 */
#pragma warning disable 28, 612

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public class GSysToolStripButton : ToolStripButton, IXmlFormatted
	{
		private static GXmlEnumProps _Props;
		private GSysToolStripMenuItem _ToolStripMenuItem;

		static GSysToolStripButton()
		{
			InitStatic();
		}
		
		public GSysToolStripButton() : base()
		{
		}
		
		public GSysToolStripButton(GSysToolStripMenuItem mi)
		{
			InitInst(mi);
		}
		
		public virtual GSysString DsgName
		{
			get
			{
				return(ToolStripMenuItem.DsgName);
			}
		}
		
		public virtual String DsgNameS
		{
			get
			{
				return(ToolStripMenuItem.DsgNameS);
			}
		}
		
		/// <summary>
		/// Null when the parent is not a GSysToolStrip or the index is outside its image list.
		/// </summary>
		public override Image Image
		{
			get
			{
				Image im = null;
				GSysToolStrip tls = Parent as GSysToolStrip;
				if(tls != null && ImageIndex >= 0 && ImageIndex < tls.ImgList.List.Images.Count) {
					im = tls.ImgList.List.Images[ImageIndex];
				}
				return(im);
			}
		}
		
		public GSysToolStripMenuItem ToolStripMenuItem
		{
			get
			{
				return(_ToolStripMenuItem);
			}
			set
			{
				_ToolStripMenuItem = value;
			}
		}

		public void UpdateState()
		{
			// Copies the menu item's enabled state; call it after that state changes.
			Enabled = ToolStripMenuItem.Enabled;
		}
		
		public bool XOnClicked()
		{
			return(ToolStripMenuItem.XOnClicked());
		}

		public virtual void StateFromXmlDoc(GXmlElement inxml)
		{
			ExecStateFromXmlDoc(inxml);
		}
		
		public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			ExecStateToXmlDoc(inxml, fmt);
		}

		protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			GXmlElement x;
			uint i;
			int res;
			GSysString z;
			// Needs the parent GSysToolStrip and the menu item; neither is checked for null.
			GImageList il = (Parent as GSysToolStrip).ImgList;
			z = _ToolStripMenuItem.ActionName;
			// The action name is only a default; a ToolTipText child overrides it later.
			ToolTipText = _ToolStripMenuItem.ActionName.Value;
			int i_m = (inxml == null) ? 0 : inxml.Attrs;
			for(i = 1U; i <= (uint)i_m; i++) {
				// Attributes are visited by position from 1 and mapped to IdAttr values.
				switch(_Props.GetXmlAttr(i, inxml)) {
				case (int)IdAttr.AIdImg: {
					ImageIndex = inxml.GetImageIndex(il, z);
					break; } // Img
				case (int)IdAttr.AIdStyle: {
					inxml.GetSAttr("Style");
					break; } // Style
				}
			}
			int i_m0 = (inxml == null) ? 0 : inxml.Childs;
			for(i = 1U; i <= (uint)i_m0; i++) {
				XmlElement xe = inxml.NthXmlEle(i);
				x = null; if(xe != null) { x = new GXmlElement(xe); }
				res = _Props.GetXmlProp(x);
				switch(res) {
				case (int)IdProp.PIdText: {
					GSysString s1 = new GLanString(x);
					Text = s1.Value;
					break; } // Text
				case (int)IdProp.PIdToolTipText: {
					GSysString s2 = new GLanString(x);
					ToolTipText = s2.Value;
					break; } // Tooltip
				}
			}
			// ImageIndex is -1 by default for a ToolStripItem, so this runs when no Img attribute
			// produced an index.
			if(ImageIndex < 0) {
				ImageIndex = il.GetImageIdx(z);
			}
		}
		
		protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			uint i;
			int i_m = (inxml == null) ? 0 : inxml.Attrs;
			for(i = 1U; i <= (uint)i_m; i++) {
				switch(_Props.GetXmlAttr(i, inxml)) {
				// DsgName is written only if the element already has that attribute, and it takes
				// the menu item's design name.
				case (int)IdAttr.AIdDsgName: {
					GSysString n1 = DsgName;
					inxml.MakeSetAttrVal("DsgName", n1.Value);
					break; } // DsgName
				}
			}
		}
		
		private void InitInst(GSysToolStripMenuItem mi)
		{
			_ToolStripMenuItem = mi;
		}
		
		private static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			// Name order matches enum order, so each index equals its IdAttr or IdProp value.
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}
		
		private enum IdAttr
		{
			AIdDsgName = 0,
			AIdImg,
			AIdStyle
		}

		private enum IdProp
		{
			PIdText = 0,
			PIdToolTipText
		}
	}
}
