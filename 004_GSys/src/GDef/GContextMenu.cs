/*
 * Builds a context menu from XML. Each child element mapped to a menu item either creates a new
 * GMenuItem or updates the existing item that FindChildIdx locates. A GToolBar is created with the
 * menu at construction and disposed together with it.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

namespace GDef
{
	public class GContextMenu : GSys.GSysContextMenu
	{
		private enum IdProp {
			PIdMenuItem
		}
		static private GSys.GXmlEnumProps _Props;

		static GContextMenu() {
			InitStatic();
		}
		public GContextMenu(GSys.GXmlElement xml) {
			bool bInz=false;
			try {
				// If InitInst or the XML read throws, the finally block disposes the base before
				// the exception propagates.
				InitInst();
				if (xml!=null) ExecStateFromXmlDoc(xml);
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		public GContextMenu() {
			bool bInz=false;
			try {
				InitInst();
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		
		/// <summary>
		/// Clearing _ToolBar after disposing it makes a second call do nothing.
		/// </summary>
		private void	DisposeToolBar() {
			GSys.GSysToolBar tb=		_ToolBar;
			if (tb!=null)				( tb as IDisposable).Dispose();
			_ToolBar=					null;
		}
		/// <summary>
		/// Returns null when the toolbar is not a GToolBar.
		/// </summary>
		public GDef.GToolBar	ToolBar { get { return _ToolBar as GToolBar;}}
		
		public override void	StateFromXmlDoc(GSys.GXmlElement inxml) { ExecStateFromXmlDoc(inxml);}
		public override void	StateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt) { ExecStateToXmlDoc(inxml, fmt);}

		protected override void	ExecStateFromXmlDoc(GSys.GXmlElement inxml)
		{
			uint uuIdx;
			int iChilds=inxml!=null ? inxml.Childs : 0;
			// Child elements are counted from 1. Only children that GetXmlProp maps to PIdMenuItem
			// are handled; the rest are skipped.
			for (uuIdx=1; uuIdx<=(uint)iChilds; uuIdx++) {
				XmlElement		xe=						inxml.NthXmlEle(uuIdx);
				GSys.GXmlElement xml=			xe!=null ? new GSys.GXmlElement(xe) : null;
				int	iPId=		_Props.GetXmlProp(xml);
				switch (iPId) {
				case (int)IdProp.PIdMenuItem:		ProcessMenuItem(xml);				break;
				}
			}
		}
		protected override void	ExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
		{
		}

		private void	InitInst() { _ToolBar=	new GToolBar(this);}
		private GMenuItem	ProcessMenuItem(GSys.GXmlElement xml) {
			// A result of 0 means no existing item matches, so a new one is built with this menu
			// passed in. Otherwise the existing item reloads from the XML and no duplicate is
			// made.
			uint uuFCIdx=				FindChildIdx(xml);
			
			if (uuFCIdx==0)				new GMenuItem(xml, this);
			else {
				GMenuItem	chld=		MenuItemAtn(uuFCIdx);
				// MenuItemAtn gives null for an item that is not a GMenuItem, and that item is
				// left unchanged.
				if (chld!=null)			chld.StateFromXmlDoc(xml);
			}
			
			return null;
		}
		private GMenuItem	MenuItemAtn(uint n) { return SysMenuItemAtn(n) as GMenuItem;}
		private GMenuItem	FindMenuItem(GSys.GSysString dn) { return FindSysMenuItem(dn) as GMenuItem;}
		
		private static void InitStatic() {
			_Props=		new GSys.GXmlEnumProps();
			_Props.Props=	Enum.GetNames(typeof(IdProp));
		}
		
		/// <summary>
		/// With disposing true the toolbar is disposed first, and the finally block still disposes
		/// the base if that throws. Finalizer calls skip the toolbar.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				try {
					DisposeToolBar();
				} finally {
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}
	}
}
