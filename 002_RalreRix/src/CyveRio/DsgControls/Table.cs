/*
 * Extends an editable grid with a caption label that sits on the parent just above it,
 * header-driven column setup, and keyboard copy, cut, paste, insert and delete that work on an
 * owned DataTable. Assigning HeaderList normalizes header positions and calls SetColumnProperties,
 * which builds the grid columns (and sample rows in design mode); PublishDataTable then binds
 * dataTbl as the DataSource. Each selection change stores a TableSelection snapshot that the key
 * handlers read: Ctrl+C and Ctrl+X fill copySelection or rowBuffer, Ctrl+V reads them back, and a
 * change of data source empties both. ProcessKeyEventArgs records the key before OnKeyDown and
 * OnKeyPress run, and OnKeyUp resets it. Edits, inserts, deletes and drops set the dirty flag.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Globalization;
using System.Text;
using System.Resources;
#pragma warning disable 108
namespace CyveRio.DsgControls
{
/// <summary>
/// Grid whose editing operations act on dataTbl by row index, so they assume the grid's rows are in
/// the same order as the table's rows.
/// </summary>
public class Table : EnterDataGridView
    {
        /// <summary>
        /// Key recorded by ProcessKeyEventArgs for the current keystroke; it stays set until
        /// OnKeyUp puts it back to None.
        /// </summary>
        private MyKeys key;
        /// <summary>
        /// Parent the caption was last added to, kept so OnParentChanged can take the caption off
        /// it when the grid moves to another parent.
        /// </summary>
        private Control lastParent;
        /// <summary>
        /// Table this control owns and edits; it is shown in the grid only after PublishDataTable
        /// binds it.
        /// </summary>
        private DataTable dataTbl = new DataTable("CyveRio.GarvevexControlsTable");
        private TableHeaderList headerList = new TableHeaderList();
        /// <summary>
        /// Raw change flag; read through _Dirty, which can hide it.
        /// </summary>
        private bool dirty;
        private bool allowDrag;
        private string actLng = "en";
        private Label caption = new Label();
        private ColorContainer captionBackColor = new ColorContainer(Color.Red, Color.IndianRed, Color.Gray);
        private ColorContainer captionForeColor = new ColorContainer(Color.White, Color.White, Color.Black);
        /// <summary>
        /// Row values buffered by copy or cut, stored bottom-up: element 0 holds the highest row
        /// index of the block.
        /// </summary>
        private object[] rowBuffer;
        /// <summary>
        /// Cell selection captured by Copy; the values are read when Paste runs, not when Copy
        /// runs.
        /// </summary>
        private TableSelection copySelection;
        /// <summary>
        /// Snapshot of the selection, replaced on every selection change and null until the first
        /// one.
        /// </summary>
        private TableSelection currentSelection;
        /// <summary>
        /// Set once the grid first becomes visible, so later visibility changes do not rebuild the
        /// columns.
        /// </summary>
        private bool _initialized = false;

        public Table()
            : base()
        {
            // This sets the culture of the whole calling thread, not only of this control, so
            // number and date formatting anywhere else on that thread changes too.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            this.AutoGenerateColumns = true;
            this.AllowUserToResizeRows = false;
            this.EnableHeadersVisualStyles = false;
            this.SelectionMode = TableSelectionMode.RowHeaderSelect;

            this.ReadOnly = false;
            this.EditMode = DataGridViewEditMode.EditOnF2;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            this.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            this.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            this.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.MultiSelect = false;
            this.StandardTab = true;

            // Replaces the label made by the field initializer. The caption is not placed on any
            // parent here; SetCaption adds it once a parent exists.
            caption = new System.Windows.Forms.Label();
            caption.AutoSize = false;
            caption.BackColor = captionBackColor.NoFocusColor;
            caption.ForeColor = captionForeColor.NoFocusColor;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.Font = new Font("Verdana", 10, FontStyle.Bold, GraphicsUnit.Point);
            // Uses the width at construction time; SetCaption resizes the caption to the grid's
            // width later.
            caption.Size = new Size(this.Width, 25);
            caption.Click += new EventHandler(this.caption_Click);
            this.AllowDrop = false;
            this.AllowDrag = false;
        }

        [Browsable(false)]
        public TableSelection CurrentSelection
        {
            get { return currentSelection; }
        }

        [Browsable(false)]
        public bool AllColumnsVisible { get { return dataTbl.Columns.Count == this.Columns.Count; } }

        [Browsable(false)]
        public override string Text
        {
            // Returns a comma-terminated string that depends on MultiSelect. With MultiSelect on,
            // it lists 1-based row numbers, so selected row indices 2 and 5 give "3,6,". With it
            // off, it lists the quoted values of the first selected cell's row, so values a, null,
            // 5 give "\"a\",,\"5\",".
            get
            {
                string s = "";
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (MultiSelect)
                {
                    // The guard tests SelectedCells but the loop walks SelectedRows, so a
                    // cell-only selection yields an empty string.
                    if (this.SelectedCells != null && this.SelectedCells.Count > 0)
                    {
                        // SelectedRows are sorted in reverse order from the snapshot,
                        // SO sort sort it to have lowest first
                        for (int j = this.SelectedRows.Count - 1; j >= 0; j--)
                        {
                            int r = this.SelectedRows[j].Index;
                            // Stops before the text would grow past 473 characters; rows after
                            // that point are left out.
                            if (sb.ToString().Length + (r + 1).ToString().Length > 473) break;
                            sb.Append((r + 1).ToString());
                            sb.Append(",");
                        }
                        s = sb.ToString();
                    }
                }
                else if (this.SelectedCells != null && this.SelectedCells.Count > 0)
                {
                    int r = this.SelectedCells[0].RowIndex;
                    for (int j = 0; j < this.Rows[r].Cells.Count; j++)
                    {
                        object o = this.Rows[r].Cells[j].Value;
                        // A null cell adds no quotes, only the trailing comma.
                        if (o != null) { sb.Append("\""); sb.Append(o.ToString()); sb.Append("\""); }
                        sb.Append(",");
                    }
                    s = sb.ToString();
                }
                // When only commas and whitespace remain, as with a row of null cells (",,,"), the
                // result is the empty string.
                string s1 = s.Replace(",", "").Trim();
                if (s1.Length == 0) s = "";
                return s;
            }
        }


        [Browsable(false)]
        public bool _Dirty
        {
            // Reports false whenever the grid is read-only and neither dragging nor dropping is
            // allowed, however the flag was set; otherwise it returns the stored flag.
            get
            {
                if (this.ReadOnly && !this.AllowDrag && !this.AllowDrop)
                {
                    return false;
                }
                else
                    return dirty;
            }
            set { dirty = value; }
        }

        [Browsable(false)]
        public TableHeaderList HeaderList
        {
            get { return headerList; }
            // Renumbers header positions before building columns. Headers with Pos 0 are first
            // given -1, -2, … in list order, n ends one below the last of these, and then positive
            // positions are shifted past them while non-positive ones are negated. Example:
            // [0,3,0,1] becomes [-1,3,-2,1] with n = -3, then [1,6,2,4]. After the sort, Pos is
            // rewritten as 0,1,2… in list order.
            set
            {
                headerList = value;
                if (headerList != null)
                {
                    int n = -1;
                    foreach (TableHeader th in headerList)
                    {
                        if (th.Pos == 0) th.Pos = n--;
                    }
                    foreach (TableHeader th in headerList)
                    {
                        if (th.Pos > 0) th.Pos -= n;
                        else th.Pos = -th.Pos;
                    }
                    headerList.Sort();
                    int i = 0;
                    foreach (TableHeader th in headerList)
                    {
                        th.Pos = i++;
                    }
                }
                // Runs even when the list is null; in that case only the grid columns are cleared,
                // plus the design-mode table reset.
                this.SetColumnProperties();
            }
        }

        [Browsable(false)]
        public string ActLng
        {
            set { actLng = value; }
        }

        [Browsable(false)]
        public System.Data.DataTable DataTbl
        {
            get { return dataTbl; }
        }

        [Browsable(false)]
        public bool TableIsEmpty
        {
            // True when the DataSource is not a DataTable or has no columns; a table with columns
            // but no rows is not empty.
            get
            {
                DataTable dt = this.DataSource as DataTable;
                if (dt == null) return true;
                else
                {
                    if (dt != null && dt.Columns.Count == 0) return true;
                    else return false;
                }
            }
        }

        [Browsable(false)]
        public int LastRow
        {
            get
            {
                // Gives the current row as a 1-based number, or -1 when there is no current cell.
                if (this.CurrentCell == null) return -1;
                else
                    return this.CurrentCell.RowIndex + 1;
            }
        }

        /// <summary>
        /// returns the last col, looking at the number of visible cols;
        /// </summary>
        [Browsable(false)]
        public int LastCol
        {
            // Returns a 1-based column number that counts only visible columns up to the current
            // one. Example: current column index 3 with column 1 hidden gives 3+1-1 = 3. With no
            // current cell it returns -1.
            get
            {
                if (this.CurrentCell == null) return -1;
                else
                {
                    Point currentCol = this.CurrentCellAddress;
                    if (currentCol.X == 0 && currentCol.Y == 0)
                    {
                        return currentCol.X + 1;
                    }
                    else
                    {
                        int colCount = currentCol.X + 1;
                        int invisibleCount = 0;
                        for (int i = 0; i < currentCol.X; i++)
                        {
                            if (!this.Columns[i].Visible) invisibleCount++;
                        }
                        colCount -= invisibleCount;
                        return colCount;
                    }
                }
            }
        }

        [Category("Behavior")]
        public bool AllowDrag
        {
            get { return allowDrag; }
            set { allowDrag = value; }
        }

        // use TableSelectionMode type instead of DataGridViewSelectionMode
        public new TableSelectionMode SelectionMode
        {
            get { return (TableSelectionMode)base.SelectionMode; }
            set { base.SelectionMode = (DataGridViewSelectionMode)value; }
        }

        public string CaptionText
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        public int CaptionHeight
        {
            get { return caption.Height; }
            // Only the height change repositions the caption at once; changing text, font or
            // alignment does not call SetCaption.
            set
            {
                caption.Height = value;
                this.SetCaption();
            }
        }

        public System.Drawing.ContentAlignment CaptionTextAlign
        {
            get { return caption.TextAlign; }
            set { caption.TextAlign = value; }
        }

        public Font CaptionFont
        {
            get { return caption.Font; }
            set { caption.Font = value; }
        }

        [TypeConverter(typeof(ColorContainerConverter))]
        public ColorContainer CaptionBackColor
        {
            get { return captionBackColor; }
            set { captionBackColor = value; }
        }

        [TypeConverter(typeof(ColorContainerConverter))]
        public ColorContainer CaptionForeColor
        {
            get
            {
                return captionForeColor;
            }
            set { captionForeColor = value; }
        }

        #region public methods

        /// <summary>
        /// Builds five headers with descriptors "$A" to "$E" (code points 65 to 69) and captions
        /// such as "Spalte 1 $A". Width, visibility and position keep the defaults of a new
        /// TableHeader.
        /// </summary>
        public TableHeaderList CreateColumnList()
        {
            TableHeaderList columnL = new TableHeaderList();
            {
                for (int i = 0; i < 5; i++)
                {
                    TableHeader header = new TableHeader();
                    header.Caption = new LanguageContainer();
                    header.Descriptor = "$" + char.ConvertFromUtf32(65 + i);
                    header.Caption.AllText = "Spalte " + (i + 1).ToString() + " " + header.Descriptor;
                    columnL.Add(header);
                }
            }
            return columnL;
        }

        /// <summary>
        /// Rebuilds the grid columns from headerList. In design mode it first resets dataTbl to one
        /// string column per non-empty descriptor, plus three sample rows whose cells hold
        /// i*1000+j, so row 1, column 2 holds "1002". This does not bind dataTbl; PublishDataTable
        /// does that.
        /// </summary>
        public void SetColumnProperties()
        {
            // Every grid column is removed first, so each call starts from an empty set of
            // columns.
            this.ClearTable();
            if (this.DesignMode)
            {
                this.ClearDataTable();
                for (int i = 0; i < headerList.Count; i++)
                {
                    TableHeader tableHeader = headerList[i] as TableHeader;
                    if (tableHeader != null && tableHeader.Descriptor.Length > 0)
                    {
                        DataColumn headerColumn = new DataColumn();
                        headerColumn.DataType = System.Type.GetType("System.String");
                        headerColumn.ColumnName = tableHeader.Descriptor;
                        this.dataTbl.Columns.Add(headerColumn);
                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    DataRow row = this.dataTbl.NewRow();
                    for (int j = 0; j < this.dataTbl.Columns.Count; j++)
                    {
                        row[j] = (i * 1000 + j).ToString();
                    }
                    this.dataTbl.Rows.Add(row);
                }
            }
            if (headerList != null)
            {
                DataGridViewColumn gridColumn;
                // Makes sure at least headerList.Count columns exist, reusing existing columns
                // below the last one and otherwise appending text box columns.
                for (int i = 0; i < headerList.Count; i++)
                {
                    if (i < this.Columns.Count - 1)
                    {
                        gridColumn = this.Columns[i];
                    }
                    else
                    {
                        gridColumn = new DataGridViewTextBoxColumn();
                        this.Columns.Add(gridColumn);
                    }
                }
                // Header i always configures grid column i. DataPropertyName links the column to
                // the table column named by the descriptor, which is what GetTableColumnIndex
                // later matches on.
                for (int i = 0; i < headerList.Count; i++)
                {
                    gridColumn = this.Columns[i];
                    gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    TableHeader tableHeader = headerList[i] as TableHeader;
                    gridColumn.Visible = tableHeader.Visible;
                    gridColumn.HeaderText = tableHeader.Caption.Text(actLng);
                    // A header width is applied only when auto sizing is off; otherwise the grid's
                    // sizing mode controls the widths.
                    if (this.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)
                    {
                        gridColumn.Width = tableHeader.Width;
                    }
                    gridColumn.DataPropertyName = tableHeader.Descriptor;
                    gridColumn.ReadOnly = tableHeader.RdO;
                    // A Pos beyond the number of columns is ignored, and the column keeps its
                    // current display index.
                    if (tableHeader.Pos < this.Columns.Count)
                    {
                        gridColumn.DisplayIndex = tableHeader.Pos;
                    }
                }
            }
        }

        /// <summary>
        /// Binds dataTbl as the DataSource with row-header resizing disabled during the assignment,
        /// then restores the mode the caller had set.
        /// </summary>
        public void PublishDataTable()
        {
            DataGridViewRowHeadersWidthSizeMode w = this.RowHeadersWidthSizeMode;
            this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DataSource = this.dataTbl;
            this.RowHeadersWidthSizeMode = w;
        }

        public void Clear()
        {
            ClearTable();
            ClearDataTable();
        }

        /// <summary>
        /// Removes only the grid columns; the table's data and columns stay as they are.
        /// </summary>
        public void ClearTable()
        {
            this.Columns.Clear();
        }

        /// <summary>
        /// The DataSource is released before the table's rows and columns are cleared. This also
        /// raises OnDataSourceChanged, which empties the copy buffers.
        /// </summary>
        public void ClearDataTable()
        {
            this.DataSource = null;
            this.dataTbl.Clear();
            this.dataTbl.Columns.Clear();
        }

        /// <summary>
        /// True only when r is past the row count. With 3 rows, IsLastRow(3) is false and
        /// IsLastRow(4) is true, so InsertNewRow accepts indices 0 to Count, and Count appends.
        /// </summary>
        public bool IsLastRow(int r)
        {
            return this.dataTbl.Rows.Count < r;
        }

        /// <summary>
        /// Returns the empty string when there is no current cell or its value is null.
        /// </summary>
        public string GetCurrentCellValue()
        {
            string val = "";
            if (this.CurrentCell != null && this.CurrentCell.Value != null) val = this.CurrentCell.Value.ToString();
            return val;
        }


        #endregion public methods

        #region private methods

        protected override void OnSelectionChanged(System.EventArgs e)
        {
            // Takes a fresh snapshot before base handlers run, so SelectionChanged subscribers
            // already see the new CurrentSelection.
            this.currentSelection = new TableSelection(this.SelectedCells, this.SelectedRows, this.SelectedColumns);
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Places the caption on the parent directly above the grid. It overlaps the grid by the
        /// border thickness (0, 1 or 2) and matches the grid's width and anchor. Example: Y = 100,
        /// height 25, Fixed3D gives a caption at Y = 77. Without a parent nothing happens.
        /// </summary>
        private void SetCaption()
        {
            if (this.Parent != null)
            {
                this.caption.BorderStyle = this.BorderStyle;
                int adjust = 0;
                switch (this.BorderStyle)
                {
                    case BorderStyle.None:
                        adjust = 0; break;
                    case BorderStyle.FixedSingle:
                        adjust = 1; break;
                    case BorderStyle.Fixed3D:
                        adjust = 2; break;
                }
                caption.Location = new Point(this.Location.X, this.Location.Y - caption.Height + adjust);
                caption.Size = new Size(this.Width, caption.Height);
                caption.Anchor = this.Anchor;
                // Layout is suspended so the move, resize and add or remove are applied together
                // in one layout pass.
                this.Parent.SuspendLayout();
                if (!this.Parent.Controls.Contains(this.caption))
                {
                    this.Parent.Controls.Add(this.caption);
                }
                // The caption is added above in any case, then taken off again when the grid is
                // hidden, so it is only on the parent while the grid is visible.
                if (this.Visible)
                {
                    if (!this.Parent.Controls.Contains(this.caption)) { this.Parent.Controls.Add(this.caption); }
                }
                else
                {
                    if (this.Parent.Controls.Contains(this.caption)) { this.Parent.Controls.Remove(this.caption); }
                }
                this.Parent.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Picks the focus or no-focus colors from the two ColorContainers according to whether the
        /// grid has focus.
        /// </summary>
        private void SetTitleFocusMarker()
        {
            this.caption.BackColor = this.Focused ? this.captionBackColor.FocusColor : this.captionBackColor.NoFocusColor;
            this.caption.ForeColor = this.Focused ? this.captionForeColor.FocusColor : this.captionForeColor.NoFocusColor;
        }

        /// <summary>
        /// Inserts an empty table row at index row, allowed for 0 to Count; a larger index does
        /// nothing. When clearCopy is true, the copy buffers are emptied first.
        /// </summary>
        private void InsertNewRow(int row, bool clearCopy)
        {
            if (!IsLastRow(row))
            {
                if (clearCopy) { ClearCopyBuffer(); }
                DataRow R = this.dataTbl.NewRow();
                this.dataTbl.Rows.InsertAt(R, row);
                dirty = true;
            }
        }

        /// <summary>
        /// Writes the same string into every column of the row.
        /// </summary>
        private void SetRowValues(int row, string s)
        {
            object[] objA = new object[this.dataTbl.Rows[row].ItemArray.Length];
            for (int i = 0; i < objA.Length; i++)
            {
                objA[i] = s;
            }
            this.SetRowValues(row, objA);
        }

        /// <summary>
        /// Any exception from the assignment, such as a value that does not fit a column type or a
        /// row index out of range, is swallowed, so a failed paste leaves no message.
        /// </summary>
        private void SetRowValues(int row, object[] objA)
        {
            try
            {
                this.dataTbl.Rows[row].ItemArray = objA;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts the grid column to a table column by name. It does nothing when the row or the
        /// column cannot be found, so out-of-range paste targets are skipped quietly.
        /// </summary>
        private void SetCellValue(int row, int col, string s)
        {
            int colIndex = GetTableColumnIndex(col);
            if (this.dataTbl.Rows.Count > row && colIndex >= 0 && this.dataTbl.Columns.Count > colIndex)
            {
                this.dataTbl.Rows[row][colIndex] = s;
            }
        }

        /// <summary>
        /// No bounds check: the row must exist and the grid column must be bound to a table column,
        /// otherwise the indexer throws.
        /// </summary>
        private string GetCellValue(int row, int col)
        {
            int colIndex = GetTableColumnIndex(col);
            DataRow R = this.dataTbl.Rows[row];
            return R[colIndex].ToString();
        }

        /// <summary>
        /// Grid and table column orders can differ, so the grid column's DataPropertyName is
        /// matched against the table's column names, case-sensitively. The first match wins, and -1
        /// means none was found.
        /// </summary>
        private int GetTableColumnIndex(int gridColumn)
        {
            int tableColumnIndex = -1;
            string prop = this.Columns[gridColumn].DataPropertyName;
            for (int i = 0; i < this.dataTbl.Columns.Count; i++)
            {
                string colName = this.dataTbl.Columns[i].ColumnName;
                if (prop == colName)
                {
                    tableColumnIndex = i; break;
                }
            }
            return tableColumnIndex;
        }

        /// <summary>
        /// Returns null for a row past the end, which PasteRowsFromRowBuffer checks on the first
        /// buffer entry.
        /// </summary>
        private object[] GetRowValues(int row)
        {
            if (row >= this.dataTbl.Rows.Count) return null;
            return this.dataTbl.Rows[row].ItemArray;
        }


        /// <summary>
        /// When rows are selected, it deletes RowCount rows. Each delete is at LowestRow, and every
        /// removal moves the later rows up, so a block of consecutive rows starting there is
        /// removed. Otherwise each selected cell is set to the empty string. The dirty flag is set
        /// even when nothing changed.
        /// </summary>
        private void DeleteSelectedCells()
        {
            if (this.currentSelection.RowCount > 0)
            {
                int n = this.currentSelection.RowCount;
                for (int j = 0; j < n; j++)
                {
                    this.DeleteRow(this.currentSelection.LowestRow);
                }
            }
            else if (this.currentSelection.CellCount > 0)
            {
                for (int k = 0; k < this.currentSelection.CellCount; k++)
                {
                    this.SetCellValue(this.currentSelection.RowIndex(k), this.currentSelection.ColIndex(k), "");
                }
            }
            this.dirty = true;
        }

        private void DeleteRow(int row)
        {
            if (this.dataTbl.Rows.Count > row)
            {
                this.dataTbl.Rows.RemoveAt(row);
            }
            dirty = true;
        }


        private void ClearCopyBuffer()
        {
            copySelection = null;
            rowBuffer = null;
        }

        /// <summary>
        /// Cell selections are kept as positions only, so pasting copies the values the cells hold
        /// at paste time; row selections are copied into rowBuffer at once. Both buffers are
        /// emptied first, so a refused copy leaves nothing to paste.
        /// </summary>
        private void Copy()
        {
            if (this.ReadOnly) return;
            ClearCopyBuffer();
            if (this.currentSelection == null) return;
            if (!this.currentSelection.IsJoining)
            {
                MessageBox.Show(this, "nonjoining cells !\n\nnicht angrenzende Zellen !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            switch (this.currentSelection.SelectionTyp)
            {
                case SelectionTyp.OneCell:
                    this.copySelection = this.currentSelection; break;
                case SelectionTyp.MoreCells:
                    this.copySelection = this.currentSelection; break;
                case SelectionTyp.OneRow:
                    this.CopySelectedRows(); break;
                case SelectionTyp.MoreRows:
                    this.CopySelectedRows(); break;
            }
        }

        /// <summary>
        /// Source and target shapes are matched: one copied cell can go to any target, several
        /// cells only to a cell area of the same shape, and buffered rows only to a single selected
        /// row, where they are inserted below it.
        /// </summary>
        private void Paste()
        {
            if (this.ReadOnly) return;
            if (this.currentSelection == null) return;
            if (this.copySelection != null)
            {
                switch (this.copySelection.SelectionTyp)
                {
                    case SelectionTyp.OneCell:
                        switch (this.currentSelection.SelectionTyp)
                        {
                            case SelectionTyp.OneCell:
                                this.CopyOneCellToOneCell(); break;
                            case SelectionTyp.MoreCells:
                                this.CopyOneCellToMoreCells(); break;
                            case SelectionTyp.OneRow:
                                this.CopyOneCellToOneRow(); break;
                            case SelectionTyp.MoreRows:
                                this.CopyOneCellToMoreRows(); break;
                        }
                        break;
                    case SelectionTyp.MoreCells:
                        switch (this.currentSelection.SelectionTyp)
                        {
                            case SelectionTyp.OneCell:
                            case SelectionTyp.OneRow:
                            case SelectionTyp.MoreRows:
                                break;
                            case SelectionTyp.MoreCells:
                                this.CopyMoreCellsToMoreCells(); break;
                        }
                        break;
                    case SelectionTyp.OneRow:
                        switch (this.currentSelection.SelectionTyp)
                        {
                            case SelectionTyp.OneCell:
                            case SelectionTyp.MoreCells:
                            case SelectionTyp.MoreRows:
                                break;
                            case SelectionTyp.OneRow:
                                this.PasteRowsFromRowBuffer(); break;
                        }
                        break;
                    case SelectionTyp.MoreRows:
                        switch (this.currentSelection.SelectionTyp)
                        {
                            case SelectionTyp.OneCell:
                            case SelectionTyp.MoreCells:
                            case SelectionTyp.MoreRows:
                                break;
                            case SelectionTyp.OneRow:
                                this.PasteRowsFromRowBuffer(); break;
                        }
                        break;
                }
            }
            else if (this.rowBuffer != null)
            {
                switch (this.currentSelection.SelectionTyp)
                {
                    case SelectionTyp.OneRow:
                        this.PasteRowsFromRowBuffer(); break;
                }
            }
        }

        private void CopyOneCellToOneCell()
        {
            // Copies the first cell of the copied selection into the first cell of the current
            // one.
            this.CopyOneCellToOneCell(this.copySelection.RowIndex(0), this.copySelection.ColIndex(0), this.currentSelection.RowIndex(0), this.currentSelection.ColIndex(0));
        }

        private void CopyOneCellToOneCell(int copyRow, int copyCol, int pasteRow, int pasteCol)
        {
            string s = this.GetCellValue(copyRow, copyCol);
            this.SetCellValue(pasteRow, pasteCol, s);
        }

        private void CopyOneCellToMoreCells()
        {
            for (int i = 0; i < this.currentSelection.CellCount; i++)
            {
                this.CopyOneCellToOneCell(this.copySelection.RowIndex(0), this.copySelection.ColIndex(0), this.currentSelection.RowIndex(i), this.currentSelection.ColIndex(i));
            }
        }

        private void CopyOneCellToOneRow()
        {
            this.CopyOneCellToOneRow(this.currentSelection.RowIndex(0));
        }

        /// <summary>
        /// Spreads one copied cell value across every column of the target row.
        /// </summary>
        private void CopyOneCellToOneRow(int row)
        {
            string s = this.GetCellValue(this.copySelection.RowIndex(0), this.copySelection.ColIndex(0));
            this.SetRowValues(row, s);
        }

        private void CopyOneCellToMoreRows()
        {
            for (int i = 0; i < this.currentSelection.RowCount; i++)
            {
                this.CopyOneCellToOneRow(this.currentSelection.RowIndex(i));
            }
        }

        /// <summary>
        /// Both areas must have the same cell count, column count and row count. Each cell keeps
        /// its offset relative to the anchor of the target area. Example: target RowIndex(0) = 5
        /// with RowOffs(0) = 1, and a source cell with RowOffs 2, goes to row 5-1+2 = 6.
        /// </summary>
        private void CopyMoreCellsToMoreCells()
        {
            if (this.copySelection.CellCount != this.currentSelection.CellCount ||
                 this.copySelection.CellCols != this.currentSelection.CellCols || this.copySelection.CellRows != this.currentSelection.CellRows)
            {
                MessageBox.Show(this, "different cell areas\n\nZellbereiche unterschiedlich !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            for (int i = 0; i < this.copySelection.CellCount; i++)
            {
                string s = this.GetCellValue(this.copySelection.RowIndex(i), this.copySelection.ColIndex(i));
                int r = this.currentSelection.RowIndex(0) - this.currentSelection.RowOffs(0) + this.copySelection.RowOffs(i);
                int c = this.currentSelection.ColIndex(0) - this.currentSelection.ColOffs(0) + this.copySelection.ColOffs(i);
                this.SetCellValue(r, c, s);
            }
        }


        /// <summary>
        /// Buffers the selected rows bottom-up: with LowestRow 2 and 3 rows, rowBuffer holds rows
        /// 4, 3 and 2. It then moves the current cell to column 0 of the lowest row and selects
        /// that row alone.
        /// </summary>
        private void CopySelectedRows()
        {
            int n = this.currentSelection.RowCount;
            int lowest = this.currentSelection.LowestRow;
            this.rowBuffer = new object[n];
            for (int i = 0; i < n; i++)
            {
                int row = this.currentSelection.LowestRow + n - 1 - i;
                this.rowBuffer[i] = this.GetRowValues(row);
            }
            // The arguments set the current cell without changing the anchor cell, with
            // validation, and not as a mouse click.
            this.SetCurrentCellAddressCore(0, lowest, false, true, false);
            this.SetSelectedRowCore(lowest, true);
        }

        private void PasteRowsFromRowBuffer()
        {
            // Needs a non-empty buffer; a null first entry means the copied rows were past the end
            // of the table.
            if (this.rowBuffer[0] != null)
            {
                int firstDisplayendRow = this.FirstDisplayedScrollingRowIndex;
                int row = this.currentSelection.RowIndex(0);
                // The row after the selected one must be a valid insert index (0 to Count), so
                // pasting below the last row still works.
                if (!this.IsLastRow(row + 1))
                {
                    this.ClearSelection();
                    // Each row is inserted at the same place, pushing the earlier ones down, so the
                    // bottom-up buffer is walked from its start to keep the block's order.
                    for (int i = 0; i < this.rowBuffer.Length; i++)
                    {
                        this.InsertNewRow(row + 1, false);
                        object[] objA = (object[])this.rowBuffer[i];
                        this.SetRowValues(row + 1, objA);
                    }
                    // Selects the last inserted row and puts the earlier scroll position back. The
                    // buffer is kept, so the same rows can be pasted again.
                    this.SetSelectedRowCore(row + this.rowBuffer.Length, true);
                    this.FirstDisplayedScrollingRowIndex = firstDisplayendRow;
                }
            }
        }

        /// <summary>
        /// Cut acts only on whole rows; a cell selection just empties the copy buffers.
        /// </summary>
        private void Cut()
        {
            if (this.ReadOnly) return;
            ClearCopyBuffer();
            if (this.currentSelection == null) return;
            if (!this.currentSelection.IsJoining)
            {
                MessageBox.Show(this, "nonjoining cells !\n\nnicht angrenzende Zellen !", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            switch (this.currentSelection.SelectionTyp)
            {
                case SelectionTyp.OneCell: break;
                case SelectionTyp.MoreCells: break;
                case SelectionTyp.OneRow:
                    this.CutSelectedRows(); break;
                case SelectionTyp.MoreRows:
                    this.CutSelectedRows(); break;
            }
        }

        /// <summary>
        /// Buffers the rows bottom-up, as CopySelectedRows does, then removes them by deleting at
        /// the lowest index once per row. Unlike DeleteRow, this does not set the dirty flag.
        /// </summary>
        private void CutSelectedRows()
        {
            int n = this.currentSelection.RowCount;
            int lowest = this.currentSelection.LowestRow;
            this.rowBuffer = new object[n];
            for (int i = 0; i < n; i++)
            {
                int row = this.currentSelection.LowestRow + n - 1 - i;
                this.rowBuffer[i] = this.GetRowValues(row);
            }
            for (int i = 0; i < n; i++)
            {
                this.dataTbl.Rows.RemoveAt(lowest);
            }
            this.SetCurrentCellAddressCore(0, lowest, false, true, false);
            this.SetSelectedRowCore(lowest, true);
        }

        /// <summary>
        /// Appends a copy of each dropped row to the DataTable this grid is bound to, taking the
        /// dragged rows from last to first. Values are matched by column position, so the target
        /// needs at least as many columns as the source rows.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs dea)
        {
            if (this.AllowDrop && dea.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
            {
                DataTable dataTable = this.DataSource as DataTable;
                if (dataTable != null)
                {
                    DataGridViewSelectedRowCollection rowColl = dea.Data.GetData(typeof(DataGridViewSelectedRowCollection)) as DataGridViewSelectedRowCollection;
                    if (rowColl != null)
                    {
                        for (int i = rowColl.Count - 1; i >= 0; i--)
                        {
                            DataGridViewRow R = rowColl[i];
                            DataRowView V = R.DataBoundItem as DataRowView;
                            DataRow D = V.Row;
                            DataRow newRow = dataTable.NewRow();
                            for (int j = 0; j < D.ItemArray.Length; j++)
                            {
                                newRow[j] = D[j];
                            }
                            dataTable.Rows.Add(newRow);
                        }
                        dirty = true;
                    }
                }
            }
            base.OnDragDrop(dea);
        }

        private void Table_DragOver(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Offers a copy effect only for a drag that carries a selected-row collection, matching
        /// what OnDragDrop accepts.
        /// </summary>
        protected override void OnDragOver(DragEventArgs dea)
        {
            if (this.AllowDrop && dea.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
            {
                dea.Effect = DragDropEffects.Copy;
            }
            base.OnDragOver(dea);
        }

        /// <summary>
        /// Moving the mouse with the right button held and rows selected starts a drag of the
        /// selected-row collection.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.AllowDrag && e.Button == MouseButtons.Right && this.SelectedRows != null && this.SelectedRows.Count > 0)
            {
                object V = this.SelectedRows;
                this.DoDragDrop(V, DragDropEffects.All);
            }
            base.OnMouseMove(e);
        }

        #endregion private methods

        #region event handler
        /// <summary>
        /// The caption is placed first. Columns are built the first time the grid becomes visible,
        /// when design mode and the parent are known.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.SetCaption();
            if (this.Visible && !_initialized)
            {
                SetColumnProperties();
                _initialized = true;
            }
        }

        protected override void OnBorderStyleChanged(EventArgs e)
        {
            this.SetCaption();
            base.OnBorderStyleChanged(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            this.SetCaption();
            base.OnLocationChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            this.SetCaption();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Takes the caption off the previous parent before SetCaption adds it to the new one, so
        /// no old parent keeps a stray label.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (lastParent != null)
            {
                lastParent.Controls.Remove(this.caption);
            }
            lastParent = this.Parent;
            this.SetCaption();
            base.OnParentChanged(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.SetTitleFocusMarker();
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.SetTitleFocusMarker();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Switches between the disabled and no-focus colors; focus colors come back with the next
        /// focus change.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            this.caption.BackColor = !this.Enabled ? captionBackColor.DisabledColor : captionBackColor.NoFocusColor;
            this.caption.ForeColor = !this.Enabled ? captionForeColor.DisabledColor : captionForeColor.NoFocusColor;
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// The buffered rows and cell positions refer to the old data, so they are dropped whenever
        /// the source changes.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            this.ClearCopyBuffer();
            base.OnDataSourceChanged(e);
        }

        /// <summary>
        /// Shows its own message before the base handling, which may also raise the DataError event
        /// or the grid's default dialog.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("invalid input \n\n Press <ESC>");
            base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            dirty = true;
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            dirty = true;
            base.OnCellValueChanged(e);
        }

        private void caption_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Reads the key message parameter through Util.KeyLParam and compares it with two fixed
        /// values that stand for MyKeys.Return and MyKeys.Enter; any other value leaves key
        /// unchanged.
        /// </summary>
        protected override bool ProcessKeyEventArgs(ref System.Windows.Forms.Message m)
        {
            int value = Util.KeyLParam(m);
            switch (value)
            {
                case 1835009: 
                    this.key = MyKeys.Return; 
                    break;
                case 18612225:
                    this.key = MyKeys.Enter;
                    break;
            }
            return base.ProcessKeyEventArgs(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Both recorded keys are marked handled, so the grid's own handling of them is
            // suppressed.
            if (this.key == MyKeys.Return || this.key == MyKeys.Enter)
            {
                e.Handled = true;
            }
            if (!this.ReadOnly)
            {
                // Return inserts an empty row below the single selected cell or row and selects
                // it. The limit r <= Count allows appending after the last row, and the copy
                // buffers are emptied by the insert.
                if (this.key == MyKeys.Return && this.AllowUserToAddRows)
                {
                    if (this.currentSelection != null && (this.currentSelection.SelectionTyp == SelectionTyp.OneCell || this.currentSelection.SelectionTyp == SelectionTyp.OneRow))
                    {
                        int r = this.SelectedCells[0].RowIndex + 1;
                        if (r <= this.dataTbl.Rows.Count)
                        {
                            this.ClearSelection();
                            this.InsertNewRow(r, true);
                            this.SetCurrentCellAddressCore(0, r, false, true, false);
                            this.SetSelectedRowCore(r, true);
                        }
                    }
                }
                // process key combinations here
                else if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.C:
                            this.Copy(); break;
                        case Keys.V:
                            this.Paste(); break;
                        case Keys.X:
                            this.Cut(); break;
                    }
                }
                // Checked separately from the branches above, so Delete works whether or not a
                // Control key was held. Cell clearing also requires AllowUserToDeleteRows.
                if (e.KeyCode == Keys.Delete && this.AllowUserToDeleteRows && this.currentSelection != null)
                {
                    this.DeleteSelectedCells();
                    this.ClearSelection();
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            if (this.key == MyKeys.Return || this.key == MyKeys.Enter)
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Resetting here ends the key state recorded by ProcessKeyEventArgs, so the next
            // keystroke starts unmarked.
            this.key = MyKeys.None;
            base.OnKeyUp(e);
        }


        #endregion event handler
    }

#pragma warning restore 108
}
