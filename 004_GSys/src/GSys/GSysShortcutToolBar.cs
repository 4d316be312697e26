/*
 * Temporary flat toolbar that copies the non-separator buttons of a GSysToolBar, sharing their
 * menu items and image indexes. It uses the shared 16-pixel image list. After a button click, or
 * when the mouse leaves, it clears its buttons and removes itself from its parent.
 */
#pragma warning disable 28, 67, 169

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace GSys
{
	public class GSysShortcutToolBar : ToolBar
	{
		public GSysShortcutToolBar()
		{
			InitInst();
		}
		
		private void Terminate()
		{
			ImageList = null;
		}

		public void UpdateButtons(GSysToolBar tlb)
		{
			// Clearing first keeps repeated calls from piling up buttons.
			Buttons.Clear();
			GSysToolBarButton b;
			GSysToolBarButton kb;
			ToolBarButton xb;
			uint k;
			uint k_m = (uint)tlb.Buttons.Count;
			for(k = 1U; k <= k_m; k++) {
				xb = tlb.Buttons[(int)(k - 1U)];
				// Separators are dropped. Example: buttons A, separator, B become two buttons.
				if(xb.Style == ToolBarButtonStyle.Separator) {
				} else {
					// Every non-separator button of tlb must be a GSysToolBarButton, since kb is
					// used without a check.
					kb = xb as GSysToolBarButton;
					b = new GSysToolBarButton();
					b.MenuItem    = kb.MenuItem;
					b.ImageIndex  = kb.ImageIndex;
					b.ToolTipText = kb.ToolTipText;
					Buttons.Add(b);
				}
			}
		}

		protected override void OnButtonClick(ToolBarButtonClickEventArgs ea)
		{
			(ea.Button as GSysToolBarButton).XOnClicked();
			// base.OnButtonClick is not called, so ButtonClick handlers do not run.
			RemoveShortcut();
		}
		
		protected override void OnMouseLeave(EventArgs ea)
		{
			RemoveShortcut();
			base.OnMouseLeave(ea);
		}
		
		protected void RemoveShortcut()
		{
			Buttons.Clear();
			if(Parent != null) {
				// Detached from its parent without being disposed here.
				Parent.Controls.Remove(this);
			}
		}
		
		private void InitInst()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			Color c = SystemColors.Control;
			ForeColor = c;
			BorderStyle = BorderStyle.FixedSingle;
			Appearance = ToolBarAppearance.Flat;
			Dock = DockStyle.None;
			DropDownArrows = false;
			Divider = false;
			Wrappable = true;
			AutoSize = true;
			// Terminate detaches this shared list before the base disposal.
			ImageList = Module1.GetImageLists().List16.List;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				try {
					Terminate();
				} finally {
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}
	}
}
