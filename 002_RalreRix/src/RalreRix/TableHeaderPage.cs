/*
 * Edits a table header list in two views stacked in one tab page: a design control and an XML code
 * editor. ShowCode writes the current HeaderList as XML into the code editor and brings it to the
 * front. ShowDesign parses the editor text back into a new TableHeaderList and returns to the
 * design view only if that succeeds. Dirty notices from either editor and from property grid edits
 * all go through the Dirty property, which raises DirtyChanged and keeps a trailing "*" on the
 * title in step. The toolbar handler picks a view by the clicked button's Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;


using RalreRix.Editors;
using CyveRio.MagicLibrary.Controls;
using CyveRio.DsgControls;
using RalreRix.QControls;


namespace RalreRix
{
    public class TableHeaderPage : CyveRio.MagicLibrary.Controls.TabPage, IEditPage
    {
        public delegate void DirtyChangeHandler(bool dirty);
        public event DirtyChangeHandler DirtyChanged;

        private void OnDirtyChanged(bool d)
        {
            if (DirtyChanged != null)
                DirtyChanged(d);
        }


        /// <summary>
        /// Backing field for Dirty; set it through the property so the event and the title stay in
        /// step.
        /// </summary>
        private bool dirty = false;

        private EditTableHeader ucEditTableHeader;
        /// <summary>
        /// True while the XML view is shown; ShowCode sets it, and ShowDesign clears it only after
        /// the text parses.
        /// </summary>
        private bool code;
        private CodeEditor codeEditor;
        private Designer designer;


        public TableHeaderPage(Designer d, string name)
            : base(name)
        {
            designer = d;
            // Any edit in the designer's property grid marks this page dirty.
            designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);

            ucEditTableHeader = new EditTableHeader(0);
            ucEditTableHeader.Dock = DockStyle.Fill;
            ucEditTableHeader.DirtyChanged += new EditTableHeader.DirtyChangeHandler(DirtyHasChanged);

            Controls.Add(ucEditTableHeader);

            // Code view page
            codeEditor = new CodeEditor("xml");
            // Both editors fill the page, so visibility and z-order decide which one is seen; the
            // code editor starts hidden.
            codeEditor.Visible = false;
            codeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            codeEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            codeEditor.Font = new Font("Courier New", 10, FontStyle.Regular);

            Controls.Add(codeEditor);
        }


        #region public methods ------------------

        public TableHeaderList HeaderList
        {
            get { return ucEditTableHeader.HeaderList; }
            set { ucEditTableHeader.HeaderList = value; }
        }

        public XmlDocument GetXml()
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("Root"));
            // ShowDesign later looks for a TableHeader element directly under this root element
            // when it reads the text back.
            ucEditTableHeader.HeaderList.Format(document.DocumentElement);
            return document;
        }

        public string GetQdsName()
        {
            return HeaderList.QdsName;
        }


        public bool Dirty
        {
            get { return dirty; }
            set
            {
                // The event fires only on a real change, but SetTitle runs on every set, so
                // assigning the same value still brings the title back in step.
                if (dirty != value) { dirty = value; OnDirtyChanged(dirty); }
                SetTitle(dirty);
            }
        }


        public void ToolbarButtonClicked(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e, IEditPage page)
        {
            ToolBarButton clickedButton = e.Button;

            // Buttons whose Tag is neither of these two strings do nothing here.
            switch (clickedButton.Tag.ToString())
            {
                case "tbbCode":
                    ShowCode();
                    break;

                case "tbbDesign":
                    ShowDesign();
                    break;
            }
        }

        public bool IsValid
        {
            // The page always reports itself valid, and the setter discards its value.
            get { return true; }

            set { }
        }


        public bool Code
        {
            get { return code; }
        }

        #endregion


        #region logic helpers ------------------

        public void SetTitle(bool dirty)
        {
            // The title changes only when QdsName is not null. It is reset to QdsName first, so
            // QdsName "abc" with dirty true gives "abc*" and with dirty false gives "abc".
            if (HeaderList.QdsName != null)
            {
                Title = HeaderList.QdsName;
                if (dirty && !Title.EndsWith("*"))
                    Title += "*";
                if (!dirty && Title.EndsWith("*"))
                {
                    Title = Title.Substring(0, Title.Length - 1);
                }
            }
        }


        private void ShowCode()
        {
            code = true;
            Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);

            designer.Tools.Visible = false;

            using (StringWriter sw = new StringWriter())
            {
                XmlDocument doc = GetXml();
                doc.Save(sw);

                codeEditor.Text = "";
                codeEditor.Text = sw.ToString();

                sw.Close();
            }

            codeEditor.Visible = true;
            // While the XML view is shown, edits in the code editor feed Dirty; ShowDesign unhooks
            // this again on a successful parse.
            codeEditor.DirtyChanged += new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
            codeEditor.BringToFront();
            designer.ViewDesign.SetToolbar("tbXmlEdit");
            Cursor = Util.RestoreCursor();
        }

        private void ShowDesign()
        {
            Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);

            // Check that the meta data is ok
            XmlDocument metaDoc = new XmlDocument();
            // With no resolver, loading the editor text does not fetch external DTDs or entities.
            metaDoc.XmlResolver = null;

            try
            {
                metaDoc.Load(new StringReader(codeEditor.Text));
                // Any exception from loading the XML or building the list goes to the empty catch
                // below, so the code view, the tools, the toolbar and the code flag all stay as
                // they were.
                TableHeaderList l = new TableHeaderList(metaDoc.DocumentElement.SelectSingleNode("TableHeader"));

                ucEditTableHeader.HeaderList = l;
                designer.Tools.Visible = true;

                codeEditor.DirtyChanged -= new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
                codeEditor.Visible = false;

                code = false;

                designer.ViewProperties.PropertyGrid.Refresh();

                designer.ViewDesign.SetToolbar("tbTableHeaderEdit");
                ucEditTableHeader.Refresh();
            }
            catch { } // ignore bad xml


            // The title and cursor are restored whether or not the parse succeeded.
            SetTitle(dirty);
            Cursor = Util.RestoreCursor();
        }


        #endregion

        #region eventhandlers ------------------

        /// <summary>
        /// Shared by the design control and the code editor, so both report through Dirty.
        /// </summary>
        private void DirtyHasChanged(bool d)
        {
            Dirty = d;
        }

        #endregion

        private void ViewProperties_PropertyValueChanged(object sender, System.EventArgs e)
        {
            Dirty = true;
        }


    }
}
