/*
 * Edits a QKey's items in a DataGrid bound to a private DataTable that has five fixed columns
 * followed by one remarks column per LanguageContainer key. Setting QKey fills the rows from its
 * items while dirty notifications are muted. Reading QKey rebuilds the held object's item list
 * from the rows. Row edits set Dirty, which raises DirtyChanged. Util language events show only
 * the active language's remarks column and relabel headers, and widths are then recomputed from
 * the text. The table columns, the column styles and both copy loops all rely on the same column
 * positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CyveRio.DsgControls;
using System.Collections;
using System.Runtime.CompilerServices;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls {
	public class EditQKey : UserControl, IToolTip {

		public delegate void DirtyChangeHandler(bool dirty);

		#region Constructors
		public EditQKey(int width) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.Width = width > 0 ? width : 600;

			// Columns 0 to 4 are fixed, and the remarks columns start at index 5 in
			// LanguageContainer key order, so with two keys a row has seven columns.
			dtItems = new DataTable();
			dtItems.Columns.Add("QKeyKFString");
			dtItems.Columns.Add("QKeyInUse");
			dtItems.Columns.Add("QKeyFieldTyp");
			dtItems.Columns.Add("QKeyLength");
			dtItems.Columns.Add("QKeyCat");
			for(int i=0; i<lc.Count; i++) {
				string ki=(string)lc.GetKey(i);
				dtItems.Columns.Add("QKeyRemarks_"+ki);
			}
			
			// The styles must be built after the columns exist, because each style takes its
			// MappingName from dtItems.Columns by index.
			CreateDataGridTableStyles();
			dataGrid1.DataSource = dtItems;
			dataGrid1.TableStyles.Clear();
			dataGrid1.TableStyles.Add(tableStyle1);

			// Dispose removes these same four handlers; the static Util events would otherwise
			// keep a reference to this control.
			dtItems.RowChanged += new DataRowChangeEventHandler(dtItems_RowChanged);
			dtItems.TableNewRow += new DataTableNewRowEventHandler(dtItems_TableNewRow);

			Util.BeforeActiveLngChanged += new Util.ActiveLngHandler(Util_BeforeActiveLngChanged);
			Util.ActiveLngChanged += new Util.ActiveLngHandler(Util_ActiveLngChanged);
		}
		#endregion

		#region Events
		/// <summary>
		/// Backing delegate for DirtyChanged; the synchronized add and remove lock on the instance
		/// while combining delegates.
		/// </summary>
		private DirtyChangeHandler ee;

		public event DirtyChangeHandler DirtyChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { ee += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { ee -= value; }
		}

		/// <summary>
		/// Only the event is skipped while stopDirty is set; the Dirty setter still stores the
		/// value.
		/// </summary>
		private void OnDirtyChanged(bool d) {
			if (!stopDirty && ee!=null) {
				ee(d);
			}
		}
		#endregion
		#region Properties
		private DataTable dtItems;
		private DataGridTableStyle tableStyle1;
		private DataGridCell lastCell1;

		QKey qKey;

		public ToolTip toolTip {
			get {return toolTip1;}
			set {toolTip1=value;}
		}

		public bool Dirty {
			get {return dirty;}
			set {
				dirty=value;
				OnDirtyChanged(dirty);
			}
		}

		public string QdsName {get {return qKey.QdsName;}}

		/// <summary>
		/// Returns the held QKey as it is, without first copying grid edits into it as the QKey
		/// getter does.
		/// </summary>
		public QKey GetQKey() {return qKey;}

		/// <summary>
		/// Each get overwrites the held QKey's Items from the current rows; set replaces the held
		/// object and reloads the grid from it.
		/// </summary>
		public QKey QKey {
			get {
				GridToQKey(null);
				return qKey;
			}
			set {
				qKey=value;
				QKeyToGrid(null);
			}
		}
		#endregion

		#region utility

		LanguageContainer lc=new LanguageContainer();

		/// <summary>
		/// Requires qKey to be non-null. Every cell is read through ToString, so a DBNull cell
		/// becomes an empty string.
		/// </summary>
		void GridToQKey(string lng) {
			if (lng==null) lng=Util.ActiveLng;

			// Moving the current cell makes the grid end any pending cell edit, so the typed value
			// reaches the table before it is read. The row is kept within the grid's rows: Mono's
			// grid does not clamp it and throws.
			dataGrid1.CurrentCell=new DataGridCell(Math.Max(0, Math.Min(dataGrid1.VisibleRowCount, dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count - 1)), 0);

			// Items are rebuilt from scratch, so the row order becomes the item order.
			qKey.Items.Clear();

			for(int i=0; i<dtItems.Rows.Count; i++) {
				QKeyItem keyItem=new QKeyItem();
				DataRow dr=dtItems.Rows[i];

				keyItem.KF_String=dr[0].ToString();
				keyItem.InUse=dr[1].ToString();
				keyItem.FieldTyp=dr[2].ToString();
				keyItem.Length=dr[3].ToString();
				keyItem.Cat=dr[4].ToString();
				int datai=5;
				for(int ilng=0; ilng<lc.Count; ilng++) {
					string ki=(string)lc.GetKey(ilng);
					// The remarks cell for the ilng-th key is at 5+ilng; for example, the second
					// key reads dr[6].
					keyItem.Lc[ki]=dr[datai+ilng].ToString();
				}

				qKey.Items.Add(keyItem);
			}
		}

		/// <summary>
		/// A null QKey, or one with no items, leaves the table empty. Rows added here still fire
		/// RowChanged, but stopDirty keeps DirtyChanged silent.
		/// </summary>
		void QKeyToGrid(string lng) {
			if (lng==null) lng=Util.ActiveLng;
			stopDirty=true;

			dtItems.Rows.Clear();

			if (qKey!=null && qKey.Items.Count>0) {

				for(int i=0; i<qKey.Items.Count; i++) {
					QKeyItem keyItem=qKey.Items[i] as QKeyItem;

					DataRow dr=dtItems.NewRow();

					dr[0]=keyItem.KF_String;
					dr[1]=keyItem.InUse;
					dr[2]=keyItem.FieldTyp;
					dr[3]=keyItem.Length;
					dr[4]=keyItem.Cat;
					int datai=5;
					for(int ilng=0; ilng<lc.Count; ilng++) {
						string ki=(string)lc.GetKey(ilng);
						dr[datai+ilng]=keyItem.Lc[ki];
					}

					dtItems.Rows.Add(dr);
				}
			}
			stopDirty=false;

			// Reapplies remarks-column visibility for the active language, which also autosizes;
			// the next line then sizes the columns again.
			Util_ActiveLngChanged(Util.ActiveLng);
			AutoSizeTable(this.dataGrid1);
		}
		#endregion

		#region Util

		private void Util_BeforeActiveLngChanged(string lng) {
		}

		/// <summary>
		/// The remarks column whose mapping name ends with lng gets width 80 and the others get 0.
		/// AutoSizeCol skips zero-width columns, so hidden columns stay hidden. All remarks columns
		/// share one header text, and other headers are looked up by their mapping name.
		/// </summary>
		private void Util_ActiveLngChanged(string lng) {
			foreach(DataGridColumnStyle dgc in tableStyle1.GridColumnStyles) {
				string mn=dgc.MappingName;
				if (mn.StartsWith("QKeyRemarks")) {
					if (!mn.EndsWith(lng)) dgc.Width=0;
					else dgc.Width=80;
					dgc.HeaderText=Util.GetLng("QKeyRemarks");
				} else {
					dgc.HeaderText=Util.GetLng(mn);
				}
			}
			AutoSizeTable(this.dataGrid1);
		}

		/// <summary>
		/// Styles are added in the same order as the table columns, because AutoSizeCol uses one
		/// index for both the style and the cell.
		/// </summary>
		private void CreateDataGridTableStyles() {
			
			tableStyle1 = new DataGridTableStyle();
			
			tableStyle1.AllowSorting=false;
			// Matching the table name lets the grid apply this style to dtItems.
			tableStyle1.MappingName=dtItems.TableName;
			tableStyle1.SelectionBackColor=System.Drawing.Color.LightGray;

			tableStyle1.GridColumnStyles.Add(CreateDataGridCol("QKeyKFString",0));
			tableStyle1.GridColumnStyles.Add(CreateDataGridBoolCol("QKeyInUse",1));
			tableStyle1.GridColumnStyles.Add(CreateDataGridCol("QKeyFieldTyp",2));
			tableStyle1.GridColumnStyles.Add(CreateDataGridCol("QKeyLength",3));
			tableStyle1.GridColumnStyles.Add(CreateDataGridCol("QKeyCat",4));

			int datai=5;
			for(int i=0; i<lc.Count; i++) {
				string ki=(string)lc.GetKey(i);
				tableStyle1.GridColumnStyles.Add(CreateDataGridCol("QKeyRemarks_"+ki,datai+i));
			}
		}

		/// <summary>
		/// The col index selects the DataColumn whose name becomes the mapping; an empty NullText
		/// shows DBNull cells as blank.
		/// </summary>
		private DataGridTextBoxColumn CreateDataGridCol(string nam, int col) { 
			DataGridTextBoxColumn dgc = new DataGridTextBoxColumn();
			if (nam.StartsWith("QKeyRemarks")) dgc.HeaderText=Util.GetLng("QKeyRemarks");
			else dgc.HeaderText=Util.GetLng(nam);
			dgc.NullText="";
			DataColumn dtCol=dtItems.Columns[col];
			dgc.MappingName =dtCol.ColumnName;
			return dgc;
		}

		
		/// <summary>
		/// The checkbox stores the strings "1" and "0" rather than booleans, and AllowNull false
		/// limits it to two states.
		/// </summary>
		private DataGridBoolColumn CreateDataGridBoolCol(string nam, int col) { 
			DataGridBoolColumn dgc = new DataGridBoolColumn();
			dgc.HeaderText=Util.GetLng(nam);
			dgc.AllowNull=false;
			dgc.TrueValue="1";
			dgc.FalseValue="0";
			DataColumn dtCol=dtItems.Columns[col];
			dgc.MappingName=dtCol.ColumnName;
			return dgc;
		}
		#endregion

		#region Events

		/// <summary>
		/// This fires for every row change, including rows added by QKeyToGrid.
		/// </summary>
		private void dtItems_RowChanged(object sender, DataRowChangeEventArgs e) {
			Dirty=true;
		}

		/// <summary>
		/// New rows start with InUse 0; the column holds strings, so the value is stored as "0",
		/// which matches the bool column's FalseValue.
		/// </summary>
		private void dtItems_TableNewRow(object sender, DataTableNewRowEventArgs e) {
			DataRow dr=e.Row;
			dr[1]=0;
		}

		/// <summary>
		/// The stopCellChanged guard prevents re-entry when CheckInputs itself moves the current
		/// cell.
		/// </summary>
		private void dataGrid1_CurrentCellChanged(object sender, EventArgs e) {
			if (!stopCellChanged) CheckInputs();
			lastCell1=dataGrid1.CurrentCell;
		}
		#endregion

		/// <summary>
		/// Names in column 0 are compared case-insensitively through ToUpper. At the first repeat,
		/// the cursor moves to the later row, a message is shown and the method returns false; for
		/// example, "ab" followed by "AB" stops at row 1. Blank names count as well, so two empty
		/// rows are reported as duplicates.
		/// </summary>
		public bool CheckInputs() {
			bool ret=true;
			Hashtable names=new Hashtable();
			for(int i=0; i<dtItems.Rows.Count; i++) {
				DataRow dr=dtItems.Rows[i];
				string name=dr[0].ToString().ToUpper();
				if (names.ContainsKey(name)) {
					stopCellChanged=true;
					dataGrid1.CurrentCell=new DataGridCell(i, 0);
					stopCellChanged=false;
					MessageBox.Show(Util.GetLng("duplicates not allowed"));
					return false;
				}
				names.Add(name, null);
			}
			return ret;
		}

		#region Autosize
		/// <summary>
		/// Assumes the DataSource is a DataTable and sizes each of its columns by index.
		/// </summary>
		private void AutoSizeTable(DataGrid dg) {
			int NoOfCols = ((DataTable)dg.DataSource).Columns.Count;
			for (int i=0;i<NoOfCols;i++)
				AutoSizeCol(dg,i);
		}
		private void AutoSizeCols(DataGrid dg,int start, int finish) {
			for (int i=start;i<=finish;i++)
				AutoSizeCol(dg,i);
		}
		/// <summary>
		/// The width is the larger of the header text (at least 60) and every cell's text, measured
		/// in the grid font, plus 10. Layout widths of 200 and 250 cap how far long text can widen
		/// a column; for example, a 40-wide header and a 95-wide cell give 105. Zero-width columns
		/// are skipped, and any exception leaves the width unchanged.
		/// </summary>
		private void AutoSizeCol(DataGrid dg, int col) {
			if (dg.TableStyles[0].GridColumnStyles[col].Width != 0) {
				try {
					float wd = 50.0f;
					int nor = ((DataTable)dg.DataSource).Rows.Count;
					Graphics g = Graphics.FromHwnd(dataGrid1.Handle);		
					string s = dg.TableStyles[0].GridColumnStyles[col].HeaderText;
					wd = System.Math.Max(g.MeasureString(s,dg.Font,200).Width,60);
					for (int i=0;i<nor;i++) {
						s = dg[i,col].ToString();
						SizeF siz = g.MeasureString(s,dg.Font,250);
						wd = System.Math.Max(siz.Width, wd);
					}
					g.Dispose();
					dg.TableStyles[0].GridColumnStyles[col].Width=(int)wd+10;
				} catch {}
			}
		}
		#endregion

		private void btmAutoSize_Click(object sender, EventArgs e) {
			AutoSizeTable(this.dataGrid1);
			dataGrid1.Invalidate();
		}

		/// <summary>
		/// Delegate removal matches on target and method, so the new delegate instances here detach
		/// the handlers added in the constructor.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			dtItems.RowChanged -= new DataRowChangeEventHandler(dtItems_RowChanged);
			dtItems.TableNewRow -= new DataTableNewRowEventHandler(dtItems_TableNewRow);
			Util.BeforeActiveLngChanged -= new Util.ActiveLngHandler(Util_BeforeActiveLngChanged);
			Util.ActiveLngChanged -= new Util.ActiveLngHandler(Util_ActiveLngChanged);

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;

		private bool dirty;
		private System.Windows.Forms.Button btmAutoSize;
		private System.Windows.Forms.Panel pnlItemListData;
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Set only while QKeyToGrid refills the rows, to mute DirtyChanged.
		/// </summary>
		private bool stopDirty;
		/// <summary>
		/// Set while CheckInputs moves the current cell, so the CurrentCellChanged handler does not
		/// validate again.
		/// </summary>
		private bool stopCellChanged;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btmAutoSize = new System.Windows.Forms.Button();
			this.pnlItemListData = new System.Windows.Forms.Panel();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.pnlItemListData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// btmAutoSize
			// 
			this.btmAutoSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btmAutoSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmAutoSize.Location = new System.Drawing.Point(262, 15);
			this.btmAutoSize.Name = "btmAutoSize";
			this.btmAutoSize.Size = new System.Drawing.Size(72, 21);
			this.btmAutoSize.TabIndex = 118;
			this.btmAutoSize.Text = "AutoSize";
			this.toolTip1.SetToolTip(this.btmAutoSize, "change the size of the column width");
			this.btmAutoSize.Click += new System.EventHandler(this.btmAutoSize_Click);
			// 
			// pnlItemListData
			// 
			this.pnlItemListData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlItemListData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlItemListData.Controls.Add(this.dataGrid1);
			this.pnlItemListData.Location = new System.Drawing.Point(18, 42);
			this.pnlItemListData.Name = "pnlItemListData";
			this.pnlItemListData.Size = new System.Drawing.Size(316, 76);
			this.pnlItemListData.TabIndex = 119;
			// 
			// dataGrid1
			// 
			this.dataGrid1.AlternatingBackColor = System.Drawing.Color.GhostWhite;
			this.dataGrid1.BackColor = System.Drawing.Color.GhostWhite;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGrid1.CaptionBackColor = System.Drawing.Color.YellowGreen;
			this.dataGrid1.CaptionFont = new System.Drawing.Font("Tahoma", 9.75F);
			this.dataGrid1.CaptionForeColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionText = "QKey";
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
			this.dataGrid1.Size = new System.Drawing.Size(314, 74);
			this.dataGrid1.TabIndex = 120;
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// EditQKey
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.btmAutoSize);
			this.Controls.Add(this.pnlItemListData);
			this.Name = "EditQKey";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Size = new System.Drawing.Size(352, 136);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.pnlItemListData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
