using System;
using System.Drawing;
using System.Windows.Forms;
using CyveRio.Common;

namespace CyveRio.MagicLibrary.Menus
{
	/// <summary>
	/// Context menu built from MenuCommands each time it is shown; hidden commands are left out and
	/// a click runs the command's Click.
	/// </summary>
	public class PopupMenu
	{
		private MenuCommandCollection menuCommands = new MenuCommandCollection();
		private VisualStyle style = VisualStyle.IDE;
		private Color highlightColor = SystemColors.Highlight;

		public VisualStyle Style
		{
			get { return style; }
			set { style = value; }
		}

		public Color HighlightColor
		{
			get { return highlightColor; }
			set { highlightColor = value; }
		}

		public MenuCommandCollection MenuCommands
		{
			get { return menuCommands; }
		}

		/// <summary>
		/// Shows the menu at a screen position.
		/// </summary>
		public void TrackPopup(Point screenPos)
		{
			ContextMenuStrip strip = new ContextMenuStrip();
			foreach (MenuCommand mc in menuCommands)
			{
				if (!mc.Visible) continue;
				if (mc.Text == "-")
				{
					strip.Items.Add(new ToolStripSeparator());
					continue;
				}
				ToolStripMenuItem item = new ToolStripMenuItem(mc.Text);
				item.Enabled = mc.Enabled;
				item.Checked = mc.Checked;
				if (mc.Shortcut != Shortcut.None)
					item.ShortcutKeys = (Keys)mc.Shortcut;
				MenuCommand command = mc;
				item.Click += delegate { command.PerformClick(); };
				strip.Items.Add(item);
			}
			strip.Show(screenPos);
		}
	}
}
