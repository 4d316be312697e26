namespace CyveRio
{
    partial class LinesSelector
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.tbxFilter = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.lblDstTxtName = new System.Windows.Forms.Label();
            this.lblSrcTxt = new System.Windows.Forms.Label();
            this.lblDstTxt = new System.Windows.Forms.Label();
            this.lblSrcTxtName = new System.Windows.Forms.Label();
            this.listViewSrc = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.listViewDst = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tbxMax = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.tbxMax);
            this.pnlHeader.Controls.Add(this.lblMax);
            this.pnlHeader.Controls.Add(this.tbxFilter);
            this.pnlHeader.Controls.Add(this.lblFilter);
            this.pnlHeader.Controls.Add(this.lblDstTxtName);
            this.pnlHeader.Controls.Add(this.lblSrcTxt);
            this.pnlHeader.Controls.Add(this.lblDstTxt);
            this.pnlHeader.Controls.Add(this.lblSrcTxtName);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(778, 85);
            this.pnlHeader.TabIndex = 0;
            // 
            // tbxFilter
            // 
            this.tbxFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxFilter.Location = new System.Drawing.Point(105, 57);
            this.tbxFilter.Name = "tbxFilter";
            this.tbxFilter.Size = new System.Drawing.Size(275, 13);
            this.tbxFilter.TabIndex = 6;
            this.tbxFilter.TabStop = false;
            this.tbxFilter.TextChanged += new System.EventHandler(this.tbxFilter_TextChanged);
            // 
            // lblFilter
            // 
            this.lblFilter.Location = new System.Drawing.Point(12, 57);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(87, 13);
            this.lblFilter.TabIndex = 5;
            this.lblFilter.Text = "Filter";
            // 
            // lblDstTxtName
            // 
            this.lblDstTxtName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblDstTxtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDstTxtName.Location = new System.Drawing.Point(105, 35);
            this.lblDstTxtName.Name = "lblDstTxtName";
            this.lblDstTxtName.Size = new System.Drawing.Size(159, 13);
            this.lblDstTxtName.TabIndex = 4;
            // 
            // lblSrcTxt
            // 
            this.lblSrcTxt.Location = new System.Drawing.Point(12, 17);
            this.lblSrcTxt.Name = "lblSrcTxt";
            this.lblSrcTxt.Size = new System.Drawing.Size(87, 13);
            this.lblSrcTxt.TabIndex = 3;
            this.lblSrcTxt.Text = "Quelltext";
            // 
            // lblDstTxt
            // 
            this.lblDstTxt.Location = new System.Drawing.Point(12, 35);
            this.lblDstTxt.Name = "lblDstTxt";
            this.lblDstTxt.Size = new System.Drawing.Size(87, 13);
            this.lblDstTxt.TabIndex = 2;
            this.lblDstTxt.Text = "Zieltext";
            // 
            // lblSrcTxtName
            // 
            this.lblSrcTxtName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblSrcTxtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSrcTxtName.Location = new System.Drawing.Point(105, 17);
            this.lblSrcTxtName.Name = "lblSrcTxtName";
            this.lblSrcTxtName.Size = new System.Drawing.Size(159, 13);
            this.lblSrcTxtName.TabIndex = 0;
            // 
            // listViewSrc
            // 
            this.listViewSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSrc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewSrc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSrc.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewSrc.FullRowSelect = true;
            this.listViewSrc.GridLines = true;
            this.listViewSrc.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewSrc.Location = new System.Drawing.Point(0, 0);
            this.listViewSrc.Name = "listViewSrc";
            this.listViewSrc.Size = new System.Drawing.Size(735, 232);
            this.listViewSrc.TabIndex = 1;
            this.listViewSrc.UseCompatibleStateImageBehavior = false;
            this.listViewSrc.View = System.Windows.Forms.View.Details;
            this.listViewSrc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewSrc_MouseUp);
            this.listViewSrc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSrc_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 545;
            // 
            // listViewDst
            // 
            this.listViewDst.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewDst.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewDst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDst.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDst.FullRowSelect = true;
            this.listViewDst.GridLines = true;
            this.listViewDst.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewDst.Location = new System.Drawing.Point(0, 0);
            this.listViewDst.Name = "listViewDst";
            this.listViewDst.Size = new System.Drawing.Size(735, 203);
            this.listViewDst.TabIndex = 2;
            this.listViewDst.UseCompatibleStateImageBehavior = false;
            this.listViewDst.View = System.Windows.Forms.View.Details;
            this.listViewDst.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewDst_MouseUp);
            this.listViewDst.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDst_KeyDown);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 545;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(28, 107);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewSrc);
            this.splitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Panel1MinSize = 40;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewDst);
            this.splitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer1.Panel2MinSize = 40;
            this.splitContainer1.Size = new System.Drawing.Size(735, 439);
            this.splitContainer1.SplitterDistance = 232;
            this.splitContainer1.TabIndex = 3;
            this.splitContainer1.TabStop = false;
            // 
            // tbxMax
            // 
            this.tbxMax.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbxMax.Location = new System.Drawing.Point(489, 57);
            this.tbxMax.Name = "tbxMax";
            this.tbxMax.Size = new System.Drawing.Size(49, 13);
            this.tbxMax.TabIndex = 8;
            this.tbxMax.TabStop = false;
            this.tbxMax.Visible = false;
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(441, 57);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(42, 13);
            this.lblMax.TabIndex = 7;
            this.lblMax.Text = "max";
            this.lblMax.Visible = false;
            // 
            // LinesSelector
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlHeader);
            this.Name = "LinesSelector";
            this.Size = new System.Drawing.Size(778, 559);
            this.Load += new System.EventHandler(this.LinesSelector_Load);
            this.SizeChanged += new System.EventHandler(this.LinesSelector_SizeChanged);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblDstTxt;
        private System.Windows.Forms.Label lblSrcTxtName;
        private System.Windows.Forms.Label lblSrcTxt;
        private System.Windows.Forms.TextBox tbxFilter;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblDstTxtName;
        private System.Windows.Forms.ListView listViewSrc;
        private System.Windows.Forms.ListView listViewDst;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
