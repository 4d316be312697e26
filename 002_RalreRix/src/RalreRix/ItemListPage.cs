/*
 * Edits an item list in a tab page with two views, an EditItemList control and an XML code editor,
 * switched by the tbbCode and tbbDesign toolbar tags. GetXml writes the list under a Root element,
 * and the code view shows that text. Going back to design parses the text and builds a new
 * ItemList from the ItemList child of its root. Dirtiness comes from the list control, from the
 * code editor while it is open and from the property grid, and shows as a trailing asterisk on the
 * title.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Xml.Xsl;
using CyveRio.MagicLibrary.Controls;
using RalreRix.Editors;
using RalreRix.QControls;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
   public class ItemListPage : CyveRio.MagicLibrary.Controls.TabPage, IEditPage
   {
      public delegate void DirtyChangeHandler(bool dirty);
      public event DirtyChangeHandler DirtyChanged;
      private void OnDirtyChanged(bool d)
      {
         if (DirtyChanged != null) DirtyChanged(d);
      }
      
      #region Initialise
      public ItemListPage(Designer d, string name) : base(name)
      {
         designer = d;
         designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);

         // DESIGN PANEL
         ucEditList = new EditItemList(0);
         ucEditList.Dock = DockStyle.Fill;
			// The list control's dirty handler stays attached for the page's life; the code
			// editor's is attached only while the code view is open.
			ucEditList.DirtyChanged += new EditItemList.DirtyChangeHandler(DirtyHasChanged);
         this.Controls.Add(ucEditList);

         // CODE EDITOR
         codeEditor = new CodeEditor("xml");
         codeEditor.Visible = false;
         codeEditor.Dock = DockStyle.Fill;
         codeEditor.BorderStyle = BorderStyle.None;
         codeEditor.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular);
         this.Controls.Add(codeEditor);
      }
		#endregion

		#region Fields and Properties
		EditItemList ucEditList;
		CodeEditor codeEditor;
		Designer designer;

      /// <summary>
      /// Reads and replaces the list shown by the list control.
      /// </summary>
      public ItemList ItemList
      { 
         get { return ucEditList.ItemList; } 
         set { ucEditList.ItemList = value; }
      }
      #endregion 

      #region IEditPage
      /// <summary>
      /// Reads only the list control, not the code editor, so while the code view is open the
      /// result is the list as last loaded into the control.
      /// </summary>
      public XmlDocument GetXml()
      {
         XmlDocument xmlDoc = new XmlDocument();
         xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
         ucEditList.ItemList.Format(xmlDoc.DocumentElement);
         return xmlDoc;
      }
      public string GetQdsName() { return ItemList.QdsName; }

      bool dirty = false;
      public bool Dirty
      {
         get { return dirty; }
         set 
         { 
            if (dirty != value)
            {
               dirty = value;
               OnDirtyChanged(dirty);
            }
            SetTitle(dirty);
         }
      }

      public void ToolbarButtonClicked(Object sender, ToolBarButtonClickEventArgs e, IEditPage page)
      {
         ToolBarButton button = e.Button;
         switch(button.Tag.ToString())
			{
            case "tbbCode":
					ShowCode();
               break;
				case "tbbDesign":
					ShowDesign();
					break;             
         }
      }

      /// <summary>
      /// Always reports true, and assignments are ignored.
      /// </summary>
      public bool IsValid
      {
         get
         {
            return true;
         }
         set
         {
         }
      }

      bool code = false;
      public bool Code { get { return code; } }

      /// <summary>
      /// Skipped while the list has no QdsName, so the title keeps its previous text; otherwise,
      /// for a name "Items", the title is "Items*" when dirty and "Items" when clean.
      /// </summary>
      public void SetTitle(bool dirty)
      {
         if (ItemList.QdsName != null)
         {
            Title = ItemList.QdsName;
            if (dirty && !this.Title.EndsWith("*")) { Title += "*"; }
            if (!dirty && this.Title.EndsWith("*")) { Title = Title.Substring(0, Title.Length - 1); }
         }
      }
      # endregion

      /// <summary>
      /// code is set before the text is built; GetXml here does not depend on it.
      /// </summary>
      void ShowCode()
      {
         code = true;
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
         designer.Tools.Visible = false;
         StringWriter sw = new StringWriter();
         this.GetXml().Save(sw);
         codeEditor.Text = "";
         codeEditor.Text = sw.ToString();
         sw.Close();
         codeEditor.Visible = true;
         // Removed again in ShowDesign after a successful switch back.
         codeEditor.DirtyChanged += new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
         codeEditor.BringToFront();
         designer.ViewDesign.SetToolbar("tbXmlEdit");
         this.Cursor = Util.RestoreCursor();
      }
      
		/// <summary>
		/// If loading the text or building the ItemList throws, the exception is caught and the
		/// code view stays open, because the list, the flag and the editor are changed only after
		/// the new list is built.
		/// </summary>
		void ShowDesign()
		{
			Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.Load(new StringReader(codeEditor.Text));
				// The new list is built from the ItemList child of the root element, matching the
				// layout GetXml writes.
				ItemList itemList = new ItemList(xmlDoc.DocumentElement.SelectSingleNode("ItemList"));
				ucEditList.ItemList = itemList;
				designer.Tools.Visible = true;
				codeEditor.DirtyChanged -= new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
				codeEditor.Visible = false;
            code = false;
            designer.ViewProperties.PropertyGrid.Refresh();
            designer.ViewDesign.SetToolbar("tbItemListDesign");
				ucEditList.Refresh();
			}
			catch
			{}
			// The title is refreshed whether or not the switch succeeded.
			SetTitle(dirty);
         this.Cursor = Util.RestoreCursor();
      }

		// HELPERS
		private void DirtyHasChanged(bool d) { Dirty = d; }
      /// <summary>
      /// Any property grid edit marks the page dirty.
      /// </summary>
      void ViewProperties_PropertyValueChanged(object sender, System.EventArgs e) 
      { 
         Dirty = true;
      }
   }
}
