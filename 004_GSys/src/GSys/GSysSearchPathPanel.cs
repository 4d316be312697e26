/*
 * Builds a collapsible editor for a GDefaultFiles search path. The left side holds a gray header
 * label, an extension text box and an ordered folder list, and the right side holds up and down
 * buttons. Assigning Path copies its extensions, lookup folders and final lookup folder into the
 * child controls. Whenever either child raises Changed, OnChanged writes all three values back
 * into the same GDefaultFiles object and then raises Apply. Clicking the header toggles between an
 * 8-pixel collapsed height and the remembered height, and mouse-downs on most parts raise
 * ReceivedFocus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
	public class GSysSearchPathPanel : GSysPanel
	{
		private GDefaultFiles _path;
		private Label _label;
		private Button _upButton;
		private Button _downButton;
		private Panel _leftPanel;
		private Panel _rightPanel;
		private SppListBox _listBox;
		private SppTextBox _extBox;
		private ToolTip _tooltip;
		/// <summary>
		/// Height to restore when the header is clicked while the panel is collapsed.
		/// </summary>
		private int _height;

		public GSysSearchPathPanel() : base() 
		{
			// If any construction step throws, the partly built control is disposed before the
			// exception is rethrown.
			try
			{
				_tooltip = new ToolTip();
				_label = new Label();
				_leftPanel = new Panel();
				_rightPanel = new Panel();
				_listBox = new SppListBox(_tooltip);
				_extBox = new SppTextBox(_tooltip);
				_upButton = new GStdButton();
				_downButton = new GStdButton();
				Panel greyBar = new Panel();

				// Layout stays suspended on both sub-panels and on the panel itself while the
				// children are configured, and all three resume together at the end.
				_leftPanel.SuspendLayout();
				_rightPanel.SuspendLayout();

				this.SuspendLayout();

				greyBar.Location = new Point(0, 8);
				greyBar.Size = new Size(0, 4);
				greyBar.Dock = DockStyle.Top;

				_label.Text = "Searchpath:";
				_label.Name = "label";
				_label.Location = new Point(0, 4);
				_label.Size = new Size(76, 16);
				_label.Dock = DockStyle.Top;
				_label.TextAlign = ContentAlignment.MiddleCenter;
				_label.ForeColor = Color.White;
				_label.BackColor = Color.Gray;
				_label.BorderStyle = BorderStyle.FixedSingle;
				// events
				_label.Click += new EventHandler(OnHide);
				_label.MouseEnter += new EventHandler(OnTopMouseEnter);
				_label.MouseLeave += new EventHandler(OnTopMouseLeave);

				// Docking runs from the last-added control backwards, so the label ends up
				// topmost, followed by the grey bar and then the extension box, and the list box
				// fills the rest.
				_leftPanel.Controls.Add(_listBox);
				_leftPanel.Controls.Add(_extBox);
				_leftPanel.Controls.Add(greyBar);
				_leftPanel.Controls.Add(_label);
				_leftPanel.Dock = DockStyle.Fill;
				_leftPanel.DockPadding.Top = 4;
				_leftPanel.Location = new Point(0, 0);
				_leftPanel.Size = new Size(348, 96);
				_leftPanel.TabIndex = 1;
				_leftPanel.Name = "leftPanel";

				_extBox.Location = new Point(0, 4);
				_extBox.Size = new Size(76, 18);
				_extBox.Dock = DockStyle.Top;
				_extBox.Text = string.Empty;
				_extBox.TabIndex = 2;
				// events
				_extBox.MouseDown += new MouseEventHandler(OnReceivedFocus);
				_extBox.Changed += new EventHandler(OnChanged);

				_listBox.Dock = DockStyle.Fill;
				_listBox.Location = new Point(0, 4);
				_listBox.Size = new Size(348, 82);
				_listBox.TabIndex = 3;
				// events
				_listBox.SelectedIndexChanged += new EventHandler(OnListBoxSelect);
				_listBox.MouseDown += new MouseEventHandler(OnReceivedFocus);
				_listBox.Changed += new EventHandler(OnChanged);

				_rightPanel.Controls.Add(_upButton);
				_rightPanel.Controls.Add(_downButton);
				_rightPanel.Dock = DockStyle.Right;
				_rightPanel.DockPadding.All = 4;
				_rightPanel.Location = new Point(348, 0);
				_rightPanel.Size = new Size(28, 96);
				_rightPanel.TabIndex = 4;
				// events
				_rightPanel.MouseDown += new MouseEventHandler(OnReceivedFocus);
				
				_upButton.Location = new Point(4, 20);
				_upButton.Size = new Size(24, 24);
				_upButton.BackColor = Color.Gainsboro;
				_upButton.TabIndex = 5;
				_upButton.Text = "";
				_upButton.Image = Module1.GetIconLoader().LoadBitmapFromResource(
					"ArrowUp.ico", 16, 16);
				_upButton.Anchor = AnchorStyles.None;
				// events
				_upButton.Click += new EventHandler(OnButtonUp);
				_upButton.MouseDown += new MouseEventHandler(OnReceivedFocus);

				_downButton.Location = new Point(4, 52);
				_downButton.Size = new Size(24, 24);
				_downButton.BackColor = Color.Gainsboro;
				_downButton.TabIndex = 6;
				_downButton.Text = "";
				_downButton.Image = Module1.GetIconLoader().LoadBitmapFromResource(
					"ArrowDown.ico", 16, 16);
				_downButton.Anchor = AnchorStyles.None;
				// events
				_downButton.Click += new EventHandler(OnButtonDown);
				_downButton.MouseDown += new MouseEventHandler(OnReceivedFocus);

				this.Controls.Add(_leftPanel);
				this.Controls.Add(_rightPanel);
				this.Location = new Point(0, 307);
				this.Size = new Size(384, 64);
				this.TabIndex = 0;

				// events
				this.MouseDown += new MouseEventHandler(OnReceivedFocus);

				
				this.Name = "SearchPathPanel";
				_leftPanel.ResumeLayout(false);
				_rightPanel.ResumeLayout(false);
				this.ResumeLayout(false);
				// Seeds the remembered height; OnHide overwrites it each time it collapses the
				// panel.
				_height = Height;
			}
			catch
			{
				( this as IDisposable ).Dispose();
				throw;
			}
		}

		public event EventHandler	ReceivedFocus;
		public event EventHandler	Apply;

		public string LabelText
		{
			set
			{
				_label.Text = value;
			}
			get
			{
				return _label.Text;
			}
		}

		/// <summary>
		/// Setting the path rebuilds both child controls from it; the getter returns the same
		/// object that OnChanged later writes edits into.
		/// </summary>
		public GDefaultFiles Path
		{
			set
			{
				_path = value;
				UpdateView();
			}
			get
			{
				return _path;
			}
		}

		public virtual int MinHeight
		{
			get
			{
				return 82;
			}
		}

		/// <summary>
		/// A height of 8 pixels or less counts as collapsed, the same threshold that OnHide and
		/// OnTopMouseEnter use; when collapsed, the header text turns gray.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			if (this.Height > 8)
			{
				Color c = Color.White;
				_label.ForeColor = c;
			}
			else
			{
				Color c = Color.Gray;
				_label.ForeColor = c;
			}
			base.OnSizeChanged (e);
		}

		/// <summary>
		/// Both controls are cleared first, so a null path leaves them empty. Folders must be
		/// assigned before FinalLookupFolder, because the list box Folders setter clears all items
		/// and the FinalLookupFolder setter appends the last one.
		/// </summary>
		private void UpdateView()
		{
			_extBox.Text = string.Empty;
			_listBox.Items.Clear();

			GDefaultFiles path = _path;
			if (path != null)
			{
				_extBox.Extensions = path.Extensions;
				_listBox.Folders = _path.LookupFolders;
				_listBox.FinalLookupFolder = _path.FinalLookupFolder;
			}
			UpdateButtons();
		}

		/// <summary>
		/// The last list entry is the final lookup folder and stays at the end. Up is enabled only
		/// for an entry that is neither first nor last. Down is enabled only for an entry at least
		/// two above the end. For example, with 4 items index 1 enables both buttons, index 2
		/// enables only Up, and index 3 enables neither.
		/// </summary>
		private void UpdateButtons()
		{
			int c = _listBox.Items.Count;
			int i = _listBox.SelectedIndex;
			_upButton.Enabled = ( i > 0 && i < c - 1 ) ? true : false;
			_downButton.Enabled = ( i >= 0 && i < c - 2 ) ? true : false;
		}

		/// <summary>
		/// Above 8 pixels, the current height is saved and the panel shrinks to 8; otherwise the
		/// saved height is restored and both controls are rebuilt from Path.
		/// </summary>
		private void OnHide(object sender, EventArgs e)
		{
			if (this.Height > 8)
			{
				_height = this.Height;
				this.Height = 8;
			}
			else
			{
				this.Height = _height;
				UpdateView();
			}
		}

		private void OnListBoxSelect(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void OnButtonUp(object sender, EventArgs e)
		{
			_listBox.MoveUp();
		}

		private void OnButtonDown(object sender, EventArgs e)
		{
			_listBox.MoveDown();
		}

		/// <summary>
		/// All three values are copied back no matter which child changed, so the path matches the
		/// whole current view; Apply is raised even when no path is set.
		/// </summary>
		private void OnChanged(object sender, EventArgs e)
		{
			GDefaultFiles path = _path;
			if (path != null)
			{
				path.Extensions = _extBox.Extensions;
				path.LookupFolders = _listBox.Folders;
				path.FinalLookupFolder = _listBox.FinalLookupFolder;
			}
			if (this.Apply != null)
				this.Apply(this, EventArgs.Empty);
		}

		/// <summary>
		/// Mouse-downs on the panel, right sub-panel, buttons, list and text box all arrive here
		/// and are re-raised with the panel itself as sender.
		/// </summary>
		private void OnReceivedFocus(object sender, MouseEventArgs e)
		{
			if (this.ReceivedFocus != null)
				this.ReceivedFocus(this, EventArgs.Empty);
		}

		private void OnTopMouseEnter(object sender, EventArgs e)
		{
			// The cursor differs between the expanded and collapsed states to hint at what a
			// header click will do.
			Cursor = ( Height > 8 ) ? Cursors.PanSouth : Cursors.PanNorth;
		}

		private void OnTopMouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
		}
	}
}
