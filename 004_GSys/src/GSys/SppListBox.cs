/*
 * Owner-drawn folder list whose last item is the final lookup folder and whose earlier items are
 * the ordinary lookup folders. Items are stored without a trailing directory separator, and one is
 * appended when they are read back through Folders or FinalLookupFolder. Double-clicking shows
 * small delete, create and browse buttons on the selected row. Clicking those buttons, or pressing
 * Delete, Insert or Enter, edits the list and raises Changed. Escape and resizing hide the buttons
 * again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GSys
{
	internal class SppListBox : ListBox
	{
		/// <summary>
		/// Primary and alternate directory separators as one-character strings, set in the static
		/// constructor.
		/// </summary>
		private static readonly string SEP1;
		private static readonly string SEP2;
		private ToolTip _tooltip;
		private Bitmap _deleteImg;
		private Bitmap _browseImg;
		private Bitmap _createImg;
		/// <summary>
		/// Hit areas of the row buttons, recorded while drawing the selected row and tested in
		/// OnClick.
		/// </summary>
		private Rectangle _deleteBnd;
		private Rectangle _browseBnd;
		private Rectangle _createBnd;
		/// <summary>
		/// Selection as of the previous click or keyboard change, so a button click acts only on a
		/// row that was already selected.
		/// </summary>
		private int _oldIndex;
		private bool _showButtons;

		public SppListBox(ToolTip tooltip) : base()
		{
			try
			{
				_showButtons = false;
				_oldIndex = -1;
				_tooltip = tooltip;
				_deleteImg = Module1.GetIconLoader().LoadBitmapFromResource(
					"SmallDelete.ico", 16, 16);
				_browseImg = Module1.GetIconLoader().LoadBitmapFromResource(
					"SmallEllipsis.ico", 16, 16);
				_createImg = Module1.GetIconLoader().LoadBitmapFromResource(
					"SmallCreate.ico", 16, 16);
				base.ItemHeight = 15;
				base.HorizontalScrollbar = true;
				base.DrawMode = DrawMode.OwnerDrawFixed;
			}
			catch
			{
				( this as IDisposable ).Dispose();
				throw;
			}
		}

		public event EventHandler	Changed;

		public IList Folders
		{
			// Replaces every item with the given folders, skipping entries that are not GSysString
			// and stripping one trailing separator; FinalLookupFolder must be set afterwards to
			// append the last item.
			set
			{
				base.Items.Clear();
				if (value != null)
				{
					foreach (object o in value)
					{
						GSysString s = o as GSysString;
						if (s != null)
						{
							string item = s.Value;
							if (item.EndsWith(SEP1) || item.EndsWith(SEP2))
							{
								item = item.Substring(0, item.Length - 1);
							}
							base.Items.Add(item);
						}
					}
				}
			}
			get
			{
				// Returns every item except the last, each with a separator appended if missing;
				// for example, items a, b and c give only a and b. An empty list gives an empty
				// result.
				int n = base.Items.Count - 1;
				ArrayList arr = new ArrayList();
				for (int i = 0 ; i < n ; ++i)
				{
					string item = base.Items[i] as string;
					if (!item.EndsWith(SEP1) && !item.EndsWith(SEP2))
					{
						item += SEP1;
					}
					arr.Add(new GSysString(item));
				}
				return arr;
			}
		}

		public GSysString FinalLookupFolder
		{
			// Appends rather than replaces, so it relies on the Folders setter having just cleared
			// the list.
			set
			{
				string item = value.Value;
				if (item.EndsWith(SEP1) || item.EndsWith(SEP2))
				{
					item = item.Substring(0, item.Length - 1);
				}
				base.Items.Add(item);
			}
			get
			{
				// Reads the last item, or an empty string when the list is empty, and appends a
				// separator if it lacks one, so an empty list yields just a separator.
				int n = base.Items.Count - 1;
				string item;
				if (n >= 0)
				{
					item = base.Items[n] as string;
				}
				else
				{
					item = string.Empty;
				}
				string item2 = item;
				if (!item.EndsWith(SEP1) && !item.EndsWith(SEP2))
				{
					item2 = item + SEP1;
				}
				return new GSysString(item2);
			}
		}

		/// <summary>
		/// Moves the selected item up one place by removing and reinserting it, reselects it and
		/// raises Changed. Bounds are not checked here; the panel enables its Up button only for
		/// valid positions.
		/// </summary>
		public void MoveUp() // called externally
		{
			object o = base.SelectedItem;
			if (o != null)
			{
				int index = base.SelectedIndex;
				base.Items.RemoveAt(index);
				--index;
				base.Items.Insert(index, o);
				base.SelectedIndex = index;
				OnChanged();
			}
		}

		/// <summary>
		/// Same as MoveUp but one place down; the panel's Down button is enabled only when the item
		/// stays above the final folder.
		/// </summary>
		public void MoveDown() // called externally
		{
			object o = base.SelectedItem;
			if (o != null)
			{
				int index = base.SelectedIndex;
				base.Items.RemoveAt(index);
				++index;
				base.Items.Insert(index, o);
				base.SelectedIndex = index;
				OnChanged();
			}
		}

		/// <summary>
		/// HorizontalExtent grows to the widest measured text so the horizontal scrollbar can reach
		/// it, and rows whose folder does not exist on disk are drawn in red.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index >= 0)
			{
				string s = this.Items[e.Index].ToString();
				SizeF sz = e.Graphics.MeasureString(s, e.Font);
				int n = (int)sz.Width;
				if (n > base.HorizontalExtent)
				{
					base.HorizontalExtent = n;
				}
				bool hilited = ((e.State & DrawItemState.Selected) != 0);
				bool exists = Directory.Exists(s);
				Brush b1 = ( (hilited) ?
					 SystemBrushes.Highlight : SystemBrushes.HighlightText );
				Brush b2 = ( (exists) ? 
					((hilited) ? SystemBrushes.HighlightText : 
						SystemBrushes.WindowText) : Brushes.Red );
				RectangleF r1 = new RectangleF(
					e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
				Graphics g = e.Graphics;
				g.FillRectangle(b1, r1);
				g.DrawString(s, e.Font, b2, r1);

				if (hilited && ShowButtons)
				{
					// Buttons are 14-pixel squares spaced 15 pixels apart, starting 45 pixels from
					// the right edge, in the order delete, create, browse. The last row gets no
					// delete button, and its delete bounds are emptied so a click cannot hit an
					// area left from another row.
					int y = e.Bounds.Y;
					int x = this.ClientSize.Width - 45;

					int ix = Items.Count - 1;
					if (e.Index < ix)
					{
						Rectangle r2 = new Rectangle(x, y, 14, 14);
						_deleteBnd = r2;
						g.FillRectangle(Brushes.White, _deleteBnd);
						g.DrawRectangle(Pens.Black, _deleteBnd);
						g.DrawImage(_deleteImg, x, y);
					}
					else
					{
						Rectangle r2 = new Rectangle(0, 0, 0, 0);
						_deleteBnd = r2;
					}
					x += 15;
					Rectangle r3 = new Rectangle(x, y, 14, 14);
					_createBnd = r3;
					g.FillRectangle(Brushes.White, _createBnd);
					g.DrawRectangle(Pens.Black, _createBnd);
					g.DrawImage(_createImg, x, y);
					x += 15;
					Rectangle r4 = new Rectangle(x, y, 14, 14);
					_browseBnd = r4;
					g.FillRectangle(Brushes.White, _browseBnd);
					g.DrawRectangle(Pens.Black, _browseBnd);
					g.DrawImage(_browseImg, x, y);
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Enter browses, Insert creates and Delete removes; Escape hides the row buttons and
			// is marked handled. The base handler runs for every key.
			switch (e.KeyData)
			{
				case Keys.Enter: 
					OnBrowse();
					break;
				case Keys.Escape: 
					e.Handled = true;
					ShowButtons = false;
					break;
				case Keys.Insert: 
					OnCreate();
					break;
				case Keys.Delete: 
					OnDelete();
					break;
			}
			base.OnKeyDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			ShowButtons = true;
			base.OnDoubleClick (e);
		}

		/// <summary>
		/// A row button fires only when buttons are visible and the same row was selected before
		/// this click, so the first click on a new row only selects it. The mouse position is read
		/// at click time and converted to client coordinates.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			if (ShowButtons && _oldIndex == base.SelectedIndex)
			{
				Point p0 = MousePosition;
				Point p = this.PointToClient(p0);
				if (_createBnd.Contains(p))
				{
					OnCreate();
				}
				else if (_deleteBnd.Contains(p))
				{
					OnDelete();
				}
				else if (_browseBnd.Contains(p))
				{
					OnBrowse();
				}
			}
			_oldIndex = base.SelectedIndex;
		}

		/// <summary>
		/// Resizing hides the buttons, whose stored bounds depend on the client width, and resets
		/// the extent to the new width; drawing widens it again as needed.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			ShowButtons = false;
			Size clsz = ClientSize;
			base.HorizontalExtent = clsz.Width;
			base.OnSizeChanged (e);
		}

		/// <summary>
		/// Selection changes made with no mouse button down, such as from the keyboard or code,
		/// update the previous-click index at once; selections made by mouse leave that to OnClick.
		/// The tooltip shows the selected text.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			int n = base.SelectedIndex;
			if (Control.MouseButtons == MouseButtons.None)
				_oldIndex = n;
			if (n >= 0)
			{
				_tooltip.SetToolTip(this, base.Text);
			}
			base.OnSelectedIndexChanged (e);
		}

		private bool ShowButtons
		{
			// Repaints only when the value actually changes.
			set
			{
				if (_showButtons != value)
				{
					_showButtons = value;
					Invalidate();
				}
			}
			get
			{
				return _showButtons;
			}
		}

		/// <summary>
		/// Inserts a placeholder at the selected index, or at 0 with no selection, pushing the
		/// selected row down; the final folder therefore always stays last.
		/// </summary>
		private void OnCreate()
		{
			int n = Math.Max(base.SelectedIndex, 0);
			base.Items.Insert(n, "<new folder>");
			base.SelectedIndex = n;
			OnChanged();
		}

		/// <summary>
		/// The final folder cannot be removed; nothing happens while it is selected. After a
		/// removal, the same index stays selected if it is still above the last item, otherwise the
		/// one before it. For example, with items a, b and final and b selected at index 1, b is
		/// removed, 1 &lt; 1 fails, and index 0 is selected.
		/// </summary>
		private void OnDelete()
		{
			int n = base.SelectedIndex;
			if (n < Items.Count - 1)
			{
				if (n >= 0)
				{
					Size sz = this.ClientSize;
					base.HorizontalExtent = sz.Width;
					base.Items.RemoveAt(n);
				}
				if (n < Items.Count - 1)
				{
					base.SelectedIndex = n;
				}
				else if (n > 0)
				{
					base.SelectedIndex = n - 1;
				}
				OnChanged();
			}
		}

		/// <summary>
		/// Opens a folder dialog that starts at the selected folder when it exists. On OK, the
		/// selected item is replaced in place with the chosen path and Changed is raised; this
		/// works on the final folder too.
		/// </summary>
		private void OnBrowse()
		{
			string folder = base.SelectedItem as string;
			if (folder != null)
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog())
				{
					if (Directory.Exists(folder))
					{
						dialog.SelectedPath = folder;
					}
					dialog.ShowNewFolderButton = true;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						int index = base.SelectedIndex;
						Items.RemoveAt(index);
						Items.Insert(index, dialog.SelectedPath);
						base.SelectedItem = dialog.SelectedPath;
						OnChanged();
					}
				}
			}
		}

		static SppListBox()
		{
			SEP1 = "" + Path.DirectorySeparatorChar;
			SEP2 = "" + Path.AltDirectorySeparatorChar;
		}

		private void OnChanged()
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}
	}
}
