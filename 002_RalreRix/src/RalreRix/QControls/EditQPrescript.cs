/*
 * Edits a QPrescript in two linked grids. The upper grid shows one row per item from a KFields
 * table, and the lower grid shows the objects of whichever item row is current. Both grids are
 * bound to tables of dsQPre, where table 0 is KFields and table i + 1 holds the objects of KFields
 * row i, so every add or delete of an item row must keep that pairing. Setting QPrescript fills
 * the tables through QPrescriptToGrid, reading it rebuilds the items through GridToQPrescript, and
 * edits in either table raise DirtyChanged. There is a remark column for each language in lc, and
 * only the active language's column is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Util = CyveRio.DsgControls.Util;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
	/// <summary>
	/// Summary description for EditQPrescript.
	/// </summary>
	public class EditQPrescript : System.Windows.Forms.UserControl, IToolTip
	{
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing value of Dirty; any change in the tables sets it, whether or not DirtyChanged is
        /// raised.
        /// </summary>
        private bool dirty = false;
        private System.Windows.Forms.Button btmAutoSize;
        private System.Windows.Forms.Panel pnlKField;
        private System.Windows.Forms.Panel pnlObject;

        public delegate void DirtyChangeHandler(bool dirty);
        /// <summary>
        /// Subscribers of DirtyChanged, kept in a private delegate so OnDirtyChanged can check it
        /// for null before calling it.
        /// </summary>
        private DirtyChangeHandler bk;
        public event DirtyChangeHandler DirtyChanged
        {
            add { bk += value; }
            remove { bk -= value; }
        }
        private void OnDirtyChanged(bool d)
        {
            // stopDirty is true while QPrescriptToGrid fills the tables, so loading raises no
            // DirtyChanged; the dirty field itself is still assigned.
            if (stopDirty == false)
            {
                if (bk != null)
                {
                    bk(d);
                }
            }
        }

        /// <summary>
        /// Tables here are added and removed only by position, so their order is the only link
        /// between an item row and its objects table.
        /// </summary>
        private System.Data.DataSet dsQPre;
        private System.Windows.Forms.DataGrid dataGrid1;
        /// <summary>
        /// Rebuilt by CreateDataGridTableStylesKFields each time the KFields table is recreated;
        /// Util_ActiveLngChanged walks its columns to change headers and widths.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle tsKFields;
        /// <summary>
        /// Null until the objects grid is first bound, which Util_ActiveLngChanged checks before
        /// use.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle tsObjects;
        private System.Windows.Forms.DataGridCell lastCell1;
        /// <summary>
        /// KFields index whose objects dataGrid2 shows; -1 forces the next current-cell change to
        /// rebind dataGrid2.
        /// </summary>
        private int idxLastRow = -1;
        /// <summary>
        /// KFields table index of the row being deleted, taken before it leaves the table.
        /// </summary>
        private int idxDeleted = -1;
        private System.Windows.Forms.DataGrid dataGrid2;

        /// <summary>
        /// Its keys decide how many remark columns follow column 8, and every method that maps
        /// columns to items walks them in the same key order, so column 9 + k belongs to key k.
        /// </summary>
        private CyveRio.DsgControls.LanguageContainer lc =
            new CyveRio.DsgControls.LanguageContainer();

        private QPrescript qPrescript;



        /// <summary>
        /// A width of zero or less falls back to 600. The KFields table and its style are created
        /// here, so dsQPre.Tables[0] exists before any QPrescript is set, and Dispose reads that
        /// table.
        /// </summary>
        public EditQPrescript(int width)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            Width = (width > 0 ? width : 600);

            dsQPre = new DataSet();

            System.Data.DataTable dtK = CreateKFieldsTable();
            dataGrid1.DataSource = dtK;
            dataGrid1.TableStyles.Clear();
            dataGrid1.TableStyles.Add(CreateDataGridTableStylesKFields(dtK));

            // Util raises these static events when the language changes; Dispose removes both
            // handlers.
            Util.BeforeActiveLngChanged += Util_BeforeActiveLngChanged;
            Util.ActiveLngChanged += Util_ActiveLngChanged;

            SizeChanged += EditQPrescript_SizeChanged;
        }

        public System.Windows.Forms.ToolTip toolTip
        {
            get { return toolTip1; }
            set { toolTip1 = value; }
        }

        /// <summary>
        /// The setter calls OnDirtyChanged even when the value does not change.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            set 
            {
                dirty = value;
                OnDirtyChanged(dirty);
            }
        }

        public string QdsName
        {
            get { return qPrescript.QdsName; }
        }

        /// <summary>
        /// Returns the object as last set or read, without pulling edits out of the grids; the
        /// QPrescript getter does that.
        /// </summary>
        public QPrescript GetQPrescript()
        {
            return qPrescript;
        }

        public QPrescript QPrescript
        {
            get 
            {
                // Reading the property rebuilds qPrescript's Items from the tables, so a
                // QPrescript must have been set first.
                GridToQPrescript();
                return qPrescript;
            }
            set 
            {
                qPrescript = value;
                QPrescriptToGrid();

                // Puts the cursor on the first row after loading.
                dataGrid1.CurrentRowIndex = 0;
            }
        }

        /// <summary>
        /// Replaces qPrescript.Items with one item per KFields row, in table order rather than the
        /// grid's sort order, and takes each item's objects from the table at index row + 1.
        /// </summary>
        private void GridToQPrescript()
        {
            //Causes last cell to be updated
            // The row is kept within the grid's rows: Mono's grid does not clamp it and throws.
            dataGrid1.CurrentCell=new DataGridCell(Math.Max(0, Math.Min(dataGrid1.VisibleRowCount, dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count - 1)), 0);

            // Items are rebuilt from scratch, so each item holds only the values the columns
            // carry.
            qPrescript.Items.Clear();
            for (int i = 0; i < dsQPre.Tables["KFields"].Rows.Count; i++)
            {
                DataRow drK = dsQPre.Tables["KFields"].Rows[i];

                QPrescriptItem qi = new QPrescriptItem();

                // Columns 0 to 8 map one to one to these fields; DBNull cells become empty strings
                // through ToString.
                qi.KF_String = drK[0].ToString();
                qi.InUse = drK[1].ToString();
                qi.Free = drK[2].ToString();
                qi.Assign = drK[3].ToString();
                qi.IsId = drK[4].ToString();
                qi.Length = drK[5].ToString();
                qi.FieldTyp = drK[6].ToString();
                qi.Qlength = drK[7].ToString();
                qi.Cat = drK[8].ToString();

                int j = 9;//idx of first remark col
                int k;
                string lng;
                for (k = 0; k < lc.Count; k++)
                {
                    lng = (string)lc.GetKey(k);
                    qi.Lc[lng] = drK[j + k].ToString();
                }

                qi.Objects.Clear();
                // This row's objects table must already exist; QPrescriptItemObjectsToGrid creates
                // it the first time the row becomes current.
                DataTable dt = dsQPre.Tables[i + 1];
                for (int j1 = 0; j1 < dt.Rows.Count; j1++)
                {
                    DataRow dr = dt.Rows[j1]; ;
                    QPrescriptItemObject qo = new QPrescriptItemObject();
                    qo.Typ = dr[0].ToString();
                    qo.Name = dr[1].ToString();
                    qo.Dsc = dr[2].ToString();
                    qo.Tag = dr[3].ToString();
                    qi.Objects.Add(qo);
                }
                qPrescript.Items.Add(qi);
            }
        }

        /// <summary>
        /// Replaces all tables with a fresh KFields table and one objects table per item, in item
        /// order, then reapplies the language settings and the column widths.
        /// </summary>
        private void QPrescriptToGrid()
        {
            // Holds back DirtyChanged while the new rows are added.
            stopDirty = true;
            // The old objects table is gone, so the next cell change must rebind dataGrid2, even
            // for row 0.
            idxLastRow = -1;
            dsQPre.Tables.Clear();
            DataTable dt2 = CreateKFieldsTable();
            dataGrid1.DataSource = dt2;
            dataGrid1.TableStyles.Clear();
            dataGrid1.TableStyles.Add(CreateDataGridTableStylesKFields(dt2));

            if (qPrescript != null  && qPrescript.Items.Count > 0)
            {
                QPrescriptItem qi;
                for (int i1 = 0; i1 < qPrescript.Items.Count; i1++)
                {
                    qi = qPrescript.Items[i1] as QPrescriptItem;

                    // NewRow fires TableNewRow, which sets the flag columns to 0; the values below
                    // overwrite them.
                    DataRow dr2 = dt2.NewRow();
                    dr2[0] = qi.KF_String;
                    dr2[1] = qi.InUse;
                    dr2[2] = qi.Free;
                    dr2[3] = qi.Assign;
                    dr2[4] = qi.IsId;
                    dr2[5] = qi.Length;
                    dr2[6] = qi.FieldTyp;
                    dr2[7] = qi.Qlength;
                    dr2[8] = qi.Cat;

                    int j = 9;//idx of first remark col
                    int k;
                    string lng;
                    for (k = 0; k < lc.Count; k++)
                    {
                        lng = (string)lc.GetKey(k);
                        dr2[j + k] = qi.Lc[lng];
                    }

                    dt2.Rows.Add(dr2);

                    // Created even for an item with no objects: CreateObjectsTable appends it to
                    // dsQPre right after this item's KFields row is added, which keeps the
                    // pairing.
                    DataTable dt = CreateObjectsTable();

                    foreach (Object o in qi.Objects)
                    {
                        QPrescriptItemObject qo = (QPrescriptItemObject)o;
                        // Null entries are skipped and do not reach the table.
                        if (qo != null)
                        {
                            DataRow dr = dt.NewRow();
                            dr[0] = qo.Typ;
                            dr[1] = qo.Name;
                            dr[2] = qo.Dsc;
                            dr[3] = qo.Tag;

                            dt.Rows.Add(dr);
                        }
                    }
                }
            }

            stopDirty = false;

            // Calls the handler directly so the remark columns of the new table style are sized
            // for the current language.
            Util_ActiveLngChanged(Util.ActiveLng);

            AutoSizeTable(dataGrid1);

            try
            {
                // Moving to column 1 and back makes the current cell really change, so
                // CurrentCellChanged fires and binds dataGrid2 to row 0's objects; any exception
                // from this positioning is ignored.
                dataGrid1.CurrentCell = new DataGridCell(0, 1);
                dataGrid1.CurrentCell = new DataGridCell(0, 0);
                dataGrid1.CurrentRowIndex = 0;
            }
            catch
            { }
        }

        /// <summary>
        /// Binds dataGrid2 to the objects table of KFields index idx, creating empty tables until
        /// that one exists. For example, with three KFields rows dsQPre holds four tables, and a
        /// new row at index 3 needs a fifth, so one table is added. Each call adds the change
        /// handlers to the bound table.
        /// </summary>
        private void QPrescriptItemObjectsToGrid(int idx)
        {
            while (dsQPre.Tables.Count <= idx + 1)
            {
                CreateObjectsTable();
            }

            DataTable dt = dsQPre.Tables[idx + 1];

            dataGrid2.DataSource = dt;
            dataGrid2.TableStyles.Clear();
            dataGrid2.TableStyles.Add(CreateDataGridTableStylesObjects(dt));

            dt.RowChanged +=
                new DataRowChangeEventHandler(dtObjects_RowChanged);
            dt.ColumnChanged +=
                new DataColumnChangeEventHandler(dtObjects_ColumnChanged);

            AutoSizeTable(dataGrid2);
        }

        /// <summary>
        /// The column order matches the indices used by GridToQPrescript, QPrescriptToGrid and the
        /// objects style. The table is appended to dsQPre, so its position depends on when it is
        /// created.
        /// </summary>
        private DataTable CreateObjectsTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("QPreTyp");
            dt.Columns.Add("QPreName");
            dt.Columns.Add("QPreDsc");
            dt.Columns.Add("QPreTag"); //1,2 etc

            dsQPre.Tables.Add(dt);

            return dt;
        }

        /// <summary>
        /// No column type is given, so every column holds strings. Columns 0 to 8 are fixed, and
        /// one remark column for each lc key follows from index 9.
        /// </summary>
        private DataTable CreateKFieldsTable()
        {
            DataTable dt = new DataTable("KFields");
            dt.Columns.Add("QPreKFString");
            dt.Columns.Add("QPreInUse");
            dt.Columns.Add("QPreFree");
            dt.Columns.Add("QPreAssign");
            dt.Columns.Add("QPreIsId");
            dt.Columns.Add("QPreLength");
            dt.Columns.Add("QPreFieldTyp");
            dt.Columns.Add("QPreQLength");
            dt.Columns.Add("QPreCat");

            for (int i = 0; i < lc.Count; i++)
            {
                string key = (string)lc.GetKey(i);
                dt.Columns.Add("QPreRemarks_" + key);
            }

            //kfields table events
            dt.TableNewRow +=
                new DataTableNewRowEventHandler(dtKFields_TableNewRow);
            // RowDeleting records the row's index while the row is still in Rows, and RowDeleted
            // uses that index to remove the matching objects table.
            dt.RowDeleting +=
                new DataRowChangeEventHandler(dtKFields_RowDeleting);
            dt.RowDeleted +=
                new DataRowChangeEventHandler(dtKFields_RowDeleted);
            dt.RowChanged +=
                new DataRowChangeEventHandler(dtKFields_RowChanged);
            dt.ColumnChanged +=
                new DataColumnChangeEventHandler(dtKFields_ColumnChanged);

            // This is the first table added after Tables.Clear or after the DataSet is created, so
            // KFields is table 0.
            dsQPre.Tables.Add(dt);

            return dt;
        }

        private void Util_BeforeActiveLngChanged(string lng)
        {
        }

        /// <summary>
        /// Shows only the remark column whose name ends with the active language key, at width 80,
        /// and sets width 0 on the others, which AutoSizeCol then leaves hidden. Every remark
        /// column gets the same translated header; other headers are translated from the column
        /// name.
        /// </summary>
        private void Util_ActiveLngChanged(string lng)
        {
            //change language
            foreach (DataGridColumnStyle col in tsKFields.GridColumnStyles)
            {
                string nam = col.MappingName;
                if (nam.StartsWith("QPreRemarks"))
                {
                    if (nam.EndsWith(lng))
                    {
                        col.Width = 80;
                    }
                    else
                    {
                        col.Width = 0;
                    }
                    col.HeaderText = Util.GetLng("QPreRemarks");
                }
                else
                {
                    col.HeaderText = Util.GetLng(nam);
                }
            }

            if (tsObjects != null)
            {
                foreach (DataGridColumnStyle col in tsObjects.GridColumnStyles)
                {
                    string nam = col.MappingName;
                    col.HeaderText = Util.GetLng(nam);
                }
            }

            AutoSizeTable(dataGrid1);
            AutoSizeTable(dataGrid2);
        }

        /// <summary>
        /// The KFields panel takes two thirds of the height less 50, and the objects panel starts
        /// 20 below it and ends 20 above the bottom. With Height 388: 2 * 388 / 3 - 50 = 208, so
        /// pnlObject.Top = 42 + 208 + 20 = 270 and its height is 388 - 270 - 20 = 98.
        /// </summary>
        private void EditQPrescript_SizeChanged(object sender, System.EventArgs e)
        {
            pnlKField.Height = 2 * Height / 3 - 50;
            pnlObject.Top = pnlKField.Top + pnlKField.Height + 20;
            pnlObject.Height = (Height - (pnlKField.Top + pnlKField.Height + 20)) - 20;
        }

        /// <summary>
        /// The grid uses this style only while MappingName equals the table name. Columns 1, 2 and
        /// 4 are check boxes and the rest are text boxes, followed by one remark column per lc key.
        /// </summary>
        private DataGridTableStyle CreateDataGridTableStylesKFields(System.Data.DataTable dt)
        {
            tsKFields = new DataGridTableStyle();
            tsKFields.AllowSorting = true;
            tsKFields.MappingName = dt.TableName;

            tsKFields.SelectionBackColor = System.Drawing.Color.LightGray;
            tsKFields.SelectionForeColor = System.Drawing.Color.DarkGreen;


            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreKFString", dt, 0));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridBoolCol("QPreInUse", dt, 1));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridBoolCol("QPreFree", dt, 2));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreAssign", dt, 3));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridBoolCol("QPreIsId", dt, 4));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreLength", dt, 5));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreFieldTyp", dt, 6));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreQLength", dt, 7));
            tsKFields.GridColumnStyles.Add(
                CreateDataGridCol("QPreCat", dt, 8));


            int j = 9;
            int k;
            for (k = 0; k < lc.Count; k++)
            {
                string lng = (string)lc.GetKey(k);
                tsKFields.GridColumnStyles.Add(
                    CreateDataGridCol("QPreRemarks_" + lng, dt, j + k));
            }

            return tsKFields;
        }

        private DataGridTableStyle CreateDataGridTableStylesObjects(System.Data.DataTable dt)
        {
            tsObjects = new DataGridTableStyle();
            tsObjects.AllowSorting = false;
            tsObjects.MappingName = dt.TableName;

            tsObjects.SelectionBackColor = System.Drawing.Color.LightGray;
            tsObjects.SelectionForeColor = System.Drawing.Color.DarkGreen;

            tsObjects.GridColumnStyles.Add(
                CreateDataGridCol("QPreTyp", dt, 0));
            tsObjects.GridColumnStyles.Add(
                CreateDataGridCol("QPreName", dt, 1));
            tsObjects.GridColumnStyles.Add(
                CreateDataGridCol("QPreDsc", dt, 2));
            tsObjects.GridColumnStyles.Add(
                CreateDataGridCol("QPreTag", dt, 3));

            return tsObjects;
        }

        /// <summary>
        /// All remark columns get the QPreRemarks header; other headers come from Util.GetLng on
        /// the name. Empty NullText makes DBNull cells show blank.
        /// </summary>
        private DataGridTextBoxColumn CreateDataGridCol(
            string nam, DataTable dt, int col)
        {
            DataGridTextBoxColumn g = new DataGridTextBoxColumn();

            if (nam.StartsWith("QPreRemarks"))
            {
                g.HeaderText = Util.GetLng("QPreRemarks");
            }
            else
            {
                g.HeaderText = Util.GetLng(nam);
            }
            g.NullText = "";

            DataColumn dc = dt.Columns[col];
            g.MappingName = dc.ColumnName;

            if (nam == "Id")
            {
                g.Width = 0; // invisible
            }

            return g;
        }

        /// <summary>
        /// Check box column that stores "1" and "0" in the string column; with AllowNull false it
        /// has only two states.
        /// </summary>
        private DataGridBoolColumn CreateDataGridBoolCol(
            string nam, DataTable dt, int col)
        {
            DataGridBoolColumn g = new DataGridBoolColumn();

            g.HeaderText = Util.GetLng(nam);
            g.AllowNull = false;
            g.TrueValue = "1";
            g.FalseValue = "0";

            DataColumn dc = dt.Columns[col];
            g.MappingName = dc.ColumnName;

            return g;
        }

        //KFields - event handlers
        private void dtKFields_RowChanged(
            object sender, DataRowChangeEventArgs e)
        {
            Dirty = true;
        }

        private void dtKFields_ColumnChanged(
            object sender, DataColumnChangeEventArgs e)
        {
            Dirty = true;
        }
        
        /// <summary>
        /// Gives a new row "0" in InUse, Free and IsId, so its check boxes start unchecked and
        /// match FalseValue instead of holding null.
        /// </summary>
        private void dtKFields_TableNewRow(
            object sender, DataTableNewRowEventArgs e)
        {
            DataRow dr = e.Row;
            dr[1] = 0; //InUse = false
            dr[2] = 0; //Free = false
            dr[4] = 0; //Id = false
        }

        private void dtKFields_RowDeleting(
            object sender, DataRowChangeEventArgs e)
        {
            idxDeleted = ((DataTable)sender).Rows.IndexOf(e.Row);
        }

        /// <summary>
        /// Removes the objects table at the deleted row's index + 1, so the later tables shift down
        /// with their rows. For example, deleting row 1 of three removes table 2, and the objects
        /// of the former row 2 move from table 3 to table 2, matching its new index 1.
        /// </summary>
        private void dtKFields_RowDeleted(
            object sender, DataRowChangeEventArgs e)
        {
            int i = dataGrid1.CurrentRowIndex;
            dsQPre.Tables.RemoveAt(idxDeleted + 1);
            idxLastRow = -1; //the grid was removed from datagrid
            // Moving to column 1 and then 0 on the same row forces CurrentCellChanged, which
            // rebinds dataGrid2 because idxLastRow is -1.
            dataGrid1.CurrentCell = new System.Windows.Forms.DataGridCell(i, 1);
            dataGrid1.CurrentCell = new System.Windows.Forms.DataGridCell(i, 0);
            Dirty = true;
        }

        private void dtObjects_RowChanged(
            object sender, DataRowChangeEventArgs e)
        {
            Dirty = true;
        }

        private void dtObjects_ColumnChanged(
            object sender, DataColumnChangeEventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Loops over the DataTable's columns; for both tables this equals the number of styled
        /// columns.
        /// </summary>
        private void AutoSizeTable(System.Windows.Forms.DataGrid dg)
        {
            if (dg.DataSource != null)
            {
                int cols = ((DataTable)dg.DataSource).Columns.Count;

                for (int c = 0; c < cols; c++)
                {
                    AutoSizeCol(dg, c);
                }
            }
        }

        private void AutoSizeCols(System.Windows.Forms.DataGrid dg, int start, int finish)
        {
            for (int c = start; c <= finish; c++)
            {
                AutoSizeCol(dg, c);
            }
        }

        /// <summary>
        /// Width is the larger of the header (at least 60) and each cell's text, plus 10, and
        /// MeasureString is given a width of 200, at which longer text wraps. For example, a 45 px
        /// header starts w at 60, a 130 px cell raises it to 130, and the width becomes 140. Any
        /// exception leaves the width unchanged.
        /// </summary>
        private void AutoSizeCol(System.Windows.Forms.DataGrid dg, int col)
        {
            //if not visible leave width at zero
            if (dg.TableStyles[0].GridColumnStyles[col].Width != 0)
            {
                try
                {
                    float w = 50;
                    int rows = ((DataTable)dg.DataSource).Rows.Count;

                    System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(dataGrid1.Handle);
                    string hdr = dg.TableStyles[0].GridColumnStyles[col].HeaderText;
                    w = System.Math.Max(g.MeasureString(hdr, dg.Font, 200).Width, 60);
                    for (int r = 0; r < rows; r++)
                    {
                        System.Drawing.SizeF sz = g.MeasureString(dg[r, col].ToString(), dg.Font, 200);
                        if (sz.Width > w)
                        {
                            w = sz.Width;
                        }
                    }

                    g.Dispose();

                    dg.TableStyles[0].GridColumnStyles[col].Width = (int)w + 10;
                }
                catch { }
            }
        }

        /// <summary>
        /// Invalidate repaints the grids so the new widths show.
        /// </summary>
        private void btmAutoSize_Click(object sender, System.EventArgs e)
        {
            AutoSizeTable(dataGrid1);
            AutoSizeTable(dataGrid2);

            dataGrid1.Invalidate();
            dataGrid2.Invalidate();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

            //kfields table events
            DataTable dt = dsQPre.Tables[0];
            // Tables[0] is the current KFields table. Handlers are removed by matching target and
            // method, so new delegate instances remove the ones added earlier.
            dt.TableNewRow -=
                new DataTableNewRowEventHandler(dtKFields_TableNewRow);
            dt.RowDeleting -=
                new DataRowChangeEventHandler(dtKFields_RowDeleting);
            dt.RowDeleted -=
                new DataRowChangeEventHandler(dtKFields_RowDeleted);
            dt.RowChanged -=
                new DataRowChangeEventHandler(dtKFields_RowChanged);

            // Util's events are static and would keep this control reachable after disposal if the
            // handlers stayed attached.
            Util.BeforeActiveLngChanged -= Util_BeforeActiveLngChanged;
            Util.ActiveLngChanged -= Util_ActiveLngChanged;
            SizeChanged -= EditQPrescript_SizeChanged;

            base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btmAutoSize = new System.Windows.Forms.Button();
            this.pnlKField = new System.Windows.Forms.Panel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.pnlObject = new System.Windows.Forms.Panel();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.pnlKField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.pnlObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // btmAutoSize
            // 
            this.btmAutoSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btmAutoSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmAutoSize.Location = new System.Drawing.Point(720, 15);
            this.btmAutoSize.Name = "btmAutoSize";
            this.btmAutoSize.Size = new System.Drawing.Size(72, 21);
            this.btmAutoSize.TabIndex = 118;
            this.btmAutoSize.Text = "AutoSize";
            this.toolTip1.SetToolTip(this.btmAutoSize, "change the size of the column width");
            this.btmAutoSize.Click += new System.EventHandler(this.btmAutoSize_Click);
            // 
            // pnlKField
            // 
            this.pnlKField.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right))));
            this.pnlKField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlKField.Controls.Add(this.dataGrid1);
            this.pnlKField.Location = new System.Drawing.Point(18, 42);
            this.pnlKField.Name = "pnlKField";
            this.pnlKField.Size = new System.Drawing.Size(774, 143);
            this.pnlKField.TabIndex = 119;
            // 
            // dataGrid1
            // 
            this.dataGrid1.AlternatingBackColor = System.Drawing.Color.GhostWhite;
            this.dataGrid1.BackColor = System.Drawing.Color.GhostWhite;
            this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
            this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGrid1.CaptionBackColor = System.Drawing.Color.LimeGreen;
            this.dataGrid1.CaptionFont = new System.Drawing.Font("Tahoma", 9.75F);
            this.dataGrid1.CaptionForeColor = System.Drawing.Color.White;
            this.dataGrid1.CaptionText = "QPrescript";
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.FlatMode = true;
            this.dataGrid1.Font = new System.Drawing.Font("Tahoma", 10F);
            this.dataGrid1.ForeColor = System.Drawing.Color.Black;
            this.dataGrid1.GridLineColor = System.Drawing.Color.DarkGray;
            this.dataGrid1.HeaderBackColor = System.Drawing.Color.Gainsboro;
            this.dataGrid1.HeaderFont = new System.Drawing.Font("Tahoma", 9F);
            this.dataGrid1.HeaderForeColor = System.Drawing.Color.Black;
            this.dataGrid1.LinkColor = System.Drawing.Color.Teal;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ParentRowsBackColor = System.Drawing.Color.Lavender;
            this.dataGrid1.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
            this.dataGrid1.PreferredColumnWidth = 120;
            this.dataGrid1.SelectionBackColor = System.Drawing.Color.ForestGreen;
            this.dataGrid1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGrid1.Size = new System.Drawing.Size(772, 141);
            this.dataGrid1.TabIndex = 120;
            this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
            // 
            // pnlObject
            // 
            this.pnlObject.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.pnlObject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlObject.Controls.Add(this.dataGrid2);
            this.pnlObject.Location = new System.Drawing.Point(18, 203);
            this.pnlObject.Name = "pnlObject";
            this.pnlObject.Size = new System.Drawing.Size(460, 162);
            this.pnlObject.TabIndex = 120;
            // 
            // dataGrid2
            // 
            this.dataGrid2.AlternatingBackColor = System.Drawing.Color.GhostWhite;
            this.dataGrid2.BackColor = System.Drawing.Color.GhostWhite;
            this.dataGrid2.BackgroundColor = System.Drawing.Color.White;
            this.dataGrid2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGrid2.CaptionBackColor = System.Drawing.Color.ForestGreen;
            this.dataGrid2.CaptionFont = new System.Drawing.Font("Tahoma", 9.75F);
            this.dataGrid2.CaptionForeColor = System.Drawing.Color.White;
            this.dataGrid2.CaptionText = "Objects";
            this.dataGrid2.DataMember = "";
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid2.FlatMode = true;
            this.dataGrid2.Font = new System.Drawing.Font("Tahoma", 10F);
            this.dataGrid2.ForeColor = System.Drawing.Color.Black;
            this.dataGrid2.GridLineColor = System.Drawing.Color.DarkGray;
            this.dataGrid2.HeaderBackColor = System.Drawing.Color.Gainsboro;
            this.dataGrid2.HeaderFont = new System.Drawing.Font("Tahoma", 9F);
            this.dataGrid2.HeaderForeColor = System.Drawing.Color.Black;
            this.dataGrid2.LinkColor = System.Drawing.Color.Teal;
            this.dataGrid2.Location = new System.Drawing.Point(0, 0);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.ParentRowsBackColor = System.Drawing.Color.Lavender;
            this.dataGrid2.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
            this.dataGrid2.PreferredColumnWidth = 120;
            this.dataGrid2.SelectionBackColor = System.Drawing.Color.ForestGreen;
            this.dataGrid2.SelectionForeColor = System.Drawing.Color.White;
            this.dataGrid2.Size = new System.Drawing.Size(458, 160);
            this.dataGrid2.TabIndex = 121;
            // 
            // EditQPrescript
            // 
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.pnlObject);
            this.Controls.Add(this.btmAutoSize);
            this.Controls.Add(this.pnlKField);
            this.Name = "EditQPrescript";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(810, 388);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.pnlKField.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.pnlObject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).EndInit();
            this.ResumeLayout(false);

}
		#endregion

        /// <summary>
        /// Compares KFString values case-insensitively through ToUpper, so "abc" and "ABC" count as
        /// duplicates. At the first repeat it moves the cursor to that row, shows a message and
        /// returns false; otherwise it returns true.
        /// </summary>
        public bool CheckInputs()
        {
            bool ret = true;

            //no duplicate KFString allowed
            DataRow dr;
            string str;
            Hashtable ht = new Hashtable();
            for (int i = 0; i < dsQPre.Tables["KFields"].Rows.Count; i++)
            {
                dr = dsQPre.Tables["KFields"].Rows[i];
                str = dr[0].ToString().ToUpper();
                if (ht.ContainsKey(str))
                {
                    // Stops dataGrid1_CurrentCellChanged from acting on this move, which would
                    // otherwise call CheckInputs again and repeat the message.
                    stopCellChanged = true;
                    dataGrid1.CurrentCell = new DataGridCell(i, 0);
                    stopCellChanged = false;
                    MessageBox.Show(Util.GetLng("duplicates not allowed"));
                    return false;
                }
                else
                {
                    ht.Add(str,null);
                }
            }

            return ret;
        }

        private bool stopDirty = false; //between Obj & Prod
        private bool stopCellChanged = false;
        /// <summary>
        /// Rebinds dataGrid2 only when the KFields index changes, so moving between columns of one
        /// row keeps the same objects grid; duplicates are checked on every cell change.
        /// </summary>
        private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
        {
            if (stopCellChanged == false)
            {
                int idx = CurrentKFieldIndex();
                if (idxLastRow != idx)
                {
                    idxLastRow = idx;
                    QPrescriptItemObjectsToGrid(idx);
                }
                CheckInputs();
            }

            lastCell1 = dataGrid1.CurrentCell;
        }

        /// <summary>
        /// Maps the current grid row, which may be sorted, to its index in the KFields table. A
        /// row not yet in the table maps to the end of the table.
        /// </summary>
        private int CurrentKFieldIndex()
        {
            DataTable dt = (DataTable)dataGrid1.DataSource;
            int i = dataGrid1.CurrentRowIndex;
            if (i >= 0 && i < dt.DefaultView.Count)
            {
                // A sorted view orders rows differently, so the view row is looked up in Rows. An
                // added row not yet in Rows gives -1, which is mapped to Rows.Count, and an index
                // outside the view is returned unchanged.
                int r = dt.Rows.IndexOf(dt.DefaultView[i].Row);
                return (r >= 0 ? r : dt.Rows.Count);
            }
            return i;
        }
	}
}
