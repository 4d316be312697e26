/*
 * Panel that draws its own tab strip and holds one child panel for each TabPage in TabPages.
 * Adding, removing or clearing pages in the collection fires events that add or remove the page as
 * a child control and keep SelectedTab on an existing page; only the selected page is visible. A
 * press on the strip does one of three things: it shows the context menu if PopupMenuDisplay does
 * not cancel it, it raises ClosePressed from the close box, or it selects a tab. Tab rectangles
 * are measured from the titles again on every paint and every hit test.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyveRio.MagicLibrary.Collections;
using CyveRio.MagicLibrary.Menus;

namespace CyveRio.MagicLibrary.Controls
{
	/// <summary>
	/// Tab control of the designer: a strip of page titles with a close button, over (PositionTop:
	/// under) the selected page. The pages are its own child controls. It takes drops.
	/// </summary>
	public class TabControl : Panel
	{
		/// <summary>
		/// Height of the strip in pixels; PageRect gives the pages the rest of the control's
		/// height.
		/// </summary>
		private const int StripHeight = 22;
		private TabPageCollection tabPages = new TabPageCollection();
		private TabPage selectedTab;
		private PopupMenu contextPopupMenu;
		/// <summary>
		/// False puts the strip at the bottom.
		/// </summary>
		private bool positionTop = false;
		private bool showClose = true;

		public event EventHandler ClosePressed;
		public event EventHandler PageGotFocus;
		public event CancelEventHandler PopupMenuDisplay;

		public TabControl()
		{
			AllowDrop = true;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			// These handlers make TabPages.Add, Remove and Clear add, remove and select the child
			// controls; adding to Controls directly does not go through them.
			tabPages.Inserted += new CollectionWithEvents.CollectionChange(this.PageInserted);
			tabPages.Removed += new CollectionWithEvents.CollectionChange(this.PageRemoved);
			tabPages.Clearing += new CollectionWithEvents.CollectionClear(this.PagesClearing);
		}

		public TabPageCollection TabPages
		{
			get { return tabPages; }
		}

		/// <summary>
		/// Setting a page shows it, hides the others and raises PageGotFocus.
		/// </summary>
		public TabPage SelectedTab
		{
			get { return selectedTab; }
			set
			{
				// A page that is not in TabPages is ignored and the selection stays as it was;
				// null is accepted and hides every page.
				if (value != null && !tabPages.Contains(value)) return;
				selectedTab = value;
				foreach (TabPage page in tabPages)
					page.Visible = (page == selectedTab);
				Invalidate();
				// Raised on every set to a page, even when that page was already selected.
				if (selectedTab != null && PageGotFocus != null)
					PageGotFocus(this, EventArgs.Empty);
			}
		}

		public PopupMenu ContextPopupMenu
		{
			get { return contextPopupMenu; }
			set { contextPopupMenu = value; }
		}

		public bool PositionTop
		{
			get { return positionTop; }
			set { positionTop = value; LayoutPages(); Invalidate(); }
		}

		public bool ShowClose
		{
			get { return showClose; }
			set { showClose = value; Invalidate(); }
		}

		/// <summary>
		/// These four are only stored; nothing in this class reads them.
		/// </summary>
		public bool ShowArrows { get; set; }
		public bool ShrinkPagesToFit { get; set; }
		public bool IDEPixelArea { get; set; }
		public bool IDEPixelBorder { get; set; }

		private Rectangle StripRect
		{
			// Example: with Height 200 the strip spans y 178 to 200 at the bottom, or y 0 to 22
			// when PositionTop is set.
			get { return positionTop ? new Rectangle(0, 0, Width, StripHeight) : new Rectangle(0, Height - StripHeight, Width, StripHeight); }
		}

		private Rectangle PageRect
		{
			// The height is clamped at 0, so a control shorter than the strip gives an empty page
			// area rather than a negative height.
			get { return positionTop ? new Rectangle(0, StripHeight, Width, Math.Max(Height - StripHeight, 0)) : new Rectangle(0, 0, Width, Math.Max(Height - StripHeight, 0)); }
		}

		private Rectangle CloseRect
		{
			// A 16x16 box placed 20 pixels in from the strip's right edge and 3 pixels below its
			// top.
			get { Rectangle s = StripRect; return new Rectangle(s.Right - 20, s.Top + 3, 16, 16); }
		}

		/// <summary>
		/// Tabs run left to right from x=2, each as wide as its title plus 12, with 2 pixels
		/// between them; an out-of-range index gives Rectangle.Empty. Example: titles 40 and 30
		/// pixels wide put tab 1 at x = 2 + 52 + 2 = 56, width 42.
		/// </summary>
		private Rectangle TabRect(int index)
		{
			Rectangle s = StripRect;
			int x = 2;
			for (int i = 0; i < tabPages.Count; i++)
			{
				// A null title is measured as empty, so its tab is still 12 pixels wide.
				int w = TextRenderer.MeasureText(tabPages[i].Title ?? "", Font).Width + 12;
				if (i == index) return new Rectangle(x, s.Top + 2, w, StripHeight - 4);
				x += w + 2;
			}
			return Rectangle.Empty;
		}

		private void PageInserted(int index, object value)
		{
			TabPage page = (TabPage)value;
			// A new page is sized to PageRect and hidden; if nothing is selected it becomes the
			// selection, and SelectedTab makes it visible.
			page.Bounds = PageRect;
			page.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			page.Visible = false;
			Controls.Add(page);
			if (selectedTab == null)
				SelectedTab = page;
			Invalidate();
		}

		/// <summary>
		/// Removing the selected page selects the one before it (or the first).
		/// </summary>
		private void PageRemoved(int index, object value)
		{
			TabPage page = (TabPage)value;
			Controls.Remove(page);
			if (page == selectedTab)
			{
				// The selection is cleared first, so the control is left with no selection when no
				// pages remain.
				selectedTab = null;
				// Example: removing the selected page at index 2 of 4 leaves 3 pages and selects
				// index 1. Removing index 0 gives -1, which is clamped so the new first page is
				// selected.
				if (tabPages.Count > 0)
					SelectedTab = tabPages[Math.Max(0, Math.Min(index - 1, tabPages.Count - 1))];
			}
			Invalidate();
		}

		private void PagesClearing()
		{
			// Takes every page the collection still lists out of Controls; PageGotFocus is not
			// raised.
			foreach (TabPage page in tabPages)
				Controls.Remove(page);
			selectedTab = null;
			Invalidate();
		}

		private void LayoutPages()
		{
			foreach (TabPage page in tabPages)
				page.Bounds = PageRect;
		}

		protected override void OnResize(EventArgs e)
		{
			// Bounds are set from PageRect on each resize, in addition to the pages' anchors.
			LayoutPages();
			base.OnResize(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Presses on the page area are ignored here.
			if (!StripRect.Contains(e.Location)) return;
			// A PopupMenuDisplay handler can set Cancel to stop the menu; otherwise the menu opens
			// at the click's screen position.
			if (e.Button == MouseButtons.Right)
			{
				CancelEventArgs ce = new CancelEventArgs();
				if (PopupMenuDisplay != null) PopupMenuDisplay(this, ce);
				if (!ce.Cancel && contextPopupMenu != null)
					contextPopupMenu.TrackPopup(PointToScreen(e.Location));
				return;
			}
			// The close box is tested before the tabs, so it takes the press where a long row of
			// tabs runs under it.
			if (showClose && CloseRect.Contains(e.Location))
			{
				if (ClosePressed != null) ClosePressed(this, EventArgs.Empty);
				return;
			}
			for (int i = 0; i < tabPages.Count; i++)
			{
				if (TabRect(i).Contains(e.Location))
				{
					SelectedTab = tabPages[i];
					return;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Paint order: the strip background, then each tab (the selected one in the window
			// colour), then the close cross drawn between the box's corners inset by 4 pixels.
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle s = StripRect;
			using (Brush strip = new SolidBrush(SystemColors.ControlDark))
				g.FillRectangle(strip, s);
			for (int i = 0; i < tabPages.Count; i++)
			{
				Rectangle r = TabRect(i);
				bool sel = tabPages[i] == selectedTab;
				g.FillRectangle(sel ? SystemBrushes.Window : SystemBrushes.Control, r);
				g.DrawRectangle(SystemPens.ControlDarkDark, r);
				TextRenderer.DrawText(g, tabPages[i].Title ?? "", Font, r, SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
			if (showClose)
			{
				Rectangle c = CloseRect;
				g.DrawLine(SystemPens.ControlText, c.Left + 4, c.Top + 4, c.Right - 4, c.Bottom - 4);
				g.DrawLine(SystemPens.ControlText, c.Left + 4, c.Bottom - 4, c.Right - 4, c.Top + 4);
			}
		}
	}
}
