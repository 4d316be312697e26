/*
 * A WinForms control for editing a PictList: the picture string goes in a labeled text box, and
 * the key/image pairs go in a two-column DataTable shown in a DataGrid. Setting PictList copies
 * its entries into the table with dirty notifications held back, then fits the columns to their
 * text. Reading PictList clears that same stored object and refills it from the text box and the
 * table rows, so the caller gets back the instance it set. Dirty changes reach subscribers through
 * DirtyChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using RalreRix.Controls;
using Util = CyveRio.DsgControls.Util;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
	public class EditPictList : System.Windows.Forms.UserControl, IToolTip
	{
        public delegate void DirtyChangeHandler(bool dirty);
        /// <summary>
        /// Backing delegate for DirtyChanged; it is null while nobody is subscribed.
        /// </summary>
        DirtyChangeHandler lv;
        /// <summary>
        /// The accessors are synchronized on the control instance, so concurrent subscribe and
        /// unsubscribe calls do not lose handlers.
        /// </summary>
        public  event DirtyChangeHandler DirtyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {lv+=value;}// 추가
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {lv-=value;}// 제거(수정)
        }
        /// <summary>
        /// Raises DirtyChanged with d, but does nothing while stopDirty is set, which happens only
        /// inside the PictList setter.
        /// </summary>
        private void OnDirtyChanged(bool d)// 일반 메소드 처럼 호출하자
        {
            if(!stopDirty)
            {
                if(lv != null)// 해당 함수에 event핸들러가 연결되어 있으면
                {// 결국 핸들러를 실행하는 효과임
                    lv(d);
                }
            }
        }
        private DataTable dtPictures;
        private System.Windows.Forms.DataGridTableStyle tableStyle1;
		private PictList pictList;
		private bool dirty;
        bool stopDirty;
        private System.Windows.Forms.Button btmAutoSize;
        private System.Windows.Forms.Panel pnlItemListData;
        private System.Windows.Forms.DataGrid dataGrid1;
        private RalreRix.Controls.LabeledTextBox lbtPicture;
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// A width of zero or less falls back to 300.
        /// </summary>
        public EditPictList(int width)
		{
			InitializeComponent();
            Width = width > 0 ? width: 300;
			dtPictures = CreatePicturesTable();
			// Must run after the table is created, because the style takes its mapping names from
			// dtPictures.
			CreateDataGridTableStyles();
			dataGrid1.DataSource = dtPictures;
			// Leaves tableStyle1 as the only style, which AutoSizeCol expects to find at index 0.
			dataGrid1.TableStyles.Clear();
            dataGrid1.TableStyles.Add(this.tableStyle1);
            Util.SetLanguageDependStrings(this);
		}
        public ToolTip toolTip
        {
            set{this.toolTip1 = value;}
            get{return this.toolTip1;}
        }
        public PictList PictList
		{
			set
			{
				// Old rows are dropped first, so a null list leaves an empty grid and a blank
				// picture text.
				dtPictures.Rows.Clear();
				pictList = value;
                stopDirty = true;
                lbtPicture.Text = pictList != null ? pictList.Picture : "";
				if(pictList != null && pictList.Count > 0)
				{
					for(int i=0;i<pictList.Count;++i)
					{
						DataRow row = dtPictures.NewRow();
						// The row is attached before its values are set, so the unique Key
						// constraint is checked as each key is written.
						dtPictures.Rows.Add(row);
                        row[0] = pictList.GetKey(i).ToString();
						row[1] = pictList.GetByIndex(i).ToString();
					}
				}
                stopDirty = false;
                AutoSizeTable(dataGrid1);
			}
			get
			{
				// Rebuilds the stored object in place: rows come back in grid order, including any
				// the user added or edited.
				pictList.Clear();
                pictList.Picture = lbtPicture.Text;
				for(int i=0;i<dtPictures.Rows.Count;++i)
				{
					DataRow row = dtPictures.Rows[i];
					pictList.Add(row[0].ToString(),row[1].ToString());
				}
				return pictList;
			}
        }

        public bool Dirty
        {
            set
            {
                dirty = value;
                OnDirtyChanged(dirty);
            }
            get{return dirty;}
        }
        public void Clear()
        {
            // Removes the rows but keeps the column schema and the stored pictList reference.
            dtPictures.Clear();
            lbtPicture.Text = "";
        }

		public bool CheckInputs()
		{
            // Always accepts the inputs.
            return true;
		}

		private DataTable CreatePicturesTable()
		{
			DataTable dt = new DataTable();
			DataColumn column;

			column = new DataColumn("Key",typeof(System.String));
			// No two rows may share a key; the table refuses a duplicate.
			column.Unique = true;
			dt.Columns.Add(column);

			column = new DataColumn("Image",typeof(string));
			column.Unique = false;
			dt.Columns.Add(column);

            return dt;
		}

		private void CreateDataGridTableStyles()
		{
            tableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			tableStyle1.AllowSorting = false;
			tableStyle1.MappingName = dtPictures.TableName;	

			DataGridTextBoxColumn timeTextBoxColumn = new DataGridTextBoxColumn();
			timeTextBoxColumn.HeaderText = "Key";
			timeTextBoxColumn.NullText = "";
			// Starting widths, used until AutoSizeTable replaces them.
			timeTextBoxColumn.Width = 80;
			timeTextBoxColumn.MappingName = dtPictures.Columns[0].ColumnName;
			tableStyle1.GridColumnStyles.Add(timeTextBoxColumn);
			DataGridTextBoxColumn humTextBoxColumn = new DataGridTextBoxColumn();
			humTextBoxColumn.HeaderText = "Picture";
			humTextBoxColumn.NullText = "";
			humTextBoxColumn.Width = 120;
			humTextBoxColumn.MappingName = dtPictures.Columns[1].ColumnName;
			tableStyle1.GridColumnStyles.Add(humTextBoxColumn);
		}

		/// <summary>
		/// getting width of the table cols so they fitted by length
		/// </summary>
		private void AutoSizeTable(DataGrid dg)
		{
			int columnCount = ((DataTable)dg.DataSource).Columns.Count;
			for (int i = 0; i < columnCount; ++i)
				AutoSizeCol(dg, i);
		}

		/// <summary>
		/// Both start and finish are inclusive.
		/// </summary>
		private void AutoSizeCols(DataGrid dg, int start, int finish)
		{
			for (int i = start; i <= finish; ++i)
				AutoSizeCol(dg, i);
		}

		/// <summary>
		/// Sets the column width to the widest cell text, with a floor of 50, plus 10. For example,
		/// cells measuring 30 and 72 pixels give 82, and cells that all measure under 50 give 60.
		/// Any exception is swallowed, leaving the old width in place.
		/// </summary>
		private void AutoSizeCol(DataGrid dg, int col)
		{
			try
			{	
				float maxColWidth = 50;
				int rowCount = ((DataTable)dg.DataSource).Rows.Count;
				Graphics graphics = Graphics.FromHwnd(dataGrid1.Handle);
				for (int i = 0;	i < rowCount;i ++)
				{	// notice the graphics.MeasureString arguments !
					// The 200 limits the layout width, so long text is measured as wrapped at 200
					// pixels.
					SizeF sizeString = graphics.MeasureString(dg[i, col].ToString(), dg.Font, 200);
					if (sizeString.Width > maxColWidth)
						maxColWidth = sizeString.Width;
				}
				graphics.Dispose();
				dg.TableStyles[0].GridColumnStyles[col].Width = (int)maxColWidth + 10;
			}
			catch {}
		}

		private void btmAutoSize_Click(object sender, System.EventArgs e)
		{
			AutoSizeTable(dataGrid1);
			// Repaints the grid so the new column widths show.
			dataGrid1.Invalidate();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Frees the component container (which holds the tooltip) only on an explicit dispose.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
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
            this.btmAutoSize = new System.Windows.Forms.Button();
            this.pnlItemListData = new System.Windows.Forms.Panel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lbtPicture = new RalreRix.Controls.LabeledTextBox();
            this.pnlItemListData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // btmAutoSize
            // 
            this.btmAutoSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btmAutoSize.CausesValidation = false;
            this.btmAutoSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmAutoSize.Location = new System.Drawing.Point(486, 8);
            this.btmAutoSize.Name = "btmAutoSize";
            this.btmAutoSize.Size = new System.Drawing.Size(80, 20);
            this.btmAutoSize.TabIndex = 54;
            this.btmAutoSize.TabStop = false;
            this.btmAutoSize.Text = "AutoSize";
            this.btmAutoSize.Click += new System.EventHandler(this.btmAutoSize_Click);
            // 
            // pnlItemListData
            // 
            this.pnlItemListData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlItemListData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlItemListData.Controls.Add(this.dataGrid1);
            this.pnlItemListData.Location = new System.Drawing.Point(8, 32);
            this.pnlItemListData.Name = "pnlItemListData";
            this.pnlItemListData.Size = new System.Drawing.Size(558, 149);
            this.pnlItemListData.TabIndex = 53;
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
            this.dataGrid1.RowHeadersVisible = false;
            this.dataGrid1.Size = new System.Drawing.Size(556, 147);
            this.dataGrid1.TabIndex = 6;
            this.dataGrid1.TabStop = false;
            // 
            // lbtPicture
            // 
            this.lbtPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbtPicture.Horizontal = 80;
            this.lbtPicture.Label = "Picture";
            this.lbtPicture.Location = new System.Drawing.Point(8, 8);
            this.lbtPicture.Name = "lbtPicture";
            this.lbtPicture.Size = new System.Drawing.Size(200, 20);
            this.lbtPicture.TabIndex = 49;
            this.lbtPicture.TextBackColor = System.Drawing.Color.White;
            this.lbtPicture.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbtPicture.ToolTipText = "";
            // 
            // EditPictList
            // 
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.btmAutoSize);
            this.Controls.Add(this.pnlItemListData);
            this.Controls.Add(this.lbtPicture);
            this.Name = "EditPictList";
            this.Size = new System.Drawing.Size(574, 189);
            this.pnlItemListData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
