namespace RalreRix
{
    partial class XMLSelect
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btmOK;
        private System.Windows.Forms.Label lblSelect;
        private System.Windows.Forms.RadioButton rbtItemList;
        private System.Windows.Forms.RadioButton rbtXML;
        private System.Windows.Forms.RadioButton rbtQKey;
        private System.Windows.Forms.RadioButton rbtQPrescript;
        private System.Windows.Forms.RadioButton rbtTableHeader;
        private System.Windows.Forms.RadioButton rbtColorTable;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 
        private void InitializeComponent()
        {
            this.btmOK = new System.Windows.Forms.Button();
            this.lblSelect = new System.Windows.Forms.Label();
            this.rbtItemList = new System.Windows.Forms.RadioButton();
            this.rbtXML = new System.Windows.Forms.RadioButton();
            this.rbtQKey = new System.Windows.Forms.RadioButton();
            this.rbtQPrescript = new System.Windows.Forms.RadioButton();
            this.rbtTableHeader = new System.Windows.Forms.RadioButton();
            this.rbtColorTable = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // btmOK
            // 
            this.btmOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btmOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btmOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmOK.Location = new System.Drawing.Point(181, 189);
            this.btmOK.Name = "btmOK";
            this.btmOK.Size = new System.Drawing.Size(75, 23);
            this.btmOK.TabIndex = 0;
            this.btmOK.Text = "OK";
            this.btmOK.UseVisualStyleBackColor = true;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Location = new System.Drawing.Point(13, 13);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(69, 13);
            this.lblSelect.TabIndex = 1;
            this.lblSelect.Text = "Select a type";
            // 
            // rbtItemList
            // 
            this.rbtItemList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtItemList.Location = new System.Drawing.Point(16, 63);
            this.rbtItemList.Name = "rbtItemList";
            this.rbtItemList.Size = new System.Drawing.Size(167, 17);
            this.rbtItemList.TabIndex = 2;
            this.rbtItemList.Text = "ItemList";
            this.rbtItemList.UseVisualStyleBackColor = true;
            this.rbtItemList.CheckedChanged += new System.EventHandler(this.rbtItemList_CheckedChanged);
            // 
            // rbtXML
            // 
            this.rbtXML.Checked = true;
            this.rbtXML.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtXML.Location = new System.Drawing.Point(16, 40);
            this.rbtXML.Name = "rbtXML";
            this.rbtXML.Size = new System.Drawing.Size(167, 17);
            this.rbtXML.TabIndex = 3;
            this.rbtXML.TabStop = true;
            this.rbtXML.Text = "XML";
            this.rbtXML.UseVisualStyleBackColor = true;
            this.rbtXML.CheckedChanged += new System.EventHandler(this.rbtXML_CheckedChanged);
            // 
            // rbtQKey
            // 
            this.rbtQKey.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtQKey.Location = new System.Drawing.Point(16, 86);
            this.rbtQKey.Name = "rbtQKey";
            this.rbtQKey.Size = new System.Drawing.Size(167, 17);
            this.rbtQKey.TabIndex = 4;
            this.rbtQKey.Text = "QKey";
            this.rbtQKey.UseVisualStyleBackColor = true;
            this.rbtQKey.CheckedChanged += new System.EventHandler(this.rbtQKey_CheckedChanged);
            // 
            // rbtQPrescript
            // 
            this.rbtQPrescript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtQPrescript.Location = new System.Drawing.Point(16, 109);
            this.rbtQPrescript.Name = "rbtQPrescript";
            this.rbtQPrescript.Size = new System.Drawing.Size(167, 17);
            this.rbtQPrescript.TabIndex = 5;
            this.rbtQPrescript.Text = "QPrescript";
            this.rbtQPrescript.UseVisualStyleBackColor = true;
            this.rbtQPrescript.CheckedChanged += new System.EventHandler(this.rbtQPrescript_CheckedChanged);
            // 
            // rbtTableHeader
            // 
            this.rbtTableHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtTableHeader.Location = new System.Drawing.Point(16, 132);
            this.rbtTableHeader.Name = "rbtTableHeader";
            this.rbtTableHeader.Size = new System.Drawing.Size(167, 17);
            this.rbtTableHeader.TabIndex = 6;
            this.rbtTableHeader.Text = "TableHeader";
            this.rbtTableHeader.UseVisualStyleBackColor = true;
            this.rbtTableHeader.CheckedChanged += new System.EventHandler(this.rbtTableHeader_CheckedChanged);
            // 
            // rbtColorTable
            // 
            this.rbtColorTable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtColorTable.Location = new System.Drawing.Point(16, 155);
            this.rbtColorTable.Name = "rbtColorTable";
            this.rbtColorTable.Size = new System.Drawing.Size(167, 17);
            this.rbtColorTable.TabIndex = 7;
            this.rbtColorTable.Text = "ColorTable";
            this.rbtColorTable.UseVisualStyleBackColor = true;
            this.rbtColorTable.CheckedChanged += new System.EventHandler(this.rbtColorTable_CheckedChanged);
            // 
            // XMLSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 224);
            this.ControlBox = false;
            this.Controls.Add(this.rbtColorTable);
            this.Controls.Add(this.rbtTableHeader);
            this.Controls.Add(this.rbtQPrescript);
            this.Controls.Add(this.rbtQKey);
            this.Controls.Add(this.rbtXML);
            this.Controls.Add(this.rbtItemList);
            this.Controls.Add(this.lblSelect);
            this.Controls.Add(this.btmOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "XMLSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XMLSelect";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
