/*
 * Hosts a single control that fills a tool-window popup: a caller's control, a reused
 * GSysTextListBox or a reused GSysImageListBox. Callers choose the content with ShowBoxAt or the
 * Recycle methods. They may switch to drop-down mode with SetForDropDown and finish with
 * EndDialog. On each activation the requested size is clamped and the location shifted so the
 * popup stays on screen, then both are applied to DesktopBounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysPopupForm : Form
	{
		public GSysPopupForm(IWin32Window parent)
		{
			this._Parent = parent;
			this.InitInst();
		}

		/// <summary>
		/// The size is only stored here; OnActivated clamps and applies it.
		/// </summary>
		public DialogResult ShowBoxAt(Size sz, Point p)
		{
			this._Size = sz;
			return this.ShowBoxAt(p);
		}

		public DialogResult ShowBoxAt(Control box, Point p)
		{
			this.UseControl(box);

			return this.ShowBoxAt(p);
		}

		/// <summary>
		/// Drop-down mode makes the form borderless, gives the list a thin border, and sizes the
		/// height from the list rows instead of the minimum and maximum checks. The current size is
		/// saved for RestoreFromDropDown.
		/// </summary>
		public void SetForDropDown(int maxdd)
		{
			this._maxdropdown = maxdd;

			if (this.Controls.Count > 0)
			{
				GSysTextListBox gSysTextListBox = this.Controls[0] as GSysTextListBox;
				if (gSysTextListBox != null)
				{
					gSysTextListBox.BorderStyle = BorderStyle.FixedSingle;
				}
			}

			this.FormBorderStyle = FormBorderStyle.None;
			this._DisableSizeCheck = true;

			this._BckSize = this.Size;
		}

		/// <summary>
		/// Undoes SetForDropDown; the saved size takes effect at the next activation.
		/// </summary>
		public void RestoreFromDropDown()
		{
			if (this.Controls.Count > 0)
			{
				GSysTextListBox gSysTextListBox = this.Controls[0] as GSysTextListBox;
				if (gSysTextListBox != null)
				{
					gSysTextListBox.BorderStyle = BorderStyle.Fixed3D;
				}
			}

			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this._DisableSizeCheck = false;
			this._Size = this._BckSize;
		}

		/// <summary>
		/// Stores the current size so the next showing reuses a size the user dragged; setting
		/// DialogResult closes a modal form.
		/// </summary>
		public void EndDialog(DialogResult drs)
		{
			Size size = base.DesktopBounds.Size;
			this._Size = size;
			base.DialogResult = drs;
		}

		/// <summary>
		/// Reuses the control in slot 0 if it is a GSysTextListBox; otherwise the stored text list
		/// box is installed in its place.
		/// </summary>
		public GSysTextListBox RecycleTextListBox()
		{
			GSysTextListBox gSysTextListBox;
			if (this.Controls.Count > 0 && this.Controls[0] is GSysTextListBox)
			{
				gSysTextListBox = (this.Controls[0] as GSysTextListBox);
				// DataSource is cleared first because a bound list box does not allow its Items to
				// be changed.
				gSysTextListBox.DataSource = null;
				gSysTextListBox.Items.Clear();
			}
			else
			{
				gSysTextListBox = this._TextListBox;
				this.UseControl(gSysTextListBox);
			}

			gSysTextListBox.NoTermChar();
			gSysTextListBox.UsePairs = true;
			return gSysTextListBox;
		}

		public GSysImageListBox RecycleImageListBox()
		{
			GSysImageListBox gSysImageListBox;
			if (this.Controls.Count > 0 && this.Controls[0] is GSysImageListBox)
			{
				gSysImageListBox = (this.Controls[0] as GSysImageListBox);
				gSysImageListBox.DataSource = null;
				gSysImageListBox.Items.Clear();
			}
			else
			{
				gSysImageListBox = this._ImageListBox;
				this.UseControl(gSysImageListBox);
			}

			gSysImageListBox.NoTermChar();
			return gSysImageListBox;
		}

		/// <summary>
		/// Removes whatever control was there, so slot 0 always holds the single content control
		/// that the Recycle methods check.
		/// </summary>
		protected void UseControl(Control ctr)
		{
			this.Controls.Clear();
			ctr.Dock = DockStyle.Fill;
			this.Controls.Add(ctr);
		}

		protected override void OnActivated(EventArgs ea)
		{
			base.OnActivated(ea);
			int screenWidth = Module1.GetScreenWidthWithMargin();
			// Width is at least 180, then at most half the screen width, so on narrow screens the
			// half-screen limit wins. For example, 120 on a 1600-wide screen becomes 180, and 1000
			// becomes 800.
			if (!this._DisableSizeCheck)
			{
				Size size = this._Size;
				int width;
				if (size.Width > 180)
				{
					width = this._Size.Width;
				}
				else
				{
					width = 180;
				}
				size.Width = width;
				this._Size = size;
				int maxWidth = screenWidth / 2;
				size = this._Size;
				int width2;
				if (size.Width < maxWidth)
				{
					width2 = this._Size.Width;
				}
				else
				{
					width2 = maxWidth;
				}
				size.Width = width2;
				this._Size = size;
			}

			// Moves the popup left so its right edge ends before 40 pixels short of the screen
			// width.
			int rightLimit = screenWidth - 40;
			if (this._Loc.X + this._Size.Width >= rightLimit)
			{
				this._Loc.X = rightLimit - this._Size.Width;
			}

			int screenHeight = Module1.GetScreenHeightWithMargin();
			int bottomLimit = screenHeight - 40;
			// Height is at least 200 and at most the screen height.
			if (!this._DisableSizeCheck)
			{
				Size size = this._Size;
				int height;
				if (size.Height > 200)
				{
					height = this._Size.Height;
				}
				else
				{
					height = 200;
				}
				size.Height = height;
				this._Size = size;
				size = this._Size;
				int height2;
				if (size.Height < screenHeight)
				{
					height2 = this._Size.Height;
				}
				else
				{
					height2 = screenHeight;
				}

				size.Height = height2;
				this._Size = size;
			}
			else
			{
				// In drop-down mode the height fits the stored text list's rows, up to
				// _maxdropdown, plus 2 pixels. For example, 20 items of height 13 with a limit of
				// 8 give 13*8+2 = 106.
				int maxdropdown = this._maxdropdown;
				int rows;
				if (this._TextListBox.Items.Count < maxdropdown)
				{
					rows = this._TextListBox.Items.Count;
				}
				else
				{
					rows = maxdropdown;
				}

				this._Size.Height = this._TextListBox.ItemHeight * rows + 2;
			}

			// Moves the popup up in the same way, against the screen height minus 40.
			if (this._Loc.Y + this._Size.Height >= bottomLimit)
			{
				this._Loc.Y = bottomLimit - this._Size.Height;
			}

			base.DesktopBounds = new Rectangle(this._Loc, this._Size);
		}

		private void InitInst()
		{
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this._TextListBox = new GSysTextListBox();
			this._ImageListBox = new GSysImageListBox();
			this._DisableSizeCheck = false;
			this._maxdropdown = 8;
		}

		private IWin32Window _Parent;

		private Point _Loc;

		private Size _Size;

		private GSysTextListBox _TextListBox;

		private GSysImageListBox _ImageListBox;

		private Size _BckSize;

		private bool _DisableSizeCheck;

		private int _maxdropdown;
	}
}
