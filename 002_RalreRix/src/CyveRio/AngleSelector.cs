/*
 * Shows a grid of tool positions: rows step through the A-angle range and columns through the
 * B-angle range of a WristInfo, and each cell holds a Tools list for that angle pair. WristInfo
 * must be set before the tool collection name, because loading, clearing and saving only visit the
 * rows and columns counted by the last grid build. Loading reads the named text through the static
 * IDBsMgr, parses it and puts each tool in the cell whose angles match. Saving walks every cell
 * and writes the tools back as XML under the same name. Space and the right-click menu add or
 * clear tools.
 */
using System;
using System.Drawing;
using Drareno.Services;

namespace CyveRio
{
    /// <summary>
    /// Subclasses supply only FocusInOnPage; the grid, its events and persistence all live here.
    /// </summary>
    public abstract class AngleSelector
        : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Static, so every instance shares one manager and each constructor replaces it with its
        /// own argument; load and save both go through whichever was passed last.
        /// </summary>
        private static IDBsMgr _dbsMgr;
        public abstract bool FocusInOnPage();
        public static IDBsMgr DatabaseManager { get { return _dbsMgr; } }

        /// <summary>
        /// m becomes the initial Mode; 1 shows the header panel with the collection name and prefix
        /// box, and anything else hides it.
        /// </summary>
        public AngleSelector(IDBsMgr mgr, int m)
        {
            Init(mgr, m);
        }

        /// <summary>
        /// Starts in mode 0, so the header panel is hidden.
        /// </summary>
        public AngleSelector(IDBsMgr mgr)
        {
            Init(mgr, 0);
        }

        /// <summary>
        /// Until a WristInfo is assigned through the property or SetWristInfo, no rows or columns
        /// exist and nbrRows and nbrColumns stay 0.
        /// </summary>
        private WristInfo wristInfo = new WristInfo();
        /// <summary>
        /// Grid dimensions from the last InitializeDataGridView; ClearTools, SaveToolCollection and
        /// SetTool loop over exactly these counts, so they must match the grid's rows and columns.
        /// </summary>
        private int nbrColumns;
        private int nbrRows;

        public WristInfo WristInfo
        {
            get { 
                return wristInfo; }
            // Rebuilds rows and columns for the new ranges; tools are not re-placed by angle here,
            // only a later load of the collection does that.
            set
            {
                wristInfo = value;
                InitializeDataGridView();
            }
        }

        private string toolColName;
        public string ToolCollectionName
        {
            get {
                return toolColName; }
            // Clears every cell and reloads from the database under the new name; the tools shown
            // before are not saved first.
            set
            {
                toolColName = value;
                InitializeToolCollection();
            }
        }

        /// <summary>
        /// Holds the XML last written by SaveToolCollection; it starts as an empty document and is
        /// replaced only when a save runs with a non-empty name.
        /// </summary>
        private System.Xml.XmlDocument toolCol = new System.Xml.XmlDocument();

        private int mode;
        public int Mode
        {
            get { return mode; }
            // Only 1 shows the header panel; every other value hides it.
            set
            {
                mode = value;
                InitMode();
            }
        }

        /// <summary>
        /// These callback types let each Set method re-enter itself on the control's UI thread.
        /// </summary>
        private delegate void SetWristInfoCallback(WristInfo wi);
        public void SetWristInfo(WristInfo wi)
        {
            // From another thread, Invoke runs this same method on the UI thread and blocks until
            // it finishes, so the grid is only touched there.
            if (this.InvokeRequired)
            {
                SetWristInfoCallback d = new SetWristInfoCallback(SetWristInfo);
                this.Invoke(d, new object[] { wi });
            }
            else
            {
                this.wristInfo = wi;
                InitializeDataGridView();
            }
        }

        private delegate void SetToolCollectionCallback(string tcn);
        /// <summary>
        /// Same marshalling as SetWristInfo; once on the UI thread it clears the cells and loads
        /// the named collection.
        /// </summary>
        public void SetToolCollection(string tcn)
        {
            if (this.InvokeRequired)
            {
                SetToolCollectionCallback d = new SetToolCollectionCallback(SetToolCollection);
                this.Invoke(d, new object[] { tcn });
            }
            else
            {
                this.toolColName = tcn;
                InitializeToolCollection();
            }
        }

        private delegate void SetModeCallback(int mod);
        public void SetMode(int mod)
        {
            if (this.InvokeRequired)
            {
                SetModeCallback d = new SetModeCallback(SetMode);
                this.Invoke(d, new object[] { mod });
            }
            else
            {
                this.mode = mod;
                InitMode();
            }
        }

        /// <summary>
        /// Forwards to the grid; the header styles copy this font only when InitializeDataGridView
        /// runs, so a font set after that leaves row and column headers on the old one until the
        /// next rebuild.
        /// </summary>
        public System.Drawing.Font Font
        {
            get { return this.dataGridView1.Font; }
            set { this.dataGridView1.Font = value; }
        }

        /// <summary>
        /// Saves before returning, so calling this also writes the collection to the database; with
        /// an empty name nothing is saved and the previous document comes back.
        /// </summary>
        public System.Xml.XmlDocument GetToolCollection()
        {
            SaveToolCollection();
            return toolCol;
        }

        /// <summary>
        /// Persists the current cells; the result is always true.
        /// </summary>
        public bool Exit()
        {
            this.SaveToolCollection();

            return true;
        }

        public bool Quit()
        {
            // Copies the children out first because removing from Controls while enumerating it
            // would change the collection mid-loop.
            System.Windows.Forms.Control[] ctls = new System.Windows.Forms.Control[this.Controls.Count];
            this.Controls.CopyTo(ctls, 0);
            foreach (System.Windows.Forms.Control ctl in ctls)
            {
                this.Controls.Remove(ctl);
                // Each child, the grid included, is disposed, so the control cannot be used again,
                // and nothing is saved here.
                ctl.Dispose();
            }

            return true;
        }

        // Control Declarations

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.Label lblToolName;
        private System.Windows.Forms.TextBox tbxPrefix;
        private System.Windows.Forms.Label lblToolCollectionName;
        private System.Drawing.Icon probePin1;
        private System.Drawing.Icon probePin2;
        private System.Drawing.Icon probePin3;
        private System.Windows.Forms.Label lblToolColName;

        // Control Support

        private void Init(IDBsMgr mgr, int m)
        {
            // Overwrites the static manager shared by all instances.
            _dbsMgr = mgr;
            // Must run before InitMode, which reads pnlHeader.
            InitializeComponent();

            // Drawn by CellPainting for cells holding one, two or any other number of tools.
            probePin1 = CyveRio.Common.ResourceHelper.LoadIcon("ProbePin.ico");
            probePin2 = CyveRio.Common.ResourceHelper.LoadIcon("ProbePin2.ico");
            probePin3 = CyveRio.Common.ResourceHelper.LoadIcon("ProbePin3.ico");

            this.mode = m;
            InitMode();
        }

        private void InitMode()
        {
            switch (this.mode)
            {
                case 1:
                    this.pnlHeader.Visible = true;
                    break;
                default:
                    this.pnlHeader.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Builds the header panel docked at the top and the grid filling the rest, and wires the
        /// grid's events and context menu. The grid is added before the panel so the Top-docked
        /// panel takes its strip first and the Fill grid gets what remains. EditProgrammatically
        /// stops users from typing into cells, whose values are Tools objects rather than text. The
        /// three menu items are added here, but MouseDown rebuilds the menu's item list on every
        /// right-click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblToolColName = new System.Windows.Forms.Label();
            this.lblToolName = new System.Windows.Forms.Label();
            this.tbxPrefix = new System.Windows.Forms.TextBox();
            this.lblToolCollectionName = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lblToolColName);
            this.pnlHeader.Controls.Add(this.lblToolName);
            this.pnlHeader.Controls.Add(this.tbxPrefix);
            this.pnlHeader.Controls.Add(this.lblToolCollectionName);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(1196, 71);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblToolColName
            // 
            this.lblToolColName.Location = new System.Drawing.Point(12, 17);
            this.lblToolColName.Name = "lblToolColName";
            this.lblToolColName.Size = new System.Drawing.Size(130, 13);
            this.lblToolColName.TabIndex = 3;
            this.lblToolColName.Text = "Tool Collection Name";
            // 
            // lblToolName
            // 
            this.lblToolName.Location = new System.Drawing.Point(12, 35);
            this.lblToolName.Name = "lblToolName";
            this.lblToolName.Size = new System.Drawing.Size(130, 13);
            this.lblToolName.TabIndex = 2;
            this.lblToolName.Text = "Prefix Create Tool";
            // 
            // tbxPrefix
            // 
            this.tbxPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPrefix.Location = new System.Drawing.Point(148, 33);
            this.tbxPrefix.Name = "tbxPrefix";
            this.tbxPrefix.Size = new System.Drawing.Size(136, 20);
            this.tbxPrefix.TabIndex = 1;
            // 
            // lblToolCollectionName
            // 
            this.lblToolCollectionName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToolCollectionName.Location = new System.Drawing.Point(149, 17);
            this.lblToolCollectionName.Name = "lblToolCollectionName";
            this.lblToolCollectionName.Size = new System.Drawing.Size(135, 13);
            this.lblToolCollectionName.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ContextMenuStrip = this.contextMenu;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dataGridView1.Location = new System.Drawing.Point(0, 71);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(1196, 488);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridView1_RowPrePaint);
            this.dataGridView1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.editToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(108, 70);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.createToolStripMenuItem.Text = "Create";
            this.createToolStripMenuItem.Click += new System.EventHandler(this.createToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // AngleSelector
            // 
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pnlHeader);
            this.Name = "AngleSelector";
            this.Size = new System.Drawing.Size(1196, 559);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Collects every tool in the counted grid into a SortedList keyed by QuindosName, so a
        /// name present in several cells is written once, taken from the first cell visited (column
        /// by column, top to bottom). With an empty name nothing runs and toolCol is left as it
        /// was.
        /// </summary>
        private void SaveToolCollection()
        {
            if (!string.IsNullOrEmpty(this.toolColName))
            {
                //seems when user click happen the grid is sorted!
                System.Collections.SortedList toolCanon = new System.Collections.SortedList();

                Common.Xml.CXmlDocument doc = new Common.Xml.CXmlDocument();
                System.Xml.XmlElement xml = doc.InitRootAndFirstNode("ToolCollection", this.toolColName);
                for (int c = 0; c < nbrColumns; c++)
                {
                    for (int r = 0; r < nbrRows; r++)
                    {
                        if (dataGridView1.Rows[r].Cells[c].Value != null)
                        {
                            // Cells holding anything other than a Tools list are skipped.
                            Tools tools = dataGridView1.Rows[r].Cells[c].Value as Tools;
                            if (tools != null)
                            {
                                foreach (Tool t in tools)
                                {
                                    if ((t != null) && !toolCanon.ContainsKey(t.QuindosName))
                                    {
                                        toolCanon.Add(t.QuindosName, t);
                                    }
                                    //insert an unlabeled null tool for each OTrans Tool
                                    Tool nt = NullTool(t);
                                    // NullTool gives null for names without an underscore after
                                    // the first character; otherwise tools sharing a prefix yield
                                    // one zero-angle entry, e.g. PRB_NP(30045) and PRB_PP(15030)
                                    // both map to PRB_PP(0).
                                    if ((nt != null) && !toolCanon.ContainsKey(nt.QuindosName))
                                    {
                                        toolCanon.Add(nt.QuindosName, nt);
                                    }
                                }
                            }
                        }
                    }
                }

                // Nodes are created in key order, but CreateToolNode prepends names containing
                // "(0)", so those end up first and in reverse key order: A_PP(0) then B_PP(0) are
                // written as B_PP(0), A_PP(0).
                for (int i = 0; i < toolCanon.Count; i++)
                {
                    Tool t = toolCanon.GetByIndex(i) as Tool;
                    if (t != null)
                    {
                        CreateToolNode(xml, t);
                    }
                }
                this.toolCol = doc;
                // Stored under the same name InitializeToolCollection loads from, replacing that
                // text.
                _dbsMgr.SaveSysStringToDBs(this.toolColName, doc.SaveToString());
            }
        }

        /// <summary>
        /// Keeps the text before the first underscore and appends _PP(0) with both angles 0:
        /// PRB_NP(30045) gives PRB_PP(0). A name with no underscore, or one only at index 0, gives
        /// null.
        /// </summary>
        private Tool NullTool(Tool t)
        {
            Tool nt = null;
            string name = t.QuindosName;
            int i = name.IndexOf('_');
            if (i > 0)
            {
                string s = name.Substring(0, i);
                s += "_PP(0)";
                nt = new Tool();
                nt.QuindosName = s;
                nt.AAngle = 0f;
                nt.BAngle = 0f;
            }
            return nt;
        }

        private void CreateToolNodes(System.Xml.XmlElement xml, Tools tools)
        {
            foreach (Tool t in tools)
                CreateToolNode(xml, t);
        }

        /// <summary>
        /// QuindosName, WristA and WristB are always written; the other attributes only when
        /// non-empty.
        /// </summary>
        private void CreateToolNode(System.Xml.XmlElement xml, Tool tool)
        {
            System.Xml.XmlElement xt = xml.OwnerDocument.CreateElement("Tool");
            xt.SetAttribute("QuindosName", tool.QuindosName);
            xt.SetAttribute("WristA", tool.WristA);
            xt.SetAttribute("WristB", tool.WristB);
            if (!string.IsNullOrEmpty(tool.ServerName))
                xt.SetAttribute("ServerName", tool.ServerName);
            if (!string.IsNullOrEmpty(tool.IsAlignable))
                xt.SetAttribute("IsAlignable", tool.IsAlignable);
            if (!string.IsNullOrEmpty(tool.Sensor))
                xt.SetAttribute("Sensor", tool.Sensor);
            if (!string.IsNullOrEmpty(tool.Dia))
                xt.SetAttribute("Dia", tool.Dia);
            // Zero-angle names go to the front: PRB_PP(0) finds "(0)" at index 6 and is prepended,
            // PRB_PP(15030) finds none and is appended; a name starting with "(0)" is appended.
            if (tool.QuindosName.IndexOf("(0)") > 0)
                xml.PrependChild(xt);
            else
                xml.AppendChild(xt);
        }

        /// <summary>
        /// Counts are the whole number of steps that fit plus one; the cast truncates. Example: A
        /// from -90 to 90 step 15 gives 180/15 + 1 = 13 rows ending at 90; step 7 gives (int)25.7 +
        /// 1 = 26 rows, the last at -90 + 25*7 = 85, so the maximum itself is not a row.
        /// </summary>
        private void InitializeDataGridView()
        {
            nbrRows = (int)((wristInfo.MaxAAngle - wristInfo.MinAAngle) / wristInfo.StepAAngle) + 1;
            nbrColumns = (int)((wristInfo.MaxBAngle - wristInfo.MinBAngle) / wristInfo.StepBAngle) + 1;

            //initiate dataGridView cell style
            System.Windows.Forms.DataGridViewCellStyle style = new System.Windows.Forms.DataGridViewCellStyle();
            style = new System.Windows.Forms.DataGridViewCellStyle();
            style.ForeColor = System.Drawing.Color.Black;
            style.SelectionForeColor = System.Drawing.Color.Black;
            style.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            style.BackColor = System.Drawing.Color.White;
            style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            // CellPainting takes its selection fill from this style's SelectionBackColor.
            dataGridView1.DefaultCellStyle = style;

            style = new System.Windows.Forms.DataGridViewCellStyle();
            style.ForeColor = System.Drawing.Color.Black;
            style.SelectionForeColor = System.Drawing.Color.Black;
            style.BackColor = System.Drawing.Color.CornflowerBlue;
            style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // Mono paints a header cell with its style's own font, which is not taken from the grid.
            style.Font = dataGridView1.Font;
            dataGridView1.ColumnHeadersDefaultCellStyle = style;
            dataGridView1.ColumnHeadersHeight = 40;
            dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            //build the columns
            dataGridView1.ColumnCount = nbrColumns;
            // Each column is named by its B angle with one decimal, e.g. -45 becomes -45.0.
            for (int c = 0; c < nbrColumns; c++)
            {
                dataGridView1.Columns[c].CellTemplate = new System.Windows.Forms.DataGridViewTextBoxCell();
                dataGridView1.Columns[c].Name = this.ColumnAngle(c).ToString("N1");
                // Not sortable, so header clicks cannot reorder columns and column index c keeps
                // matching ColumnAngle(c), which SetTool, CreateTool and painting rely on.
                dataGridView1.Columns[c].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                dataGridView1.Columns[c].Width = 45;
            }

            //build the rows
            dataGridView1.RowHeadersWidth = 100;
            style = new System.Windows.Forms.DataGridViewCellStyle();
            style.ForeColor = System.Drawing.Color.Black;
            style.SelectionForeColor = System.Drawing.Color.Black;
            style.BackColor = System.Drawing.Color.CornflowerBlue;
            style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            style.Font = dataGridView1.Font;
            dataGridView1.RowHeadersDefaultCellStyle = style;
            dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            // Surplus rows are removed from the end; rows that remain are reused with their cell
            // values, and only missing rows are created.
            while (dataGridView1.Rows.Count > nbrRows)
                dataGridView1.Rows.RemoveAt(dataGridView1.Rows.Count - 1);
            for (int r = 0; r < nbrRows; r++)
            {
                System.Windows.Forms.DataGridViewRow row = (r < dataGridView1.Rows.Count) ? dataGridView1.Rows[r] : new System.Windows.Forms.DataGridViewRow();
                row.Height = 40;
                System.Windows.Forms.DataGridViewRowHeaderCell rhc = row.HeaderCell;
                rhc.Value = this.RowAngle(r).ToString("N1");
                // A new row has no grid yet; it is added only after its height and header are set.
                if (row.DataGridView == null)
                    dataGridView1.Rows.Add(row);
            }

            // Leaves no cell selected after a rebuild.
            dataGridView1.ClearSelection();
        }

        /// <summary>
        /// Clears first, so with an empty name or empty stored text the grid ends up with no tools.
        /// </summary>
        private void InitializeToolCollection()
        {
            this.ClearTools();
            if (!string.IsNullOrEmpty(toolColName))
            {
                string toolColObjName = Common.StringHelper.QdsObjName(toolColName);
                this.lblToolCollectionName.Text = this.toolColName;
                string tcText = _dbsMgr.LoadSysStringFromDBs(this.toolColName);
                if (!string.IsNullOrEmpty(tcText))
                {
                    ToolCollection tc = new ToolCollection(toolColObjName);
                    tc.Parse(tcText);
                    // Tools with an empty WristA or WristB are skipped; the rest are placed by
                    // their AAngle and BAngle.
                    for (int i=0; i<tc.Count; i++)
                    {
                        Tool tool = tc.GetByIndex(i) as Tool;
                        if ((tool != null) && 
                            !string.IsNullOrEmpty(tool.WristA) &&
                            !string.IsNullOrEmpty(tool.WristB))
                        {
                            this.SetTool(tool);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places a tool by exact equality of its BAngle with a column angle and its AAngle with a
        /// row angle, so an angle outside the range, between steps or off by rounding matches no
        /// cell. Example: B from -90 step 15 and BAngle 30 selects column 8, since -90 + 8*15 = 30.
        /// </summary>
        private void SetTool(Tool tool)
        {
            for (int c = 0; c < nbrColumns; c++)
                if (ColumnAngle(c) == tool.BAngle)
                    for (int r = 0; r < nbrRows; r++)
                        if (RowAngle(r) == tool.AAngle)
                            AddToolToCell(dataGridView1.Rows[r].Cells[c], tool);
        }

        /// <summary>
        /// An empty cell gets a new one-tool list; a list already holding the same QuindosName is
        /// left unchanged, and a cell holding anything else keeps its value while the tool is
        /// dropped.
        /// </summary>
        private void AddToolToCell(System.Windows.Forms.DataGridViewCell cell, Tool tool)
        {
            if (cell.Value == null)
            {
                Tools tools = new Tools();
                tools.Add(tool);
                cell.Value = tools;
            }
            else
            {
                Tools tools = cell.Value as Tools;
                if (tools != null)
                {
                    if (!tools.IsIn(tool)) //qds names are canonical so names can't differ enmasse
                        tools.Add(tool);
                }
            }
        }

        /// <summary>
        /// Clears only the counted rows and columns; before any WristInfo is set both counts are 0
        /// and nothing changes.
        /// </summary>
        private void ClearTools()
        {
            dataGridView1.ClearSelection();
            for (int c = 0; c < nbrColumns; c++)
                for (int r = 0; r < nbrRows; r++)
                    dataGridView1.Rows[r].Cells[c].Value = null;
        }

        /// <summary>
        /// Adds a generated tool to every selected cell, empty or not; AddToolToCell skips it where
        /// that name is already present.
        /// </summary>
        private void CreateSelected()
        {
            foreach (System.Windows.Forms.DataGridViewCell cell in dataGridView1.SelectedCells)
            {
                Tool tool = CreateTool(cell);
                AddToolToCell(cell, tool);
                dataGridView1.Invalidate();
            }
        }

        /// <summary>
        /// The name is prefix, underscore, N or P for the sign of A, N or P for the sign of B, then
        /// floor|A|*1000 + floor|B| in brackets. With an empty prefix box: A -30, B 45 gives
        /// PRB_NP(30045); A 15.5, B -7.5 gives PRB_PN(15007). A prefix of only spaces trims to
        /// empty, giving _NP(30045).
        /// </summary>
        private Tool CreateTool(System.Windows.Forms.DataGridViewCell cell)
        {
            Tool tool = new Tool();
            tool.AAngle = this.RowAngle(cell.RowIndex);
            tool.BAngle = this.ColumnAngle(cell.ColumnIndex);
            string pfx;
            if (!string.IsNullOrEmpty(tbxPrefix.Text))
                 pfx = tbxPrefix.Text.Trim();
            else
                 pfx = "PRB";

            System.Text.StringBuilder sb = new System.Text.StringBuilder(pfx);
            // Zero counts as positive, so the origin cell would be named PRB_PP(0), the same name
            // NullTool builds for prefix PRB.
            if (tool.AAngle < 0.0)
                sb.Append("_N");
            else
                sb.Append("_P");

            if (tool.BAngle < 0.0)
                sb.Append("N");
            else
                sb.Append("P");

            sb.Append("(");
            double i = Math.Floor(Math.Abs(tool.AAngle)) * 1000.0 + Math.Floor(Math.Abs(tool.BAngle));
            sb.Append(i.ToString());
            sb.Append(")");
            tool.QuindosName = sb.ToString();
            return tool;
        }

        /// <summary>
        /// Inverse of the count formula in InitializeDataGridView: column c sits at MinBAngle +
        /// c*StepBAngle, and RowAngle does the same for A.
        /// </summary>
        private double ColumnAngle(int i)
        { // returns column angle
            return this.wristInfo.MinBAngle + i * this.wristInfo.StepBAngle;
        }

        private double RowAngle(int i)
        { // returns row angle
            return this.wristInfo.MinAAngle + i * this.wristInfo.StepAAngle;
        }

        /// <summary>
        /// Space with no modifier and exactly one selected cell toggles it: an empty cell gets a
        /// generated tool unless both its angles are 0, and an occupied cell loses all its tools at
        /// once.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyData == System.Windows.Forms.Keys.Space) && (dataGridView1.SelectedCells.Count == 1))
            {
                if (dataGridView1.CurrentCell.Value == null)
                {
                    if ((this.ColumnAngle(dataGridView1.CurrentCell.ColumnIndex) != 0.0) ||
                        (this.RowAngle(dataGridView1.CurrentCell.RowIndex) != 0.0))
                        this.CreateSelected();
                }
                else
                {
                    dataGridView1.CurrentCell.Value = null;
                }
            }
        }

        /// <summary>
        /// Rebuilds the context menu on each right-click; the menu stays empty when the click
        /// misses a cell or hits the empty origin cell.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Windows.Forms.DataGridView.HitTestInfo hitest = dataGridView1.HitTest(e.X, e.Y);
                System.Windows.Forms.DataGridViewCell cell = (hitest.Type == System.Windows.Forms.DataGridViewHitTestType.Cell)
                    ? dataGridView1.Rows[hitest.RowIndex].Cells[hitest.ColumnIndex] : null;
               
                this.contextMenu.Items.Clear();
                if (cell != null)
                {
                    // With at most one cell selected, the clicked cell becomes current; an
                    // occupied cell offers Create only when it holds a Tools list without its
                    // generated name, and always offers Delete and Edit.
                    if (dataGridView1.SelectedCells.Count <= 1)
                    {
                        dataGridView1.CurrentCell = cell;
                        if (cell.Value == null)
                        {
                            if ((this.ColumnAngle(cell.ColumnIndex) != 0.0) ||
                                (this.RowAngle(cell.RowIndex) != 0.0))
                                this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.createToolStripMenuItem });
                            else
                                return;
                        }
                        else
                        {
                            Tools tools = dataGridView1.CurrentCell.Value as Tools;
                            if (tools != null)
                            {
                                if (!tools.IsIn(this.CreateTool(dataGridView1.CurrentCell)))
                                    this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.createToolStripMenuItem });
                            }
                            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.deleteToolStripMenuItem, this.editToolStripMenuItem });
                        }
                    }
                    else
                    {
                        // With several cells selected, Create and Delete are offered only if the
                        // click is inside the selection; they then act on every selected cell.
                        if (dataGridView1.SelectedCells.Contains(cell))
                            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.createToolStripMenuItem, this.deleteToolStripMenuItem });
                    }
                }
            }
        }

        private void dataGridView1_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }

        private void createToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateSelected();
        }

        /// <summary>
        /// Empties each selected cell completely, whatever number of tools it held.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (System.Windows.Forms.DataGridViewCell cell in dataGridView1.SelectedCells)
                cell.Value = null;
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Row headers paint only background, border, text and error icon, so they show no
        /// selection highlight; column headers return unhandled and paint by default. Data cells
        /// draw background and border, then their own fill, icon or origin marker, and never their
        /// text content.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            System.Drawing.Rectangle clip = e.CellBounds;
            System.Drawing.Graphics g = e.Graphics;
            int r = e.RowIndex;
            int c = e.ColumnIndex;

            if (e.ColumnIndex < 0)//row headers
            {
                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.Background);
                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.Border);
                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.ContentForeground);
                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.ErrorIcon);
                e.Handled = true;
                // The top-left corner (row and column -1) gets the A/B label at a fixed point in
                // grid coordinates.
                if (e.RowIndex == -1) //top Left
                    g.DrawString("A/B", dataGridView1.Font, System.Drawing.Brushes.Black, new System.Drawing.Point(60, 15));
            }
            if (e.ColumnIndex >= 0)
            {
                if (e.RowIndex < 0) //column header
                    return;

                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.Background);
                e.Paint(clip, System.Windows.Forms.DataGridViewPaintParts.Border);

                System.Drawing.Rectangle bounds = e.CellBounds;
                // Shrinking by one pixel keeps the fills off the right and bottom border lines
                // just painted.
                bounds.Width -= 1; bounds.Height -= 1;
                if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) == System.Windows.Forms.DataGridViewElementStates.Selected)
                {
                    using (System.Drawing.Brush gb = new System.Drawing.SolidBrush(dataGridView1.DefaultCellStyle.SelectionBackColor))
                    {
                        g.FillRectangle(gb, bounds);
                    }
                }

                // Occupied unselected cells get a light gray fill; the icon is centred at 16x16,
                // e.g. a 45x40 cell gives 44x39 bounds and an icon at offset (14, 11).
                if (e.Value != null)
                {
                    if ((e.State & System.Windows.Forms.DataGridViewElementStates.Selected) != System.Windows.Forms.DataGridViewElementStates.Selected)
                    {
                        using (System.Drawing.Brush gb = new System.Drawing.SolidBrush(System.Drawing.Color.LightGray))
                        {
                            g.FillRectangle(gb, bounds);
                        }
                    }

                    if (e.Value is Tools)
                    {
                        Tools tools = e.Value as Tools;
                        System.Drawing.Rectangle iconBounds = new Rectangle(bounds.X + bounds.Width / 2 - 8, bounds.Y + bounds.Height / 2 - 8, 16, 16);
                        // Counts 1 and 2 get their own icons; any other count, 0 included, gets
                        // the third.
                        switch (tools.Count)
                        {
                            case 1:
                                g.DrawIcon(probePin1, iconBounds);
                                break;
                            case 2:
                                g.DrawIcon(probePin2, iconBounds);
                                break;
                            default:
                                g.DrawIcon(probePin3, iconBounds);
                                break;
                        }
                    }
                }
                else if ((this.ColumnAngle(e.ColumnIndex) == 0.0) && (this.RowAngle(e.RowIndex) == 0.0))
                {
                    // An empty cell at A 0 and B 0 is filled red; it is also the cell where Space
                    // and the single-cell menu refuse to create.
                    using (System.Drawing.Brush gb = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
                    {
                        g.FillRectangle(gb, bounds);
                    }
                }

                e.Handled = true;
            }
        }

        private void dataGridView1_RowPrePaint(object sender, System.Windows.Forms.DataGridViewRowPrePaintEventArgs e)
        {
        }

        private void dataGridView1_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
        }
    }

    /// <summary>
    /// Per-cell tool list; membership is decided by QuindosName alone.
    /// </summary>
    internal class Tools : System.Collections.Generic.List<Tool>
    {
        /// <summary>
        /// One line per tool as name, A and B, joined with newlines; an empty list gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (Tool t in this)
            {
                if (sb.ToString().Length > 0)
                    sb.Append("\n");
                sb.Append(t.QuindosName);
                sb.Append("  A:");
                sb.Append(t.WristA);
                sb.Append("  B:");
                sb.Append(t.WristB);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Compares QuindosName with ==, so the match is ordinal and case-sensitive, and angles and
        /// other fields are ignored.
        /// </summary>
        public bool IsIn(Tool tool)
        {
            foreach (Tool t in this)
            {
                if (t.QuindosName == tool.QuindosName)
                    return true;
            }
            return false;
        }
    }
}
