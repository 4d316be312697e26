/*
 * Hosts an XML tree editor and a rich text box that fill the same area, with a toolbar that
 * switches between them. XML passed in through SourceXml or XmlDoc is validated by swapping it
 * into the tree and rolling back if validation fails. SourceXsd sets the schema the tree uses. The
 * code buttons write the loaded node or the schema as indented text, bring the text box to the
 * front, and disable the other buttons after recording their Enabled states. Leaving the XML text
 * view parses the edited text back through the same validation and restores the recorded states.
 * The restore has effect only after a DisableAllToolStripButtons call has taken a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections;

namespace CyveRio.DsgControls
{
	public class XmlEditControl: UserControl
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The tree holds the loaded XML node and schema. This control keeps no copy of either and
		/// reads them back from the tree whenever it needs them.
		/// </summary>
		private XmlEditTreeView _treeView;
		private ToolStrip _toolStrip;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
		private ContextMenuStrip _contextMenuTreeView;
		private ToolStripMenuItem renameItemToolStripMenuItem;
		private ToolStripMenuItem cutItemToolStripMenuItem;
		private ToolStripMenuItem copyItemToolStripMenuItem;
		private ToolStripMenuItem pasteItemToolStripMenuItem;
		private ToolStripMenuItem insertItemToolStripMenuItem;
		private ToolStripMenuItem textToolStripMenuItem;
		private ToolStripMenuItem elementToolStripMenuItem;
		private ToolStripMenuItem childElementToolStripMenuItem;
        private ToolStripMenuItem commentToolStripMenuItem;
        /// <summary>
        /// Shows the serialized XML or schema. Only XML text is parsed back, and only when the XML
        /// code button is unchecked.
        /// </summary>
        private CyveRio.SearchableControls.SearchableRichTextBox _textBox;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbShowXmlCode;
        private ToolStripButton tsbShowXsdCode;
        private ToolStripButton tsbValidate;
        private string _xmlSchemaName;
        /// <summary>
        /// Records the designer setting for the XML code button's visibility. Whether the button is
        /// enabled is tracked separately, through loaded XML.
        /// </summary>
        private bool _allowXmlCodeView = true;
        private bool _allowXsdCodeView = true;
        private SortedList _toolStripItems = new SortedList(); // store enable status of toolsTripItems;


        public XmlEditControl()
        {
            // Must run first, because every toolbar button and both views are null until it has
            // built them.
            InitializeComponent();
            // Both code views stay disabled until a schema or valid XML is set.
            this.tsbShowXsdCode.Enabled = false;
            this.tsbShowXmlCode.Enabled = false;
            // The text box and tree fill the same area. The text box was added first and so lies
            // in front, so the tree is raised here.
            this._treeView.BringToFront();
        }

        /// <summary>
        /// The components container owns the context menu, so the menu is released here when
        /// disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar is added last, so it is docked first and takes the top strip. The text box
        /// and tree then fill the remaining area beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlEditControl));
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowXmlCode = new System.Windows.Forms.ToolStripButton();
            this.tsbShowXsdCode = new System.Windows.Forms.ToolStripButton();
            this.tsbValidate = new System.Windows.Forms.ToolStripButton();
            this._contextMenuTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.childElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._textBox = new CyveRio.SearchableControls.SearchableRichTextBox();
            this._treeView = new CyveRio.DsgControls.XmlEditTreeView();
            this._toolStrip.SuspendLayout();
            this._contextMenuTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator1,
            this.tsbShowXmlCode,
            this.tsbShowXsdCode,
            this.tsbValidate});
            this._toolStrip.Location = new System.Drawing.Point(0, 0);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Size = new System.Drawing.Size(460, 25);
            this._toolStrip.TabIndex = 2;
            this._toolStrip.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "toolStripButton4";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbShowXmlCode
            // 
            this.tsbShowXmlCode.CheckOnClick = true;
            this.tsbShowXmlCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowXmlCode.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowXmlCode.Image")));
            this.tsbShowXmlCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowXmlCode.Name = "tsbShowXmlCode";
            this.tsbShowXmlCode.Size = new System.Drawing.Size(23, 22);
            this.tsbShowXmlCode.Text = "tsbShowXmlCode";
            this.tsbShowXmlCode.ToolTipText = "Show Xml Code";
            this.tsbShowXmlCode.Click += new System.EventHandler(this.tsbShowXmlCode_Click);
            // 
            // tsbShowXsdCode
            // 
            this.tsbShowXsdCode.CheckOnClick = true;
            this.tsbShowXsdCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowXsdCode.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowXsdCode.Image")));
            this.tsbShowXsdCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowXsdCode.Name = "tsbShowXsdCode";
            this.tsbShowXsdCode.Size = new System.Drawing.Size(23, 22);
            this.tsbShowXsdCode.Text = "tsbShowXsdCode";
            this.tsbShowXsdCode.ToolTipText = "Show Xsd Code";
            this.tsbShowXsdCode.Click += new System.EventHandler(this.tsbShowXsdCode_Click);
            // 
            // tsbValidate
            // 
            this.tsbValidate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbValidate.Image = ((System.Drawing.Image)(resources.GetObject("tsbValidate.Image")));
            this.tsbValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbValidate.Name = "tsbValidate";
            this.tsbValidate.Size = new System.Drawing.Size(23, 22);
            this.tsbValidate.Text = "toolStripButton5";
            this.tsbValidate.ToolTipText = "Validate Xml";
            this.tsbValidate.Click += new System.EventHandler(this.tsbValidate_Click);
            // 
            // _contextMenuTreeView
            // 
            this._contextMenuTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameItemToolStripMenuItem,
            this.cutItemToolStripMenuItem,
            this.copyItemToolStripMenuItem,
            this.pasteItemToolStripMenuItem,
            this.insertItemToolStripMenuItem});
            this._contextMenuTreeView.Name = "contextMenuStripTreeView";
            this._contextMenuTreeView.Size = new System.Drawing.Size(133, 114);
            // 
            // renameItemToolStripMenuItem
            // 
            this.renameItemToolStripMenuItem.Name = "renameItemToolStripMenuItem";
            this.renameItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.renameItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.renameItemToolStripMenuItem.Text = "&Rename";
            // 
            // cutItemToolStripMenuItem
            // 
            this.cutItemToolStripMenuItem.Name = "cutItemToolStripMenuItem";
            this.cutItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.cutItemToolStripMenuItem.Text = "&Cut";
            // 
            // copyItemToolStripMenuItem
            // 
            this.copyItemToolStripMenuItem.Name = "copyItemToolStripMenuItem";
            this.copyItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.copyItemToolStripMenuItem.Text = "&Copy";
            // 
            // pasteItemToolStripMenuItem
            // 
            this.pasteItemToolStripMenuItem.Name = "pasteItemToolStripMenuItem";
            this.pasteItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.pasteItemToolStripMenuItem.Text = "&Paste";
            // 
            // insertItemToolStripMenuItem
            // 
            this.insertItemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textToolStripMenuItem,
            this.elementToolStripMenuItem,
            this.childElementToolStripMenuItem,
            this.commentToolStripMenuItem});
            this.insertItemToolStripMenuItem.Name = "insertItemToolStripMenuItem";
            this.insertItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.insertItemToolStripMenuItem.Text = "&Insert";
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.textToolStripMenuItem.Text = "Text";
            // 
            // elementToolStripMenuItem
            // 
            this.elementToolStripMenuItem.Name = "elementToolStripMenuItem";
            this.elementToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
            this.elementToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.elementToolStripMenuItem.Text = "Element";
            // 
            // childElementToolStripMenuItem
            // 
            this.childElementToolStripMenuItem.Name = "childElementToolStripMenuItem";
            this.childElementToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Alt)));
            this.childElementToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.childElementToolStripMenuItem.Text = "ChildElement";
            // 
            // commentToolStripMenuItem
            // 
            this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
            this.commentToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.commentToolStripMenuItem.Text = "Comment";
            // 
            // _textBox
            // 
            this._textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBox.Location = new System.Drawing.Point(0, 25);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(460, 485);
            this._textBox.TabIndex = 3;
            this._textBox.Text = "";
            // 
            // _treeView
            // 
            this._treeView.AttForName = null;
            this._treeView.AttsTextOnly = true;
            this._treeView.AttsToShow = new string[0];
            this._treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView.Location = new System.Drawing.Point(0, 25);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(460, 485);
            this._treeView.SourceXml = null;
            this._treeView.SourceXsd = null;
            this._treeView.StartExpandLevel = -1;
            this._treeView.StartLevel = 0;
            this._treeView.StartLevelCount = 0;
            this._treeView.TabIndex = 0;
            this._treeView.TreeViewMode = CyveRio.DsgControls.EditTreeViewMode.None;
            // 
            // XmlEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._textBox);
            this.Controls.Add(this._treeView);
            this.Controls.Add(this._toolStrip);
            this.Name = "XmlEditControl";
            this.Size = new System.Drawing.Size(460, 510);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this._contextMenuTreeView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// Write-only, and hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public XmlDocument XmlDoc
        {
            set
            {
                // A null document is ignored. Only its root element is loaded, and it goes through
                // the same validation as SourceXml.
                if(value != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc = value;
                    this.SourceXml = xmlDoc.DocumentElement;
                }
            }
        }

        [Browsable(false)]
        public XmlSchema SourceXsd
        {
            set
            {
                // The question is asked only while XML is loaded. Yes clears the XML and returns
                // to the tree. No keeps the XML. The schema is replaced in both cases.
                if((this._treeView.SourceXml != null)
                    && MessageBox.Show("This will clear your XmlDocument!", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    this._treeView.SourceXml = null;
                    // A code view may be on screen when the XML is cleared, so the recorded button
                    // states are restored before returning to the tree.
                    this.EnableAllToolStripButtons();
                    this.tsbShowXmlCode.Enabled = false;
                    this.tsbShowXmlCode.Checked = false;
                    this._treeView.BringToFront();
                }
                // With a No answer, the kept XML is not checked against the new schema here.
                this._treeView.SourceXsd = value;
                // The schema view is available only while a schema is set.
                this.tsbShowXsdCode.Enabled = value != null;
            }
        }

        /// <summary>
        /// Write-only. A non-null node ends up in the tree only if it passes the silent validation
        /// in ValidateXml.
        /// </summary>
        [Browsable(false)]
        public XmlNode SourceXml
        {
            set
            {
                if(value != null)
                {
                    // Invalid XML is rejected. The previous tree and button state stay as they
                    // were.
                    if(this.ValidateXml(false, value))
                    {
                        // ValidateXml has already left the node in the tree, so only the button
                        // needs updating.
                        this.tsbShowXmlCode.Enabled = true;
                    }
                }
                else 
                {
                    this.tsbShowXmlCode.Enabled = false;
                    // Null clears both the tree and any text shown in the code view.
                    this._treeView.SourceXml = null;
                    this._textBox.Text = null;
                }
            }
        }

        /// <summary>
        /// Hiding the toolbar also removes the expand buttons, the view switching and validation
        /// from the user.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public bool ToolStripVisible
        {
            get
            {
                return this._toolStrip.Visible;
            }
            set
            {
                this._toolStrip.Visible = value;
            }
        }

        [Category("EditControl"), Browsable(true)]
        public bool AllowXmlCodeView
        {
            get
            {
                return this._allowXmlCodeView;
            }
            set
            {
                this._allowXmlCodeView = value;
                // This changes visibility only. Whether the button is enabled still depends on
                // loaded XML.
                this.tsbShowXmlCode.Visible = this._allowXmlCodeView;
            }
        }

        /// <summary>
        /// As with AllowXmlCodeView, this sets only visibility. The button is enabled only while a
        /// schema is set.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public bool AllowXsdCodeView
        {
            get
            {
                return this._allowXsdCodeView;
            }
            set
            {
                this._allowXsdCodeView = value;
                this.tsbShowXsdCode.Visible = this._allowXsdCodeView;
            }
        }

        /// <summary>
        /// Passes through to the tree. Toolbar buttons 1 to 4 also write this value, so the getter
        /// returns whichever was set last.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public int StartExpandLevel
        {
            get
            {
                return this._treeView.StartExpandLevel;
            }
            set
            {
                this._treeView.StartExpandLevel = value;
            }
        }

        /// <summary>
        /// Passes through to the tree. The designer sets it to null.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public string AttForName
        {
            get
            {
                return this._treeView.AttForName;
            }
            set
            {
                this._treeView.AttForName = value;
            }
        }

        /// <summary>
        /// edits the attributes shown for each node
        /// </summary>
        [Category("EditControl")]
        public string[] AttsToShow
        {
            get
            {
                return this._treeView.AttsToShow;
            }
            set
            {
                this._treeView.AttsToShow = value;
            }
        }

        /// <summary>
        /// Passes through to the tree. The designer sets it to true.
        /// </summary>
        [Category("EditControl")]
        public bool AttsTextOnly
        {
            get
            {
                return this._treeView.AttsTextOnly;
            }
            set
            {
                this._treeView.AttsTextOnly = value;
            }
        }

        /// <summary>
        /// Passes through to the tree. The designer sets it to None.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public EditTreeViewMode TreeViewMode
        {
            get
            {
                return this._treeView.TreeViewMode;
            }
            set
            {
                this._treeView.TreeViewMode = value;
            }
        }

        /// <summary>
        /// Passes through to the tree. The designer sets it to 0.
        /// </summary>
        [Category("EditControl"), Browsable(true)]
        public int StartLevel
        {
            get
            {
                return this._treeView.StartLevel;
            }
            set
            {
                this._treeView.StartLevel = value;
            }
        }

        /// <summary>
        /// Integer division truncates odd sizes. For example, a width of 461 gives a client x of
        /// 230.
        /// </summary>
        public Point CenterPoint()
        {
            // Returns the control's center in screen coordinates. For the default 460 x 510 size,
            // the client point is (230, 255).
            return (this.PointToScreen(new Point(this.Width / 2, this.Height/2)));
        }

        /// <summary>
        /// Puts newNode into the tree and validates it there. If validation fails, the previous
        /// node is put back and false is returned. On success the new node stays loaded. Validation
        /// here is never interactive.
        /// </summary>
        public bool ValidateXml(bool interactiv, XmlNode newNode)
        {
            // The current node is saved before the swap so it can be put back if validation fails.
            XmlNode oldNode = this._treeView.SourceXml;
            this._treeView.SourceXml = newNode;
            bool isNodesValid = this._treeView.ValidateXml(false);
            if(!isNodesValid)
            {
                // If no node was loaded before, this returns the tree to empty.
                this._treeView.SourceXml = oldNode;
                return false;
            }
            return true;
        }

        #region ToolstripEvents

        /// <summary>
        /// Buttons 1 to 4 set the tree's expand level to 1, 2, 3 and 4.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this._treeView.StartExpandLevel = 1;
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this._treeView.StartExpandLevel = 2;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this._treeView.StartExpandLevel = 3;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            this._treeView.StartExpandLevel = 4;
        }

        /// <summary>
        /// CheckOnClick toggles Checked before Click fires, so Checked here is the new state the
        /// user asked for.
        /// </summary>
        private void tsbShowXmlCode_Click(object sender, EventArgs e)
        {
            // This handler is wired only to tsbShowXmlCode, so the cast gives that button.
            ToolStripButton tsb = sender as ToolStripButton;
            if(tsb.Checked)
            {
                // If nothing is loaded or writing fails, the tree stays in front while the button
                // remains checked.
                this.ShowXmlCode();
            }
            else
            {
                // CheckOnClick has already cleared Checked. If the edited text is rejected, the
                // check is set again so the button matches the text view still on screen.
                if(!this.ShowXmlTree(true))
                {
                    tsb.Checked = true;
                }
            }
        }

        private void tsbShowXsdCode_Click(object sender, EventArgs e)
        {
            ToolStripButton tsb = sender as ToolStripButton;
            if(tsb.Checked)
            {
                // With no schema loaded, ShowXsdCode changes nothing.
                this.ShowXsdCode();
            }
            else
            {
                // Schema text is only shown, never parsed back, so the tree is shown without a
                // rebuild.
                this.ShowXmlTree(false);
            }
        }

        #endregion ToolstripEvents

        #region PrivateHelpers

        /// <summary>
        /// Called only when the XML code button becomes checked. It writes the tree's current node
        /// as indented text.
        /// </summary>
        private void ShowXmlCode()
        {
            this.Cursor = Cursors.WaitCursor;
            XmlNode xmlNode = this._treeView.SourceXml;
            if(xmlNode != null)
            {
                // The node is imported into a fresh document so that only this node and its
                // subtree are written, not the rest of its owner document.
                XmlDocument xDoc = new XmlDocument();
                // A deep import copies the node's whole subtree into the new document.
                XmlNode node = xDoc.ImportNode(xmlNode, true);
                xDoc.AppendChild(node);
                try
                {
                    StringBuilder sb = new StringBuilder();
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    settings.IndentChars = "    ";
                    using(XmlWriter tw = XmlWriter.Create(sb, settings))
                    {
                        xDoc.Save(tw);
                        tw.Flush();
                    }
                    this._textBox.Text = sb.ToString();
                    this._textBox.Visible = true;
                    this._textBox.BringToFront();
                    // Other buttons are disabled only after the text was written successfully. A
                    // failure leaves the toolbar as it was.
                    this.DisableAllToolStripButtons(this.tsbShowXmlCode);
                }
                catch (Exception ex) 
                {
                    // Writing failed before the text was replaced, so the tree stays in front and
                    // the toolbar is unchanged.
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // With no XML loaded the text is cleared and the view does not switch.
                this._textBox.Text = null;
            }
            // Both branches reach this line, because writing errors are caught above.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Works like ShowXmlCode. No import is needed here because XmlSchema.Write writes the
        /// schema directly.
        /// </summary>
        private void ShowXsdCode()
        {
            this.Cursor = Cursors.WaitCursor;
            // With no schema set, neither the text nor the view changes.
            if(this._treeView.SourceXsd != null)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    settings.IndentChars = "    ";
                    using(XmlWriter tw = XmlWriter.Create(sb, settings))
                    {
                        this._treeView.SourceXsd.Write(tw);
                        tw.Flush();
                    }
                    this._textBox.Text = sb.ToString();
                    this._textBox.Visible = true;
                    this._textBox.BringToFront();
                    this.DisableAllToolStripButtons(this.tsbShowXsdCode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// With rebuild set and text present, the text is parsed and validated before the tree is
        /// shown. On any failure it returns false and the text view stays in front. Empty text
        /// skips parsing and just shows the tree.
        /// </summary>
        private bool ShowXmlTree(bool rebuild)
        {
            if(rebuild && (!string.IsNullOrEmpty(this._textBox.Text)))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities in the edited text are not fetched
                // while parsing.
                xmlDoc.XmlResolver = null;
                try
                {
                    // Malformed text is reported here, and the text view stays in front so it can
                    // be corrected.
                    xmlDoc.LoadXml(this._textBox.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
                // Only the root element is passed on. Comments or processing instructions outside
                // it are dropped.
                XmlNode node = xmlDoc.DocumentElement;
                // On failure ValidateXml has already put the previous node back into the tree.
                if(!this.ValidateXml(false, node))
                {
                    return false;
                }
            }
            // Reached when rebuild is false, when the text is empty, or after the new node has
            // been accepted.
            this._treeView.BringToFront();
            this.EnableAllToolStripButtons();
            return true;
        }


        /// <summary>
        /// Takes a new snapshot of every toolbar item's Enabled state, keyed by the item's hash
        /// code. It then disables every button except tsb. Each call replaces the old snapshot, so
        /// a second call before EnableAllToolStripButtons would record the disabled states.
        /// </summary>
        private void DisableAllToolStripButtons(ToolStripButton tsb)
        {
            this._toolStripItems = new SortedList();
            foreach(ToolStripItem it in this._toolStrip.Items)
            {
                // SortedList.Add throws ArgumentException if two items return the same hash code.
                this._toolStripItems.Add(it.GetHashCode(), it.Enabled);

                // The separator is recorded too, but only buttons are disabled.
                ToolStripButton tsbItem = it as ToolStripButton;
                if((tsbItem != null) && (tsbItem != tsb))
                {
                    tsbItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Restores buttons from the last snapshot. Items missing from it, including every item
        /// before any snapshot has been taken, are left as they are.
        /// </summary>
        private void EnableAllToolStripButtons()
        {
            foreach(ToolStripItem it in this._toolStrip.Items)
            {
                ToolStripButton tsbItem = it as ToolStripButton;
                // Only buttons are restored. Non-button items are skipped even though they are in
                // the snapshot.
                if((tsbItem != null) && (this._toolStripItems.Contains(it.GetHashCode())))
                {
                    // The key's position is looked up first because GetByIndex takes an index, not
                    // a key.
                    int n = this._toolStripItems.IndexOfKey(it.GetHashCode());
                    it.Enabled = (bool)this._toolStripItems.GetByIndex(n);
                }
            }
        }

        /// <summary>
        /// The result is not used here. Any report to the user comes from the tree itself.
        /// </summary>
        private void tsbValidate_Click(object sender, EventArgs e)
        {
            // Validates in interactive mode, unlike the silent checks used when loading.
            this._treeView.ValidateXml(true);
        }

        #endregion
	}


}
