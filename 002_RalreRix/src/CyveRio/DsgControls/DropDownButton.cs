/*
 * A composite WinForms control pairs a button-style CheckBox that shows the text or image with a
 * square Button that opens a drop-down list of check-boxed nodes. The list is a TreeView that is
 * added to the parent's Controls on the first press and is shown just below this control. The
 * `toggle` field and the LostFocus handler together decide whether a press opens or closes the
 * list. Checking a node can clear the other nodes in single mode and can rebuild the caption from
 * the checked nodes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace CyveRio.DsgControls {
	public class DropDownButton : Control {

		public enum DropDownCheckMode {
			SingleChecked,
			MultiChecked
		}

		private TreeView _treeView;
		private Button _button;
		private CheckBox _checkBox;

		/// <summary>
		/// Set once the TreeView has been added to the parent's controls, so it is added only on
		/// the first press.
		/// </summary>
		private bool added = false;
		/// <summary>
		/// True while the list counts as open; MouseDown reads it and flips it, and LostFocus
		/// clears it.
		/// </summary>
		private bool toggle = false;

		private int maxDropDownItems = 8;
		private bool textFromSelection = false;
		private DropDownCheckMode checkMode = DropDownCheckMode.SingleChecked;
		/// <summary>
		/// Guards `_treeView_AfterCheck` against re-entry while that handler changes Checked
		/// itself.
		/// </summary>
		private bool stopAfterCheckHandling = false;

		private FlatStyle _flatStyle = FlatStyle.Standard;
		private FlatAppearance _flatAppearance;
		private ImageList _imageList = new ImageList();
		private int _imageIndex;

		public DropDownButton() {
			this.Width = 100;
			this.Height = 23;

			_flatAppearance = new FlatAppearance();
			_flatAppearance.PropertyChanged += new PropertyChangedHandler(this.DropDownButton_FlatAppearanceChanged);

			_treeView = new TreeView();
			_treeView.Visible = false;
			_treeView.BorderStyle = BorderStyle.FixedSingle;
			_treeView.CheckBoxes = true;
			_treeView.HideSelection = true;
			_treeView.ShowLines = false;
			_treeView.ShowPlusMinus = false;
			_treeView.ShowRootLines = false;
			_treeView.FullRowSelect = true;
			_treeView.LostFocus += new EventHandler(_treeView_LostFocus);
			_treeView.AfterCheck += new TreeViewEventHandler(_treeView_AfterCheck);
			_treeView.Click += new EventHandler(_treeView_Click);

			_button = new Button();
			_button.Size = new System.Drawing.Size(Height, Height);
			_button.Location = new System.Drawing.Point(Width - Height, 0);
			_button.FlatStyle = FlatStyle.System;
			_button.Text = "6";
			_button.Font = new Font("Marlett", Height / 2);
			this.Controls.Add(_button);
			_button.MouseDown += new MouseEventHandler(_button_MouseDown);

			_checkBox = new CheckBox();
			_checkBox.Appearance = Appearance.Button;
			_checkBox.Size = new System.Drawing.Size(Width - _button.Width - 2, Height);
			_checkBox.Location = new System.Drawing.Point(0, 0);
			_checkBox.FlatStyle = FlatStyle.System;
			this.Controls.Add(_checkBox);

			// test nodes
			_treeView.Nodes.AddRange(new TreeNode[] {
				new TreeNode() { Name = "Knoten0", Text = "Knoten0" },
				new TreeNode() { Name = "Knoten1", Text = "Knoten1" },
				new TreeNode() { Name = "Knoten2", Text = "Knoten2" },
				new TreeNode() { Name = "Knoten3", Text = "Knoten3" },
				new TreeNode() { Name = "Knoten4", Text = "Knoten4" },
				new TreeNode() { Name = "Knoten5", Text = "Knoten5" }
			});

			this.SizeChanged += new EventHandler(DropDownButton_SizeChanged);
			this.BackColorChanged += new EventHandler(DropDownButton_BackColorChanged);
		}

		/// <summary>
		/// Copies the shared appearance into both child controls; only the CheckBox gets
		/// CheckedBackColor.
		/// </summary>
		private void DropDownButton_FlatAppearanceChanged(object sender) {
			_button.FlatAppearance.BorderColor = _flatAppearance.BorderColor;
			_button.FlatAppearance.BorderSize = _flatAppearance.BorderSize;
			_button.FlatAppearance.MouseDownBackColor = _flatAppearance.MouseDownBackColor;
			_button.FlatAppearance.MouseOverBackColor = _flatAppearance.MouseOverBackColor;

			_checkBox.FlatAppearance.BorderColor = _flatAppearance.BorderColor;
			_checkBox.FlatAppearance.BorderSize = _flatAppearance.BorderSize;
			_checkBox.FlatAppearance.MouseDownBackColor = _flatAppearance.MouseDownBackColor;
			_checkBox.FlatAppearance.MouseOverBackColor = _flatAppearance.MouseOverBackColor;
			_checkBox.FlatAppearance.CheckedBackColor = _flatAppearance.CheckedBackColor;
		}

		private void DropDownButton_BackColorChanged(object sender, EventArgs e) {
			_checkBox.BackColor = BackColor;
			_button.BackColor = BackColor;
		}

		/// <summary>
		/// Keeps the button square at the right edge and gives the CheckBox the rest less a 2-pixel
		/// gap. At 100x23 the button is 23x23 at x=77, the CheckBox is 75 wide, and the font size
		/// is 23/2 = 11 by integer division.
		/// </summary>
		private void DropDownButton_SizeChanged(object sender, EventArgs e) {
			_button.Size = new System.Drawing.Size(Height, Height);
			_button.Location = new System.Drawing.Point(Width - Height, 0);
			_checkBox.Size = new System.Drawing.Size(Width - _button.Width - 2, Height);
			_checkBox.Location = new System.Drawing.Point(0, 0);
			_button.Font = new Font("Marlett", Height / 2);
		}

		public FlatStyle FlatStyle {
			get { return _flatStyle; }
			set {
				_flatStyle = value;
				_button.FlatStyle = _flatStyle;
				_checkBox.FlatStyle = _flatStyle;
			}
		}

		public FlatAppearance FlatAppearance {
			get { return _flatAppearance; }
			set { _flatAppearance.Set(value); }
		}

		public string Text {
			get { return _checkBox.Text; }
			set { _checkBox.Text = value; }
		}

		public int MaxDropDownItems {
			get { return maxDropDownItems; }
			set {
				maxDropDownItems = value;
			}
		}

		public bool TextFromSelection {
			get { return textFromSelection; }
			set { textFromSelection = value; }
		}

		public DropDownCheckMode CheckMode {
			get { return checkMode; }
			set { checkMode = value; }
		}

		public Image Image {
			get { return _checkBox.Image; }
			set { _checkBox.Image = value; }
		}

		public ContentAlignment ImageAlign {
			get { return _checkBox.ImageAlign; }
			set { _checkBox.ImageAlign = value; }
		}

		public ImageList ImageList {
			get { return _imageList; }
			set { _imageList = value; }
		}

		public int ImageIndex {
			get { return _imageIndex; }
			set { _imageIndex = value; }
		}

		public ContentAlignment TextAlign {
			get { return _checkBox.TextAlign; }
			set { _checkBox.TextAlign = value; }
		}

		/// <summary>
		/// Shows at most maxDropDownItems rows. With 6 nodes, a limit of 8 and an ItemHeight of 16,
		/// the height is 6*16+3 = 99.
		/// </summary>
		private int GetPanelHeight() {
			int itemHeight = _treeView.ItemHeight;
			int visibleItems = Math.Min(_treeView.Nodes.Count, maxDropDownItems);
			return visibleItems * itemHeight + 3;
		}

		/// <summary>
		/// Needs a non-null Parent on the first press, because the list lives in the parent's
		/// control collection rather than inside this control.
		/// </summary>
		private void _button_MouseDown(object sender, MouseEventArgs e) {
			if (!added) {
				this.Parent.Controls.Add(_treeView);
				added = true;
			}

			// Opens only from the closed state; a press while open just flips toggle back to
			// false.
			if (!toggle) {
				_treeView.Location = new Point(Left, Top + Height);
				_treeView.Width = Width;
				_treeView.Height = GetPanelHeight();
				_treeView.Visible = true;
				// Focus is needed so that a click elsewhere raises LostFocus and hides the list.
				_treeView.Focus();
			}
			toggle = !toggle;
		}

		private void _treeView_Click(object sender, EventArgs e) {
			// Mouse coordinates are taken relative to this control and shifted up by Height, which
			// gives TreeView coordinates because the list sits at Top+Height with the same Left.
			Point p = PointToClient(Control.MousePosition);
			p.Y -= Height;
			// Clicks with X from 4 to 20 inclusive return without toggling; anywhere else the row
			// under the pointer flips its check, which raises AfterCheck.
			if (4 <= p.X && p.X <= 20) // imagebox region
				return;
			TreeNode node = _treeView.GetNodeAt(p);
			if (node != null) {
				node.Checked = !node.Checked;
			}
		}

		/// <summary>
		/// In single mode, clearing every node re-raises AfterCheck, and the flag makes those
		/// nested calls do nothing. Then only the clicked node's new state is restored. For
		/// example, checking Knoten1 while Knoten3 is checked leaves only Knoten1 checked, and
		/// unchecking leaves none.
		/// </summary>
		private void _treeView_AfterCheck(object sender, TreeViewEventArgs e) {
			if (!stopAfterCheckHandling) {
				if (checkMode == DropDownCheckMode.SingleChecked) {
					stopAfterCheckHandling = true;
					bool nodeChecked = e.Node.Checked;
					foreach (TreeNode node in _treeView.Nodes)
						node.Checked = false;
					e.Node.Checked = nodeChecked;
					stopAfterCheckHandling = false;
				}
				// Runs once per user change, after the single-mode cleanup, since the nested calls
				// skipped it.
				if (textFromSelection) {
					StringBuilder sb = new StringBuilder();
					foreach (TreeNode node in _treeView.Nodes) {
						if (node.Checked) {
							sb.Append(node.Text);
							sb.Append(", ");
						}
					}
					// Drops the trailing ", ", giving for example "Knoten0, Knoten2"; with nothing
					// checked the caption becomes empty.
					if (sb.Length >= 2)
						sb.Length -= 2;
					_checkBox.Text = sb.ToString();
				}
			}
		}

		private void _treeView_LostFocus(object sender, EventArgs e) {
			_treeView.Visible = false;
			// When focus moved to the drop button, toggle stays true, so that button's press
			// closes the list instead of reopening it.
			if (!_button.Focused)
				toggle = false;
		}
	}
}
