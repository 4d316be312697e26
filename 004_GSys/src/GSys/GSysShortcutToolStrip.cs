/*
 * A floating tool strip that is attached to a tab page on demand and detaches itself, emptying its
 * items, as soon as the mouse leaves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GSys
{
	public class GSysShortcutToolStrip : ToolStrip
	{
		public GSysShortcutToolStrip()
		{
			// If InitInst throws, the finally block disposes the half-built control before the
			// exception propagates.
			bool constructed = false;
			try
			{
				InitInst();
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					Dispose(true);
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Show(GSysTabPage tp)
		{
			tp.Controls.Add(this);
			// Brought to the front so it draws over the tab page's other controls.
			this.BringToFront();
			return true;
		}

		public void UpdateButtons(GSysToolStrip tlb)
		{
			Items.Clear();
			int count = tlb.Items.Count;
		}

		protected override void OnMouseLeave(EventArgs ea)
		{
			RemoveShortcut();
			base.OnMouseLeave(ea);
		}

		protected void RemoveShortcut()
		{
			Items.Clear();
			if (Parent != null)
			{
				Parent.Controls.Remove(this);
			}
		}

		private void InitInst()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			Color controlText = SystemColors.ControlText;
			base.ForeColor = controlText;
			Dock = DockStyle.None;
			AutoSize = true;
			ImageList = Module1.GetImageLists().List16.List;
		}
	}
}
