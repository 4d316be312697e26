/*
 * Serves as the designer's toolbox: an owner-drawn, sorted list box of ToolboxItems made from a
 * "<Pointer>" entry and two fixed arrays of dialog control types, with a checkbox that rebuilds
 * the list with or without the extended types. It implements IToolboxService itself: add, remove,
 * get and select map onto the list box, while the creator, serialization and support members are
 * empty or return null or false. The highlighted row is kept in selectedIndex, separate from the
 * list box's SelectedIndex, and the key, mouse and paint handlers move it and repaint only the old
 * and new rows. A double-click or Enter hands the highlighted tool to the root designer's
 * IToolboxUser, and a single click starts a drag. Index 0 is treated as the pointer and never
 * picked.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Design;
using CyveRio.Common;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	public class ViewDlgToolbox : System.Windows.Forms.UserControl, IToolboxService
	{
		/// <summary>
		/// Lets the first Paint select the pointer once; later paints leave the selection alone.
		/// </summary>
		private bool initialPaint = true;
		private DefaultDesignerHost host;
		private Control designPanel;
		private Label lblToolbox;
		private ListBox lbxToolbox;
		private Panel labelPanel;
		/// <summary>
		/// Gets a blank 16x16 bitmap because MeasureItem and DrawItem read every item's Bitmap.
		/// </summary>
		private ToolboxItem pointer;
		/// <summary>
		/// The row that DrawItem highlights; it can differ from lbxToolbox.SelectedIndex, for
		/// example after SelectedToolboxItemUsed sets that to -1.
		/// </summary>
		private int selectedIndex;
		private CheckBox chkExt;

		private System.ComponentModel.Container components = null;

		public ViewDlgToolbox()
		{
			InitializeComponent();

			pointer = new ToolboxItem();
			pointer.DisplayName = "<Pointer>";
			pointer.Bitmap = new Bitmap(16, 16);

			FillToolbox();

			Util.SetLanguageDependStrings(this);
		}

		public DefaultDesignerHost Host
		{
			get { return host; }
			set { host = value; }
		}

		public ToolboxItem SelectedTool
		{
			// Reads by the highlighted row, not by the list box selection.
			get { return lbxToolbox.Items[selectedIndex] as ToolboxItem; }
		}

		public string SelectedCategory
		{
			// Always the same category, whatever the list holds; a set is ignored.
			get { return "QControls"; }
			set { }
		}

		public ToolboxItemCollection GetToolsFromCategory(string category)
		{
			// The category is ignored; an empty list gives null rather than an empty collection.
			if (lbxToolbox.Items.Count > 0)
			{
				ToolboxItem[] tools = new ToolboxItem[lbxToolbox.Items.Count];
				lbxToolbox.Items.CopyTo(tools, 0);
				return new ToolboxItemCollection(tools);
			}
			else
				return null;
		}

		/// <summary>
		/// These types are listed whenever the toolbox is filled.
		/// </summary>
		Type[] dialogToolTypes = new Type[]
			{
				typeof(QControls.Dialog.Label),
				typeof(QControls.Dialog.TextBox),
				typeof(QControls.Dialog.CheckBox),
				typeof(QControls.Dialog.ComboBox),
				typeof(QControls.Dialog.ValueBox),
				typeof(QControls.Dialog.TextValueBox),
				typeof(QControls.Dialog.RadioButton),
				typeof(QControls.Dialog.DateTimeBox),
				typeof(QControls.Dialog.Button),
				typeof(QControls.Dialog.GroupBox),
				typeof(QControls.Dialog.Panel),
				typeof(QControls.Dialog.PictureBox),
				typeof(QControls.Dialog.FileNameBox),
				typeof(QControls.Dialog.Table)
			};

		/// <summary>
		/// These types are added only while chkExt is checked.
		/// </summary>
		Type[] dialogToolTypesExt = new Type[]
			{
				typeof(QControls.Dialog.ValueBar),
				typeof(QControls.Dialog.ValueTrackBar),
				typeof(QControls.Dialog.ColorPicker),
				typeof(QControls.Dialog.ComboColorPicker),
				typeof(QControls.Dialog.ComboDashStyle),
				typeof(QControls.Dialog.ComboLineWidth),
				typeof(QControls.Dialog.LabelTextBox),
				typeof(QControls.Dialog.MenuTextBox),
				typeof(QControls.Dialog.TabControl)
			};

		/// <summary>
		/// Items are added in this order, but the list box is Sorted, so the final row order comes
		/// from sorting.
		/// </summary>
		private void FillToolbox()
		{
			lbxToolbox.Items.Clear();

			lbxToolbox.Items.Add(pointer);

			foreach (Type type in dialogToolTypes)
				AddItem(type);

			if (chkExt.Checked)
				foreach (Type type in dialogToolTypesExt)
					AddItem(type);
		}

		private void AddItem(Type type)
		{
			ToolboxItem item = new ToolboxItem(type);

			// The icon file is named after the type's short name, e.g. Table gives "Table.ico";
			// when none loads, the item keeps the bitmap ToolboxItem set up from the type.
			System.Drawing.Icon i = ResourceHelper.LoadIcon(type.Name + ".ico");
			if (i != null)
			{
				Bitmap image = i.ToBitmap();
				item.Bitmap = image;
			}

			lbxToolbox.Items.Add(item);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelPanel = new System.Windows.Forms.Panel();
			this.lblToolbox = new System.Windows.Forms.Label();
			this.lbxToolbox = new System.Windows.Forms.ListBox();
			this.chkExt = new System.Windows.Forms.CheckBox();
			this.labelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPanel
			// 
			this.labelPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelPanel.Controls.Add(this.chkExt);
			this.labelPanel.Controls.Add(this.lblToolbox);
			this.labelPanel.Location = new System.Drawing.Point(8, 8);
			this.labelPanel.Name = "labelPanel";
			this.labelPanel.Size = new System.Drawing.Size(296, 18);
			this.labelPanel.TabIndex = 0;
			// 
			// lblToolbox
			// 
			this.lblToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblToolbox.Location = new System.Drawing.Point(0, 0);
			this.lblToolbox.Name = "lblToolbox";
			this.lblToolbox.Size = new System.Drawing.Size(294, 16);
			this.lblToolbox.TabIndex = 0;
			this.lblToolbox.Text = "Toolbox";
			this.lblToolbox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbxToolbox
			// 
			this.lbxToolbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbxToolbox.BackColor = System.Drawing.Color.LightGray;
			this.lbxToolbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbxToolbox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lbxToolbox.ItemHeight = 30;
			this.lbxToolbox.Location = new System.Drawing.Point(8, 31);
			this.lbxToolbox.Name = "lbxToolbox";
			this.lbxToolbox.Size = new System.Drawing.Size(296, 444);
			this.lbxToolbox.Sorted = true;
			this.lbxToolbox.TabIndex = 3;
			this.lbxToolbox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbxToolbox_DrawItem);
			this.lbxToolbox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbxToolbox_MeasureItem);
			this.lbxToolbox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbxToolbox_MouseDown);
			this.lbxToolbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbxToolbox_KeyDown);
			// 
			// chkExt
			// 
			this.chkExt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkExt.AutoSize = true;
			this.chkExt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkExt.Location = new System.Drawing.Point(276, 2);
			this.chkExt.Name = "chkExt";
			this.chkExt.Size = new System.Drawing.Size(12, 11);
			this.chkExt.TabIndex = 1;
			this.chkExt.UseVisualStyleBackColor = true;
			this.chkExt.CheckedChanged += new System.EventHandler(this.chkExt_CheckedChanged);
			// 
			// ViewDlgToolbox
			// 
			this.Controls.Add(this.lbxToolbox);
			this.Controls.Add(this.labelPanel);
			this.Name = "ViewDlgToolbox";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(312, 484);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ViewToolbox_Paint);
			this.labelPanel.ResumeLayout(false);
			this.labelPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public ListBox Toolbox
		{
			get { return lbxToolbox; }
		}

		public Control DesignPanel
		{
			set { designPanel = value; }
		}

		#region extra stuff
		public ToolboxItemCollection GetAllTools()
		{
			ArrayList itemList = new ArrayList();
			// Unlike GetToolsFromCategory, an empty list gives an empty collection here, not null.
			itemList.AddRange(lbxToolbox.Items);

			ToolboxItem[] items = new ToolboxItem[itemList.Count];
			itemList.CopyTo(items);
			return new ToolboxItemCollection(items);
		}

		public void SelectPointer()
		{
			// Repaints the old row, moves both indexes to 0, then repaints row 0, so only the two
			// affected rows redraw.
			lbxToolbox.Invalidate(lbxToolbox.GetItemRectangle(selectedIndex));
			selectedIndex = 0;
			lbxToolbox.SelectedIndex = 0;
			lbxToolbox.Invalidate(lbxToolbox.GetItemRectangle(selectedIndex));
		}
		#endregion

		#region IToolboxService Members

		public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
		{

		}

		public void AddCreator(ToolboxItemCreatorCallback creator, string format)
		{

		}

		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
		{

		}

		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
		{

		}

		public void AddToolboxItem(ToolboxItem toolboxItem, string category)
		{
			// The category is ignored; every item goes into the one list.
			AddToolboxItem(toolboxItem);
		}

		public void AddToolboxItem(ToolboxItem toolboxItem)
		{
			lbxToolbox.Items.Add(toolboxItem);
		}

		public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
		{

			return null;
		}

		public ToolboxItem DeserializeToolboxItem(object serializedObject)
		{

			return null;
		}

		public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
		{
			return this.GetSelectedToolboxItem();
		}

		public ToolboxItem GetSelectedToolboxItem()
		{
			if (lbxToolbox.SelectedIndex == -1)
				return null;
			else
				return (ToolboxItem)lbxToolbox.SelectedItem;
		}

		public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
		{
			return this.GetToolboxItems();
		}

		public ToolboxItemCollection GetToolboxItems(string category)
		{
			return this.GetToolboxItems();
		}

		public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
		{
			return this.GetToolboxItems();
		}

		public ToolboxItemCollection GetToolboxItems()
		{
			ToolboxItem[] items = new ToolboxItem[lbxToolbox.Items.Count];
			lbxToolbox.Items.CopyTo(items, 0);
			return new ToolboxItemCollection(items);
		}

		public bool IsSupported(object serializedObject, System.Collections.ICollection filterAttributes)
		{

			return false;
		}

		public bool IsSupported(object serializedObject, IDesignerHost host)
		{

			return false;
		}

		public bool IsToolboxItem(object serializedObject, IDesignerHost host)
		{

			return false;
		}

		public bool IsToolboxItem(object serializedObject)
		{

			return false;
		}

		public void RemoveCreator(string format, IDesignerHost host)
		{

		}

		public void RemoveCreator(string format)
		{

		}

		public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
		{
			RemoveToolboxItem(toolboxItem);
		}

		public void RemoveToolboxItem(ToolboxItem toolboxItem)
		{
			lbxToolbox.Items.Remove(toolboxItem);
		}

		public void SelectedToolboxItemUsed()
		{
			// Clears only the list box selection; selectedIndex keeps its row, so the highlight
			// stays while GetSelectedToolboxItem returns null.
			lbxToolbox.SelectedIndex = -1;
		}

		public object SerializeToolboxItem(ToolboxItem toolboxItem)
		{

			return null;
		}

		public bool SetCursor()
		{
			// Shows a cross over the design panel while a tool is selected and the default cursor
			// otherwise; DesignPanel must be set first.
			if (lbxToolbox.SelectedIndex == -1)
				designPanel.Cursor = System.Windows.Forms.Cursors.Default;
			else
				designPanel.Cursor = System.Windows.Forms.Cursors.Cross;

			return true;
		}

		public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
		{
			lbxToolbox.SelectedItem = toolboxItem;
		}

		public CategoryNameCollection CategoryNames
		{
			get { return null; }
		}
		#endregion

		private bool ShouldSerializeItems()
		{
			return false;
		}

		#region lbxToolbox event handlers -------------------
		private void lbxToolbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			ListBox box = sender as ListBox;
			// Captures the old row's rectangle before the index moves, so that row can be
			// repainted.
			Rectangle rect = box.GetItemRectangle(selectedIndex);
			switch (e.KeyCode)
			{
				case Keys.Up:
					if (selectedIndex > 0)
					{
						selectedIndex--;
						box.SelectedIndex = selectedIndex;
						box.Invalidate(rect);
						box.Invalidate(box.GetItemRectangle(selectedIndex));
					}
					break;

				case Keys.Down:
					// With 24 items and selectedIndex 23, 24 < 24 fails and the highlight stays on
					// the last row.
					if (selectedIndex + 1 < box.Items.Count)
					{
						selectedIndex++;
						box.SelectedIndex = selectedIndex;
						box.Invalidate(rect);
						box.Invalidate(box.GetItemRectangle(selectedIndex));
					}

					break;

				case Keys.Return:
					// select the tool
					IToolboxUser toolUser = host.GetDesigner(host.RootComponent) as IToolboxUser;
					if (toolUser != null && selectedIndex != 0)
						toolUser.ToolPicked((ToolboxItem)box.Items[selectedIndex]);

					break;

				case Keys.Right:
					break;
			}
		}

		private void lbxToolbox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Without a Host, clicks do nothing at all, not even move the highlight.
			if (host != null)
			{
				ListBox box = sender as ListBox;

				Rectangle rect = box.GetItemRectangle(selectedIndex);
				int index = box.IndexFromPoint(e.X, e.Y);
				// A click below the last item returns before the selection changes.
				if (index == ListBox.NoMatches)
					return;
				selectedIndex = index;
				box.SelectedIndex = selectedIndex;
				box.Invalidate(rect);
				box.Invalidate(box.GetItemRectangle(selectedIndex));

				if (selectedIndex != 0)
				{
					// A double-click picks the tool directly, while a single click starts a copy
					// drag instead.
					if (e.Clicks == 2)
					{
						// select the tool
						IToolboxUser toolUser = host.GetDesigner(host.RootComponent) as IToolboxUser;
						if (toolUser != null)
							toolUser.ToolPicked((ToolboxItem)box.Items[selectedIndex]);
					}
					else if (e.Clicks < 2)
					{
						ToolboxItem toolItem = box.Items[selectedIndex] as ToolboxItem;

						IToolboxService toolService = host.GetService(typeof(IToolboxService)) as IToolboxService;
						// The drag data comes from whatever IToolboxService the host returns, and
						// an exception from DoDragDrop is shown in a message box rather than
						// thrown.
						DataObject data = toolService.SerializeToolboxItem(toolItem) as DataObject;

						try { box.DoDragDrop(data, DragDropEffects.Copy); }
						catch (Exception x) { MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
					}
				}
			}
		}

		private void lbxToolbox_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			ListBox box = sender as ListBox;
			ToolboxItem item = box.Items[e.Index] as ToolboxItem;

			Size textSize = e.Graphics.MeasureString(item.DisplayName, box.Font).ToSize();

			// Width is image plus text; height is the taller of the two plus 3, e.g. a 16-pixel
			// bitmap beside text 13 pixels high gives 19.
			e.ItemWidth = item.Bitmap.Width + textSize.Width;

			if (item.Bitmap.Height > textSize.Height)
				e.ItemHeight = item.Bitmap.Height + 3;
			else
				e.ItemHeight = textSize.Height + 3;
		}

		private void lbxToolbox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			ListBox box = sender as ListBox;

			// The highlight follows selectedIndex, not e.State, so the drawn selection is this
			// class's own.
			if (selectedIndex == e.Index)
				e.Graphics.FillRectangle(Brushes.DarkGray, e.Bounds);
			else
				e.Graphics.FillRectangle(Brushes.LightGray, e.Bounds);

			ToolboxItem item = box.Items[e.Index] as ToolboxItem;

			Rectangle imageRect = new Rectangle(e.Bounds.Location.X, e.Bounds.Location.Y,
				item.Bitmap.Width, item.Bitmap.Height);

			// The text fills the rest of the row to the right of the image.
			Rectangle textRect = new Rectangle
				(
				e.Bounds.Location.X + imageRect.Width,
				e.Bounds.Location.Y,
				e.Bounds.Width - imageRect.Width,
				e.Bounds.Height
				);

			e.Graphics.DrawImage(item.Bitmap, imageRect);
			e.Graphics.DrawString(item.DisplayName, box.Font, Brushes.Black, textRect);
		}
		#endregion

		private void ViewToolbox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (initialPaint)
				SelectPointer();

			initialPaint = false;
		}

		private void chkExt_CheckedChanged(object sender, System.EventArgs e)
		{
			FillToolbox();
			// Resets the highlight to row 0, so it cannot point past the end of the shorter list
			// when the extended types are removed.
			selectedIndex = 0;
			lbxToolbox.SelectedIndex = 0;
		}
	}
}
