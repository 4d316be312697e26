/*
 * Edits a list of items in a grid backed by a DataTable: column 0 holds each item's value, column
 * 1 a single text, and one further column per LanguageContainer key holds per-language texts.
 * Three radio buttons switch between three prebuilt table styles that show value only, value and
 * text, or value, text and language columns. The ItemList setter fills the table and picks the
 * radio button that fits the loaded data, and the getter rebuilds the ItemList from the table on
 * each read. Edits to the table raise RowChanged or ColumnChanged, which set Dirty and clear
 * column 1 in rows that also have language text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CyveRio.DsgControls;

using System.Drawing.Text;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{	
	public class EditItemList : System.Windows.Forms.UserControl , IToolTip
	{
		//**********************************************************************
		#region DirtyChanged event

		public delegate void DirtyChangeHandler(bool dirty);
		/// <summary>
		/// Backing delegate for DirtyChanged; the add and remove accessors are synchronized so
		/// subscribing from several threads does not lose handlers.
		/// </summary>
		private event DirtyChangeHandler dirtyChanged;

		public event DirtyChangeHandler DirtyChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{ dirtyChanged += value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ dirtyChanged -= value;}
		}

		/// <summary>
		/// Raises DirtyChanged with the new flag unless stopDirty is set, as it is while the
		/// ItemList setter loads rows.
		/// </summary>
		private void OnDirtyChanged(bool d)
		{
			if ((!stopDirty) && (dirtyChanged != null))
				dirtyChanged(d);
		}

		#endregion DirtyChanged event

		//**********************************************************************
		#region Privats

		private DataTable dtItems;
		/// <summary>
		/// One style per view mode; all three map to the same table, so switching views only swaps
		/// the style and never touches the data.
		/// </summary>
		private DataGridTableStyle tableStyle1;
		private DataGridTableStyle tableStyle2;
		private DataGridTableStyle tableStyle3;
		private ItemList itemList;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set on every row or column change and every view switch, even while stopDirty hides the
		/// event, so it can already be true after a load.
		/// </summary>
		private bool dirty;
		private bool stopDirty;
		private System.Windows.Forms.Button btmAutoSize;
		private System.Windows.Forms.Panel pnlItemListData;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.RadioButton rbtValTextLng;
		private System.Windows.Forms.RadioButton rbtValText;
		private System.Windows.Forms.RadioButton rbtVal;
		#endregion Privats

		//**********************************************************************
		#region Constructors

		public EditItemList(int width)
		{
			InitializeComponent();

			// A width of zero or less falls back to 600 pixels.
			this.Width = (width>0) ? width : 600;

			// The table must exist before the styles are built, because every style copies its
			// table name and column names.
			dtItems = GetItemsTable();

			CreateDataGridTableStyles();
			dataGrid1.DataSource =  dtItems;
			dataGrid1.TableStyles.Clear();
			dataGrid1.TableStyles.Add(this.tableStyle1);

			// Hooked after the table is bound, so every later edit in the grid or by code marks
			// the control dirty and runs ClearText.
			dtItems.RowChanged +=new DataRowChangeEventHandler(dtItems_RowChanged);
			dtItems.ColumnChanged +=new DataColumnChangeEventHandler(dtItems_ColumnChanged);

			itemList = new ItemList();

			Util.SetLanguageDependStrings(this);
		}

		#endregion Constructor

		//**********************************************************************
		#region Properties

		public System.Windows.Forms.ToolTip toolTip
		{
			get{return this.toolTip1;}
			set{this.toolTip1=value;}
		}

		/// <summary>
		/// Rebuilt from the table on every read, reusing the same ItemList instance, so a caller
		/// who holds the result sees it overwritten by the next read.
		/// </summary>
		public ItemList ItemList
		{
			get
			{
				if (itemList == null)
					itemList = new ItemList();
				itemList.Items.Clear();
				// Pairs is true only if some cell after column 0 has non-blank text; for example a
				// row ("a", "Apple", "", …) gives "Apple" and Pairs true, while an all-empty text
				// area gives Pairs false.
				if (!rbtVal.Checked)
				{
					string xBuf = "";
					for (int i = 0; i< dtItems.Rows.Count; i++)
					{
						DataRow row = dtItems.Rows[i];
						for (int iCol = 1; iCol < row.ItemArray.Length; iCol++)
							xBuf += row[iCol].ToString();
					}
					itemList.Pairs = xBuf.Trim().Length > 0;
				}
				else
					itemList.Pairs = false;
				
				for (int i = 0; i< dtItems.Rows.Count; i++)
				{
					ItemListItem listItem = new ItemListItem();
					DataRow row = dtItems.Rows[i];
					listItem.Value = row[0].ToString();
					// In value-only mode no text is copied into the items, even though the text
					// cells stay in the table.
					if (!rbtVal.Checked)
					{
						LanguageContainer lngList = listItem.LngList;

						// Column 1 becomes AllText, and language column n (table column n+2) is
						// stored at index n, trimmed.
						lngList.AllText = row[1].ToString();
						for (int iCol = 2; iCol < row.ItemArray.Length; iCol++)
							lngList.SetByIndex(iCol - 2,row[iCol].ToString().Trim());
					}

					this.itemList.Items.Add(listItem);
				}
				return itemList;
			}
			set
			{
				dtItems.Rows.Clear();
				this.itemList = value;
				// Suppresses DirtyChanged while rows are added and radio buttons are set, although
				// the dirty flag itself is still written.
				stopDirty = true;
				if ((itemList != null) && (itemList.Count>0))
				{
					for (int i=0; i<itemList.Count; i++)
					{
						ItemListItem listItem = itemList.Items[i] as ItemListItem;

						DataRow row = dtItems.NewRow();
						// The row is added before its cells are filled, so RowChanged and then a
						// ColumnChanged for each cell fire during the load.
						dtItems.Rows.Add(row);
						row[0] = listItem.Value;
	
						LanguageContainer lngList = listItem.LngList;
						// Language-specific items fill only the language columns; other items fill
						// only column 1.
						if (listItem.LanSpec)
						{
							for (int n=0; n<lngList.Count; n++)
								row[n+2] = lngList.GetByIndex(n).ToString();
						}
						else
							row[1] = lngList.AllText;
					}
				}
				// Picks the view from the loaded data: no list or no pairs gives value only; any
				// non-blank language cell gives the language view; otherwise any non-blank text in
				// column 1 gives value and text; else value only.
				if ((itemList == null) || !itemList.Pairs)
					rbtVal.Checked = true;
				else
				{
					// Text (alles)
					string allString="";
					for (int i = 0; i< dtItems.Rows.Count; i++)
					{
						DataRow row = dtItems.Rows[i];
						for (int iCol = 2; iCol < row.ItemArray.Length; iCol++)
							allString += row[iCol].ToString();
					}
					if (allString.Trim().Length > 0)
						rbtValTextLng.Checked = true;
					else
					{
						// Text
						allString="";
						for (int i = 0; i< dtItems.Rows.Count; i++)
						{
							DataRow row = dtItems.Rows[i];
							allString += row[1].ToString();
						}
						if (allString.Trim().Length > 0)
							rbtValText.Checked = true;
						else
							rbtVal.Checked = true;
					}
				}
				stopDirty = false;
				AutoSizeTable(dataGrid1);
			}
		}

		/// <summary>
		/// Setting this always raises DirtyChanged (unless stopDirty is set), even when the value
		/// does not change.
		/// </summary>
		public bool Dirty
		{
			get{return this.dirty;}
			set
			{
				this.dirty = value;
				OnDirtyChanged(dirty);
			}
		}

		#endregion Properties



		//**********************************************************************
		#region Private Methodes

		/// <summary>
		/// DataTable for the DataGrid
		/// </summary>
		private DataTable GetItemsTable()
		{
			// Columns are added without names, so DataTable gives them generated names that the
			// table styles then map to.
			DataTable  dt = new DataTable();

			dt.Columns.Add(new DataColumn());	// Value des Eintrages
		
			// Pair (Value , Text)
			dt.Columns.Add(new DataColumn()); //Text des Eintrages
			// Multilanguage (Value, de, en, fr ...)
			LanguageContainer lngList = new LanguageContainer();
			// One column per LanguageContainer key, in key order, after the value and text
			// columns.
			for (int i = 0; i < lngList.Keys.Count; i++)
				dt.Columns.Add(new DataColumn()); //Text des Eintrages
			return dt;	
		}

		/// <summary>
		/// Create TableStyles (ViewValue, ViewPaire and ViewPaireLanguages)
		/// </summary>
		private void CreateDataGridTableStyles()
		{
			tableStyle1 = new DataGridTableStyle();
			tableStyle1.AllowSorting = false;
			tableStyle1.MappingName = this.dtItems.TableName;

			tableStyle2 = new DataGridTableStyle();
			tableStyle2.AllowSorting = false;
			tableStyle2.MappingName = this.dtItems.TableName;

			tableStyle3 = new DataGridTableStyle();
			tableStyle3.AllowSorting = false;
			tableStyle3.MappingName = this.dtItems.TableName;

			// TableStyle = ViewValue (only value)

			DataGridTextBoxColumn myColumnStyle = new DataGridTextBoxColumn();
			myColumnStyle.HeaderText = "Value";
			myColumnStyle.NullText ="";
			myColumnStyle.MappingName = dtItems.Columns[0].ColumnName;
			tableStyle1.GridColumnStyles.Add(myColumnStyle);

			// TableStyle = ViewPair (value and text)

			myColumnStyle = new DataGridTextBoxColumn() ;
			myColumnStyle.HeaderText = "Value";
			myColumnStyle.NullText ="";
			myColumnStyle.MappingName = dtItems.Columns[0].ColumnName;
			tableStyle2.GridColumnStyles.Add(myColumnStyle);


			myColumnStyle = new DataGridTextBoxColumn() ;
			myColumnStyle.HeaderText = "Value";
			myColumnStyle.NullText ="";
			myColumnStyle.MappingName = dtItems.Columns[0].ColumnName;
			tableStyle3.GridColumnStyles.Add(myColumnStyle);

			myColumnStyle = new DataGridTextBoxColumn() ;
			myColumnStyle.HeaderText = "Text";
			myColumnStyle.NullText ="";
			myColumnStyle.Width = 60;
			myColumnStyle.MappingName = dtItems.Columns[1].ColumnName;
			tableStyle2.GridColumnStyles.Add(myColumnStyle);

			myColumnStyle = new DataGridTextBoxColumn() ;
			myColumnStyle.HeaderText = "Text";
			myColumnStyle.NullText ="";
			myColumnStyle.Width = 60;
			myColumnStyle.MappingName = dtItems.Columns[1].ColumnName;
			tableStyle3.GridColumnStyles.Add(myColumnStyle);

			// TableStyle = ViewPairAndOtherLanguage (value and text and other language)

			LanguageContainer lng = new LanguageContainer();
			// Starts at 2, after the Value and Text styles, so the key at position n maps to table
			// column n+2, matching GetItemsTable.
			int count = tableStyle3.GridColumnStyles.Count;

			foreach (string key in lng.Keys)
			{
				myColumnStyle = new DataGridTextBoxColumn() ;
				myColumnStyle.HeaderText = key;
				myColumnStyle.NullText ="";
				myColumnStyle.Width = 60;
				myColumnStyle.MappingName = dtItems.Columns[count].ColumnName;
				tableStyle3.GridColumnStyles.Add(myColumnStyle);
				count ++;
			}
		}

		/// <summary>
		/// Sizes only table columns whose index is below the grid's visible column count.
		/// </summary>
		private void AutoSizeTable(System.Windows.Forms.DataGrid dg)
		{
			DataTable dt = (DataTable)dg.DataSource;
			for (int i=0; i<dt.Columns.Count; i++)
				if (i<dg.VisibleColumnCount)
					AutoSizeCol(dg, i);
		}

		private void AutoSizeCols(System.Windows.Forms.DataGrid dg, int start, int finish)
		{
			for (int i= start; i<=finish; i++)
				AutoSizeCol(dg, i);
		}

		private void AutoSizeCol(System.Windows.Forms.DataGrid dg, int col)
		{	
			try 
			{
				DataTable dt = (DataTable)dg.DataSource;

				// Width is the widest cell, measured with a 200-pixel wrap limit and a floor of
				// 50, plus 10: a cell measuring 120 gives 130, and cells all narrower than 50 give
				// 60.
				float minsize = 50;
				int rows = dt.Rows.Count;
				System.Drawing.Graphics q = System.Drawing.Graphics.FromHwnd(this.dataGrid1.Handle);
				// Process each row
				for(int i=0; i<rows; i++)
				{
					System.Drawing.SizeF maxsize = q.MeasureString(dg[i, col].ToString(),  dg.Font, 200);
					if (maxsize.Width > minsize)
						minsize = maxsize.Width;
				}
			
				// Clean Up
				q.Dispose();

				// Always sets the width on the first table style, which is the only style the grid
				// holds after SetTableStyle or the constructor.
				dg.TableStyles[0].GridColumnStyles[col].Width = (int)minsize + 10;
			}
			catch 
			{
				// Any failure, such as a column index beyond the current style's columns, leaves
				// the width unchanged without an error.
				return;
			}
		}

		private void btmAutoSize_Click(object sender, System.EventArgs e)
		{
			AutoSizeTable(dataGrid1);
			// Repaints so the new column widths show at once.
			dataGrid1.Invalidate();
		}
		#endregion Private Methodes

		//**********************************************************************
		#region Windows Forms Dispose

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
			base.Dispose( disposing );
		}

		#endregion

		#region Code f√ºr die Unterst√ºtzung des Designers - Der Inhalt der Methode mit dem
		/// <summary>
		/// Erforderliche Methode f√ºr die Designerunterst√ºtzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge√§ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btmAutoSize = new System.Windows.Forms.Button();
			this.pnlItemListData = new System.Windows.Forms.Panel();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.rbtVal = new System.Windows.Forms.RadioButton();
			this.rbtValText = new System.Windows.Forms.RadioButton();
			this.rbtValTextLng = new System.Windows.Forms.RadioButton();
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
			this.btmAutoSize.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
			this.btmAutoSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmAutoSize.Location = new System.Drawing.Point(359, 8);
			this.btmAutoSize.Name = "btmAutoSize";
			this.btmAutoSize.Size = new System.Drawing.Size(72, 23);
			this.btmAutoSize.TabIndex = 118;
			this.btmAutoSize.Text = "AutoSize";
			this.toolTip1.SetToolTip(this.btmAutoSize, "change the size of the column width");
			this.btmAutoSize.Click += new System.EventHandler(this.btmAutoSize_Click);
			// 
			// pnlItemListData
			// 
			this.pnlItemListData.Anchor = (AnchorStyles) (AnchorStyles.Top | 
				AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.pnlItemListData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlItemListData.Controls.Add(this.dataGrid1);
			this.pnlItemListData.Location = new System.Drawing.Point(8, 47);
			this.pnlItemListData.Name = "pnlItemListData";
			this.pnlItemListData.Size = new System.Drawing.Size(423, 81);
			this.pnlItemListData.TabIndex = 119;
			// 
			// dataGrid1
			// 
			this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(421, 79);
			this.dataGrid1.TabIndex = 120;
			// 
			// rbtVal
			// 
			this.rbtVal.Checked = true;
			this.rbtVal.Location = new System.Drawing.Point(13, 24);
			this.rbtVal.Name = "rbtVal";
			this.rbtVal.Size = new System.Drawing.Size(52, 17);
			this.rbtVal.TabIndex = 121;
			this.rbtVal.TabStop = true;
			this.rbtVal.Text = "Value";
			this.rbtVal.UseVisualStyleBackColor = true;
			this.rbtVal.CheckedChanged += new System.EventHandler(this.rbtVal_CheckedChanged);
			// 
			// rbtValText
			// 
			this.rbtValText.Location = new System.Drawing.Point(98, 24);
			this.rbtValText.Name = "rbtValText";
			this.rbtValText.Size = new System.Drawing.Size(85, 17);
			this.rbtValText.TabIndex = 122;
			this.rbtValText.Text = "Value+Text";
			this.rbtValText.UseVisualStyleBackColor = true;
			this.rbtValText.CheckedChanged += new System.EventHandler(this.rbtValText_CheckedChanged);
			// 
			// rbtValTextLng
			// 
			this.rbtValTextLng.Location = new System.Drawing.Point(205, 24);
			this.rbtValTextLng.Name = "rbtValTextLng";
			this.rbtValTextLng.Size = new System.Drawing.Size(143, 17);
			this.rbtValTextLng.TabIndex = 123;
			this.rbtValTextLng.Text = "Value+Text+Language";
			this.rbtValTextLng.UseVisualStyleBackColor = true;
			this.rbtValTextLng.CheckedChanged += new System.EventHandler(this.rbtValTextLng_CheckedChanged);
			// 
			// EditItemList
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.rbtValTextLng);
			this.Controls.Add(this.rbtValText);
			this.Controls.Add(this.rbtVal);
			this.Controls.Add(this.btmAutoSize);
			this.Controls.Add(this.pnlItemListData);
			this.Name = "EditItemList";
			this.Size = new System.Drawing.Size(439, 136);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.pnlItemListData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region OneClick TableStyle

		/// <summary>
		/// Each radio switch fires CheckedChanged on both the unchecked and the checked button;
		/// textTyp changes only on the checked one, but both calls rebuild the style.
		/// </summary>
		private void rbtVal_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbtVal.Checked)
				textTyp = ItemListTextTyp.OnlyValue;
			this.SetTableStyle();
		}

		private void rbtValText_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtValText.Checked)
				textTyp = ItemListTextTyp.ValueText;
			// Language columns are blanked only when Value+Text is being selected. Each blanked
			// cell raises ColumnChanged and marks the control dirty.
			if (rbtValText.Checked)
			{
				// Clear Language Items
				for (int i = 0; i< dtItems.Rows.Count; i++)
				{
					DataRow row = dtItems.Rows[i];
					for (int iCol = 2; iCol < row.ItemArray.Length; iCol++)
						row[iCol] = "";
				}
			}
			this.SetTableStyle();
		}

		private void rbtValTextLng_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtValTextLng.Checked)
				textTyp = ItemListTextTyp.ValueTextLng;
			this.SetTableStyle();
		}

		/// <summary>
		/// Marks the control dirty on every call, then shows exactly one style and keeps the list's
		/// Pairs flag in line with the chosen view.
		/// </summary>
		private void SetTableStyle()
		{
			this.Dirty = true;
			dataGrid1.TableStyles.Clear();
			switch (textTyp)
			{
				case ItemListTextTyp.OnlyValue:
					dataGrid1.TableStyles.Add(this.tableStyle1);
					if (this.itemList != null)
						this.itemList.Pairs = false;
					break;
				case ItemListTextTyp.ValueText:
					dataGrid1.TableStyles.Add(this.tableStyle2);
					if (this.itemList != null)
						this.itemList.Pairs = true;
					break;
				// Covers ValueTextLng.
				default:
					dataGrid1.TableStyles.Add(this.tableStyle3);
					if (this.itemList != null)
						this.itemList.Pairs = true;
					break;
			}
		}

		#endregion EditItemList

		/// <summary>
		/// Current view mode, set by the radio handlers and read by SetTableStyle and ClearText.
		/// </summary>
		private ItemListTextTyp textTyp;

		/// <summary>
		/// Always returns true.
		/// </summary>
		public bool CheckInputs()
		{
			// in case you want to check values
			return true;
		}
		private void dtItems_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			this.Dirty = true;
			ClearText();
		}

		private void dtItems_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			this.Dirty = true;
			ClearText();
		}

		/// <summary>
		/// In either text view, for each row with text in column 1 and non-blank text in any
		/// language column, empties column 1; that write raises ColumnChanged and re-enters here,
		/// but the row no longer qualifies, so the nesting ends.
		/// </summary>
		private void ClearText()
		{
			if (this.textTyp != ItemListTextTyp.OnlyValue)
				for (int i = 0; i< dtItems.Rows.Count; i++)
				{
					DataRow row = dtItems.Rows[i];
					if (row[1].ToString().Length > 0)
					{
						string s = "";
						for (int iCol = 2; iCol < row.ItemArray.Length; iCol++)
							s += row[iCol].ToString();
						if (s.Trim().Length > 0)
							row[1] = "";
					}
				}
		}

	}
}
