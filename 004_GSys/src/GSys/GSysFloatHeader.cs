/*
 * Builds the header strip of a floating panel container: three text labels on the left and seven
 * image buttons on the right. The buttons' visibility, enabled state and icons are refreshed from
 * an IFloatHeaderClient. UpdateHeader moves the call to the UI thread and runs ExecUpdateHeader.
 * ExecUpdateHeader walks a fixed panel list and takes each status from the client, or from default
 * states when the client is null. Clicks on the buttons and on the bar itself are passed to the
 * parent GSysFloatContainer and its selected GSysTabPage. Focus changes switch between a regular
 * and a bold font, and between two background gradients chosen by ForeColor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GSys
{
	public class GSysFloatHeader : ToolStrip
	{
		private static StringFormat _SF;
		/// <summary>
		/// Icons shared by every header, loaded once by the static constructor from the
		/// application's icon list.
		/// </summary>
		private static Bitmap _DIRTY;
		private static Bitmap _CLEAN;
		private static Bitmap _READWRITE;
		private static Bitmap _READONLY;
		private static Bitmap _PLUS;
		private static Bitmap _MINUS;
		private static Bitmap _REMOVE;
		private static Bitmap _HPIN;
		private static Bitmap _VPIN;
		private static Bitmap _DOCKED;
		private static Bitmap _UNDOCKED;
		/// <summary>
		/// Panels that ExecUpdateHeader refreshes, in this order; the EOL entry ends the walk and
		/// is never processed itself.
		/// </summary>
		private static PanelName[] _PanelNames = new PanelName[]
		{
			PanelName.Dirty,
			PanelName.ReadWrite,
			PanelName.Docked,
			PanelName.Collapse,
			PanelName.Expand,
			PanelName.AutoHide,
			PanelName.ClosePanel,
			PanelName.EOL
		};

		/// <summary>
		/// Default status for each entry of _PanelNames at the same index, used when no client is
		/// given. Dirty, ReadWrite and Docked start hidden, while Collapse, Expand, AutoHide and
		/// ClosePanel start visible and enabled. The last entry pairs with EOL and is never read.
		/// </summary>
		private static ActionCode[] _PanelState = new ActionCode[]
		{
			ActionCode.AcCodeUnknown,
			ActionCode.AcCodeUnknown,
			ActionCode.AcCodeUnknown,
			ActionCode.AcCodeEnb,
			ActionCode.AcCodeEnb,
			ActionCode.AcCodeEnb,
			ActionCode.AcCodeEnb,
			ActionCode.AcCodeDsb
		};
		/// <summary>
		/// Holds the items by PanelName at slot (int)name - 1; InitInst fills 21 null slots so the
		/// indexer can assign by position.
		/// </summary>
		private ArrayList _Panels;
		/// <summary>
		/// True while SetFocus swaps the font, so the UpdateFont call from OnFontChanged does not
		/// rebuild _normFont and _boldFont from the font being applied.
		/// </summary>
		private bool _setFont;
		private Font _normFont;
		private Font _boldFont;
		private ToolStripLabel _p1;
		private ToolStripLabel _p10;
		private ToolStripLabel _p11;
		private ToolStripButton dirtyButton;
		private ToolStripButton readOnlyButton;
		private ToolStripButton dockedButton;
		private ToolStripButton expandButton;
		private ToolStripButton collapseButton;
		private ToolStripButton AutoHideButton;
		private ToolStripButton CloseButton;
		/// <summary>
		/// The modifier properties read Control.ModifierKeys at call time, so they reflect the keys
		/// held during the click being handled.
		/// </summary>
		public static bool AltDown
        {
			get
			{
				return (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
			}
        }

		public static bool CtrlDown
		{
			get
			{
				return (Control.ModifierKeys & Keys.Control) == Keys.Control;
			}
		}

		public static bool ShiftDown
		{
			get
			{
				return (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
			}
		}

		/// <summary>
		/// True only when no modifier key of any kind is held.
		/// </summary>
		public static bool NoModifiers
		{
			get
			{
				return Control.ModifierKeys == Keys.None;
			}
		}

		public GSysFloatHeader()
		{
			this.InitInst();
		}

		/// <summary>
		/// Called from Dispose(true). Items are cleared first so the buttons are off the strip
		/// before they are disposed, and each Click handler is removed before disposal. The whole
		/// button block is guarded by dirtyButton alone, so a second call skips it; the labels and
		/// the panel list are null-checked one by one.
		/// </summary>
		private void ReleaseResources()
		{
			if (this.dirtyButton != null)
			{
				this.Items.Clear();
				this.dirtyButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton = this.dirtyButton;
				if (toolStripButton != null)
				{
					toolStripButton.Dispose();
				}

				this.dirtyButton = null;
				this.readOnlyButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton2 = this.readOnlyButton;
				if (toolStripButton2 != null)
				{
					toolStripButton2.Dispose();
				}

				this.readOnlyButton = null;
				this.dockedButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton3 = this.dockedButton;
				if (toolStripButton3 != null)
				{
					toolStripButton3.Dispose();
				}

				this.dockedButton = null;
				this.expandButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton4 = this.expandButton;
				if (toolStripButton4 != null)
				{
					toolStripButton4.Dispose();
				}

				this.expandButton = null;
				this.collapseButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton5 = this.collapseButton;
				if (toolStripButton5 != null)
				{
					toolStripButton5.Dispose();
				}

				this.collapseButton = null;
				this.CloseButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton6 = this.CloseButton;
				if (toolStripButton6 != null)
				{
					toolStripButton6.Dispose();
				}

				this.CloseButton = null;
				this.AutoHideButton.Click -= this.WhenButtonClick;
				ToolStripButton toolStripButton7 = this.AutoHideButton;
				if (toolStripButton7 != null)
				{
					toolStripButton7.Dispose();
				}

				this.AutoHideButton = null;
			}

			ArrayList panels = this._Panels;
			if (panels != null)
			{
				panels.Clear();
				this._Panels = null;
			}

			this._normFont = null;
			this._boldFont = null;
			ToolStripLabel p = this._p1;
			if (p != null)
			{
				p.Dispose();
			}

			this._p1 = null;
			ToolStripLabel p2 = this._p10;
			if (p2 != null)
			{
				p2.Dispose();
			}

			this._p10 = null;
			ToolStripLabel p3 = this._p11;
			if (p3 != null)
			{
				p3.Dispose();
			}

			this._p11 = null;
		}

		/// <summary>
		/// Can be called from a worker thread: Invoke runs ExecUpdateHeader on the control's UI
		/// thread and blocks until it finishes. A null client shows the default _PanelState and
		/// empty labels.
		/// </summary>
		public void UpdateHeader(IFloatHeaderClient client)
		{
			if (base.InvokeRequired)
			{
				base.Invoke(new GSysFloatHeader.UpdateHeaderDlg(this.ExecUpdateHeader), new object[]
				{
					client
				});
				return;
			}

			this.ExecUpdateHeader(client);
		}

		public void HandleFocusIn()
		{
			this.SetFocus(true);
		}

		public void HandleFocusOut()
		{
			this.SetFocus(false);
		}

		/// <summary>
		/// Clicking the bar makes the selected page the focus page; with Ctrl held it also turns
		/// the container's AutoHide off.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			GSysFloatContainer gSysFloatContainer = this.GetContainer();
			if (gSysFloatContainer != null)
			{
				GSysTabPage gSysTabPage = gSysFloatContainer.SelectedPage();
				if (gSysTabPage != null)
				{
					if (gSysTabPage.IsNotTheFocusPage)
					{
						gSysTabPage.MakeFocusPage();
					}

					if (GSysFloatHeader.CtrlDown)
					{
						gSysFloatContainer.AutoHide = false;
					}
				}
			}

			base.OnClick(e);
		}

		/// <summary>
		/// Colors depend on ForeColor, which SetFocus sets. White (focused) paints MidnightBlue to
		/// LightSteelBlue from left to right; any other color paints WhiteSmoke to LightGray from
		/// top to bottom.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Color color = (base.ForeColor != Color.White) ? Color.LightGray : Color.LightSteelBlue;
			Color foreColor = base.ForeColor;
			Color color2 = (foreColor != Color.White) ? Color.WhiteSmoke : Color.MidnightBlue;
			LinearGradientMode mode = (foreColor != Color.White) ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
			using (LinearGradientBrush brush = new LinearGradientBrush(base.Bounds, color2, color, mode))
			{
				e.Graphics.FillRectangle(brush, base.Bounds);
			}
		}

		/// <summary>
		/// UpdateFont runs before the base handler raises FontChanged, so the cached fonts are
		/// current before subscribers see the change.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			this.UpdateFont();
			base.OnFontChanged(e);
		}

		/// <summary>
		/// Increase here and Decrease in OnMouseLeave are called as a pair on the parent container,
		/// once per enter and leave.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			GSysFloatContainer gSysFloatContainer = this.GetContainer();
			if (gSysFloatContainer != null)
			{
				gSysFloatContainer.Increase();
			}

			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			GSysFloatContainer gSysFloatContainer = this.GetContainer();
			if (gSysFloatContainer != null)
			{
				gSysFloatContainer.Decrease();
			}

			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Null when the strip is not hosted directly in a GSysFloatContainer; every caller checks
		/// for this.
		/// </summary>
		protected GSysFloatContainer GetContainer()
		{
			return this.Parent as GSysFloatContainer;
		}

		/// <summary>
		/// Maps a PanelName to slot (int)n - 1, so a name must convert to 1 through 21, or
		/// ArrayList throws. Items are read with as, so an empty slot returns null.
		/// </summary>
		[IndexerName("Panel")]
		private ToolStripItem this[PanelName n]
		{
			get
			{
				return this._Panels[(int)n - 1] as ToolStripItem;
			}
			set
			{
				this._Panels[(int)n - 1] = value;
			}
		}

		/// <summary>
		/// The 21 null slots must exist before the indexer assigns them. The button icons come from
		/// the static fields that the static constructor has already loaded.
		/// </summary>
		private void InitInst()
		{
			this._Panels = new ArrayList(21);
			uint remaining = 21u;
			do
			{
				this._Panels.Add(null);
				remaining -= 1u;
			}
			while (remaining > 0u);
			this._p1 = this.CreateLabel("p1");
			this._p10 = this.CreateLabel("p10");
			this._p11 = this.CreateLabel("p11");
			ToolStripSeparator item = this.CreateSeparator();
			ToolStripSeparator item2 = this.CreateSeparator();
			ToolStripSeparator item3 = this.CreateSeparator();
			this.dirtyButton = this.CreateButton("dirtyButton", GSysFloatHeader._DIRTY);
			this.readOnlyButton = this.CreateButton("readOnlyButton", GSysFloatHeader._READWRITE);
			this.dockedButton = this.CreateButton("dockedButton", GSysFloatHeader._VPIN);
			this.expandButton = this.CreateButton("expandButton", GSysFloatHeader._PLUS);
			this.collapseButton = this.CreateButton("collapseButton", GSysFloatHeader._MINUS);
			this.AutoHideButton = this.CreateButton("AutoHideButton", GSysFloatHeader._VPIN);
			this.CloseButton = this.CreateButton("CloseButton", GSysFloatHeader._REMOVE);
			base.SuspendLayout();
			base.Items.Add(this._p1);
			base.Items.Add(item);
			base.Items.Add(this._p10);
			base.Items.Add(item2);
			base.Items.Add(this._p11);
			base.Items.Add(item3);
			// Buttons are right-aligned, so they are laid out from the right edge in this order:
			// CloseButton outermost, dirtyButton nearest the labels.
			base.Items.Add(this.CloseButton);
			base.Items.Add(this.AutoHideButton);
			base.Items.Add(this.expandButton);
			base.Items.Add(this.collapseButton);
			base.Items.Add(this.dockedButton);
			base.Items.Add(this.readOnlyButton);
			base.Items.Add(this.dirtyButton);
			this[PanelName.P1Text] = this._p1;
			this[PanelName.P10Text] = this._p10;
			this[PanelName.P11Text] = this._p11;
			this[PanelName.Dirty] = this.dirtyButton;
			this[PanelName.ReadWrite] = this.readOnlyButton;
			this[PanelName.Docked] = this.dockedButton;
			this[PanelName.Expand] = this.expandButton;
			this[PanelName.Collapse] = this.collapseButton;
			this[PanelName.AutoHide] = this.AutoHideButton;
			this[PanelName.ClosePanel] = this.CloseButton;
			base.GripStyle = ToolStripGripStyle.Hidden;
			base.Name = "FloatHeader";
			// UpdateFont fills _normFont and _boldFont so SetFocus has fonts to switch between;
			// UpdateHeader(null) then applies the default panel states.
			this.UpdateFont();
			this.UpdateHeader(null);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private ToolStripLabel CreateLabel(string name)
        {
			ToolStripLabel toolStripLabel = new ToolStripLabel();
			toolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
			toolStripLabel.Name = name;
			toolStripLabel.Text = string.Empty;
			toolStripLabel.AutoSize = true;
			return toolStripLabel;
        }

		/// <summary>
		/// Buttons start disabled with their initial icon, and ExecUpdateHeader later decides which
		/// are enabled and visible. ImageScaling None keeps each icon at its own size inside the
		/// fixed 23x22 button.
		/// </summary>
		private ToolStripButton CreateButton(string name, Bitmap icon)
		{
			ToolStripButton toolStripButton = new ToolStripButton();
			toolStripButton.Alignment = ToolStripItemAlignment.Right;
			toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton.Enabled = false;
			toolStripButton.Image = icon;
			toolStripButton.ImageScaling = ToolStripItemImageScaling.None;
			toolStripButton.Name = name;
			toolStripButton.Enabled = false;
			toolStripButton.Visible = true;
			toolStripButton.Size = new Size(23, 22);
			toolStripButton.Click += this.WhenButtonClick;
			return toolStripButton;
		}

		/// <summary>
		/// AutoSize is off so the fixed 12x25 size is kept.
		/// </summary>
		private ToolStripSeparator CreateSeparator()
		{
			ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
			toolStripSeparator.AutoSize = false;
			toolStripSeparator.Size = new Size(12, 25);
			return toolStripSeparator;
		}

		/// <summary>
		/// Walks _PanelNames until EOL; index i pairs with _PanelState[i] for the defaults.
		/// AcCodeEnb or AcCodeEnbCheck enables an item, and any status but AcCodeUnknown shows it.
		/// </summary>
		private void ExecUpdateHeader(IFloatHeaderClient client)
		{
			if (GSysFloatHeader._PanelNames[0] != PanelName.EOL)
			{
				int panelIndex = 0;
				do
				{
					PanelName pan = GSysFloatHeader._PanelNames[panelIndex];
					Image image;
					ActionCode acCd;
					if (client != null)
					{
						acCd = client.GetPanelStatus(pan);
					}
					else
					{
						acCd = GSysFloatHeader._PanelState[panelIndex];
					}

					image = null;
					switch (pan)
					{
						// For Dirty, the checked status picks the dirty icon and anything else the
						// clean one; for Docked, the checked status shows the undocked icon.
						case PanelName.Dirty:
							{
								image = ((acCd == ActionCode.AcCodeEnbCheck) ? GSysFloatHeader._DIRTY : GSysFloatHeader._CLEAN);
								break;
							}

						case PanelName.Docked:
							{
								image = ((acCd == ActionCode.AcCodeEnbCheck) ? GSysFloatHeader._UNDOCKED : GSysFloatHeader._DOCKED);
								break;
							}

						default:
							{
								// AutoHide ignores the client status and is always enabled and
								// visible. Its icon is HPin while the container has AutoHide on,
								// and VPin otherwise, including when there is no container.
								if (pan == PanelName.AutoHide)
								{
									acCd = ActionCode.AcCodeEnb;
									GSysFloatContainer gSysFloatContainer = this.GetContainer();
									image = ((gSysFloatContainer == null || !gSysFloatContainer.AutoHide) ? GSysFloatHeader._VPIN : GSysFloatHeader._HPIN);
								}

								break;
							}
					}

					// Panels with no icon chosen here, such as ReadWrite, Collapse, Expand and
					// ClosePanel, keep the icon set in InitInst.
					if (image != null)
					{
						this[pan].Image = image;
					}

					// For example, with a null client Docked gets AcCodeUnknown, so it is disabled
					// and hidden, while Expand gets AcCodeEnb, so it is enabled and visible.
					this[pan].Enabled = (acCd == ActionCode.AcCodeEnb || acCd == ActionCode.AcCodeEnbCheck);
					this[pan].Visible = (acCd != ActionCode.AcCodeUnknown);
					panelIndex++;
				}
				while (GSysFloatHeader._PanelNames[panelIndex] != PanelName.EOL);
			}

			// With no client the labels get empty text, so a reset header shows no stale text.
			string p1Text = string.Empty;
			string p10Text = string.Empty;
			string p11Text = string.Empty;
			if (client != null)
			{
				p1Text = client.GetPanelText(PanelName.P1Text);
				p10Text = client.GetPanelText(PanelName.P10Text);
				p11Text = client.GetPanelText(PanelName.P11Text);
			}

			this[PanelName.P1Text].Text = p1Text;
			this[PanelName.P10Text].Text = p10Text;
			this[PanelName.P11Text].Text = p11Text;
		}

		/// <summary>
		/// GetContainer can return null when the header is not in a GSysFloatContainer; this
		/// handler then does nothing.
		/// </summary>
		private void WhenButtonClick(object s, EventArgs ea)
		{
			GSysFloatContainer gSysFloatContainer = this.GetContainer();
			if (gSysFloatContainer == null)
			{
				return;
			}

			GSysTabPage gSysTabPage = gSysFloatContainer.SelectedPage();
			if (gSysTabPage == null)
			{
				return;
			}

			// If ClosePage reports true the page is gone and nothing more happens; otherwise
			// control falls through to focus the page again.
			if (s == this.CloseButton)
			{
				if (gSysTabPage.ClosePage())
				{
					return;
				}
			}
			else if (s == this.collapseButton)
			{
				// Ctrl collapses every panel through the main window. Without Ctrl the container
				// collapses itself, unless it is the main-window container.
				if (GSysFloatHeader.CtrlDown)
				{
					Module1.GetMainWindow().CollapseAllPanels();
				}
				else if (gSysFloatContainer.CntnrIndex != ContainerIndex.MainWIdx)
				{
					gSysFloatContainer.CollapseExpandPanel(PanelName.Collapse);
				}
			}
			else if (s == this.expandButton)
			{
				// Expand follows the same Ctrl rule, but has no main-window exception.
				if (GSysFloatHeader.CtrlDown)
				{
					Module1.GetMainWindow().ExpandAllPanels();
				}
				else
				{
					gSysFloatContainer.CollapseExpandPanel(PanelName.Expand);
				}
			}
			else if (s == this.dockedButton)
			{
				// Toggling the dock state returns without focusing the page again.
				gSysTabPage.ToggleDockState();
				return;
			}
			else if (s == this.AutoHideButton)
			{
				// The page is passed as the header client, so the pin icon is redrawn at once for
				// the new AutoHide state.
				gSysFloatContainer.ToggleAutoHide();
				this.ExecUpdateHeader(gSysTabPage);
				return;
			}

			// Reached after collapse, after expand, or after a close that returned false.
			if (gSysTabPage.IsNotTheFocusPage)
			{
				gSysTabPage.MakeFocusPage();
			}
		}

		/// <summary>
		/// Skipped while SetFocus applies a font; otherwise the bold font would become the new
		/// regular base. When base.Font is null it falls back to an 8-point generic sans-serif
		/// font.
		/// </summary>
		private void UpdateFont()
		{
			if (!this._setFont)
			{
				Font font = (base.Font == null) ? new Font(FontFamily.GenericSansSerif, 8f) : new Font(base.Font, FontStyle.Regular);
				this._normFont = font;
				this._boldFont = new Font(font, FontStyle.Bold);
			}
		}

		/// <summary>
		/// A focused header gets the bold font and white text, and the white text also switches the
		/// gradient in OnPaintBackground. The flag surrounds the Font assignment because that
		/// assignment runs OnFontChanged.
		/// </summary>
		private void SetFocus(bool focus)
		{
			this.SuspendLayout();
			this._setFont = true;
			base.Font = ((!focus) ? this._normFont : this._boldFont);
			this.ForeColor = ((!focus) ? Color.Black : Color.White);
			this._setFont = false;
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Loads the shared icons before any instance constructor uses them in CreateButton.
		/// </summary>
		static GSysFloatHeader()
		{
			GSysFloatHeader.InitStatic();
		}

		private static void InitStatic()
		{
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			GSysFloatHeader._SF = stringFormat;
			GSysFloatHeader._DIRTY = GSysFloatHeader.LoadIconA("IsDirty");
			GSysFloatHeader._CLEAN = GSysFloatHeader.LoadIconA("IsClean");
			GSysFloatHeader._READWRITE = GSysFloatHeader.LoadIconA("IsReadWrite");
			GSysFloatHeader._PLUS = GSysFloatHeader.LoadIconA("Plus");
			GSysFloatHeader._MINUS = GSysFloatHeader.LoadIconA("Minus");
			GSysFloatHeader._REMOVE = GSysFloatHeader.LoadIconA("Remove");
			GSysFloatHeader._HPIN = GSysFloatHeader.LoadIconA("HPin");
			GSysFloatHeader._VPIN = GSysFloatHeader.LoadIconA("VPin");
			GSysFloatHeader._DOCKED = GSysFloatHeader.LoadIconA("Docked");
			GSysFloatHeader._UNDOCKED = GSysFloatHeader.LoadIconA("Undocked");
		}

		/// <summary>
		/// Looks up a named icon in the application's icon list and converts it to a bitmap.
		/// </summary>
		private static Bitmap LoadIconA(string name)
		{
			return Module1.GetIconsList().GetIcon(new GSysString(name)).ToBitmap();
		}

		/// <summary>
		/// ReleaseResources runs only on explicit disposal. base.Dispose(true) sits in finally, so
		/// the strip is disposed even if releasing an item throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Matches the signature of ExecUpdateHeader so that UpdateHeader can pass it to
		/// Control.Invoke.
		/// </summary>
		private delegate void UpdateHeaderDlg(IFloatHeaderClient client);
	}
}
