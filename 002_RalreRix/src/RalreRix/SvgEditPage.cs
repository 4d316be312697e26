/*
 * Edits one SVG drawing in a tab page with a scrollable DesignPanel and an SVG code editor,
 * switched by toolbar tags. The panel's DesignSvgObject holds the shapes: the toolbar adds,
 * deletes and reorders shapes on it and toggles the panel's grid and snap. GetXml rebuilds the svg
 * element from that object under a Root element. The code view shows the object's SVG text, and
 * going back to design parses the text into the same object, changing views only if the parse is
 * not flagged wrong. Dirtiness comes from the code editor while open and from the property grid,
 * and shows as a trailing asterisk on the title.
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
   public class SvgEditPage : CyveRio.MagicLibrary.Controls.TabPage, IEditPage
   {
      public delegate void DirtyChangeHandler(bool dirty);
      public event DirtyChangeHandler DirtyChanged;
      private void OnDirtyChanged(bool d)
      {
         if (DirtyChanged != null) DirtyChanged(d);
      }
      
      #region Initialise
      public SvgEditPage(Designer d, string name, DesignSvgObject svgO) : base(name)
      {
         designer = d;
         designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);

         // DESIGN PANEL
         // Design Panel (within panel with Scroll-Bars)
			designPanel = new DesignPanel(this, svgO);
			Panel outerPanel = new Panel();
			outerPanel.BackColor = System.Drawing.SystemColors.Control;
			outerPanel.Dock = DockStyle.Fill;
         outerPanel.AutoScrollPosition = new System.Drawing.Point(0, 0);
         outerPanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
         // The design panel sits at (5, 5) inside this auto-scrolling panel, which scrolls when
         // the design panel is larger than the page; the design panel is also given a reference to
         // it.
         outerPanel.AutoScroll = true;
			outerPanel.TabStop = true;
         outerPanel.Controls.Add(designPanel);
         designPanel.OuterPanel = outerPanel;
         designPanel.Location = new System.Drawing.Point(5, 5);
			this.Controls.Add(outerPanel);

			// CODE EDITOR
         codeEditor = new CodeEditor("svg");
         // The code editor starts hidden and is brought to the front only when the code view
         // opens.
         codeEditor.Visible = false;
         codeEditor.Dock = DockStyle.Fill;
         codeEditor.BorderStyle = BorderStyle.None;
         codeEditor.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular);
         this.Controls.Add(codeEditor);
      }
      #endregion

      #region Fields and Properties
      DesignPanel designPanel;
      CodeEditor codeEditor;
      Designer designer;
      #endregion

      #region IEditPage
      public DesignPanel DesignPanel { get { return designPanel; } }
      /// <summary>
      /// Reads the object's shapes, not the code editor, so unapplied text in the code view is not
      /// included.
      /// </summary>
      public XmlDocument GetXml()
      {
         XmlDocument xmlDoc = new XmlDocument();
         xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
         // The drawing is written from its shapes, so moves and new elements are saved; the
         // name goes back on the svg element.
         XmlDocument svgDoc = new XmlDocument();
         svgDoc.LoadXml(designPanel.DesignSvgObject.SvgString());
         svgDoc.DocumentElement.SetAttribute("QdsName", GetQdsName());
         // SelectNodes("svg") from the document node matches only a root element named svg in no
         // namespace; any other root leaves Root empty.
         XmlNodeList nl = svgDoc.SelectNodes("svg");
         foreach (XmlNode n in nl)
         {
            XmlNode i = xmlDoc.ImportNode(n, true);
            xmlDoc.DocumentElement.AppendChild(i);
         }
         return xmlDoc;
      }
      public string GetQdsName() { return designPanel.DesignSvgObject.QdsName; }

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
            case "tbbDelete":
					// Delete and reorder act on the object's current selection, then Invalidate
					// repaints the panel.
					designPanel.DesignSvgObject.DesignBaseShapes.DeleteSelected();
					designPanel.Invalidate();
               break;
            case "tbbGrid":
               // Grid and snap are toggled on the panel; each click flips the current setting.
               designPanel.Grid = !designPanel.Grid;
               break;
            case "tbbSnap":
               designPanel.Snap = !designPanel.Snap;
               break;
            case "tbbToFront":      
					designPanel.DesignSvgObject.DesignBaseShapes.ToFront();
					designPanel.Invalidate();
               break;
            case "tbbToBack":
					designPanel.DesignSvgObject.DesignBaseShapes.ToBack();
					designPanel.Invalidate();
               break;
            case "tbbRect":
               // Each shape button passes the name of the SVG element to create to the panel.
               designPanel.NewSvgElement("rect");
               break;
            case "tbbCircle":
               designPanel.NewSvgElement("circle");
               break;
            case "tbbEllipse":
               designPanel.NewSvgElement("ellipse");
               break;
            case "tbbLine":
               designPanel.NewSvgElement("line");
               break;
            case "tbbPath":
               designPanel.NewSvgElement("path");
               break;
            case "tbbPolyline":
               designPanel.NewSvgElement("polyline");
               break;
            case "tbbPolygon":
               designPanel.NewSvgElement("polygon");
               break;
            case "tbbText":
               designPanel.NewSvgElement("text");
               break;
            case "tbbMarkerLine":
               designPanel.NewSvgElement("markerline");
               break;
            case "tbbImage":
               designPanel.NewSvgElement("image");
               break;
            case "tbbComment":
               codeEditor.CommentSelection(true);
               break;
            case "tbbUncomment":
               codeEditor.CommentSelection(false);
               break;   
			   case "tbbCode":
               ShowCode();
               break;
            case "tbbDesign":
               ShowDesign();
               break;
         }
      }
      bool code = false;
      public bool Code { get { return code; } }
      /// <summary>
      /// Unlike the other pages there is no null guard: the title is always set from the object's
      /// QdsName, with one trailing asterisk when dirty, as in "Map*".
      /// </summary>
      public void SetTitle(bool dirty)
      {
         Title = designPanel.DesignSvgObject.QdsName;
         if (dirty && !this.Title.EndsWith("*")) { Title += "*"; }
         if (!dirty && this.Title.EndsWith("*")) { Title = Title.Substring(0, Title.Length - 1); }      
      }
      # endregion

      /// <summary>
      /// The editor receives the object's SVG text directly, without the Root wrapper that GetXml
      /// adds.
      /// </summary>
      void ShowCode()
      {
         code = true;
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
         designer.Tools.Visible = false;
         codeEditor.Text = designPanel.DesignSvgObject.SvgString();
         // Removed again in ShowDesign once the text parses without being flagged wrong.
         codeEditor.DirtyChanged += new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
         codeEditor.Visible = true;
         codeEditor.BringToFront();
         this.Cursor = Util.RestoreCursor();
         designer.ViewDesign.SetToolbar("tbSvgEdit");
      }

      /// <summary>
      /// The text is parsed into the existing object even when it is flagged wrong; in that case
      /// the code view stays open and only the title and cursor are updated.
      /// </summary>
      void ShowDesign()
      {
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
         designPanel.DesignSvgObject.Parse(new StringReader(codeEditor.Text));
         
			if (!designPanel.DesignSvgObject.IsWrong)
			{
			   code = false;
				designer.Tools.Visible = true;
				codeEditor.DirtyChanged -= new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
				codeEditor.Visible = false;
				designPanel.Refresh();
            designer.ViewProperties.PropertyGrid.Refresh();
            designer.ViewDesign.SetToolbar("tbSvgDesign");
         }
         SetTitle(dirty);
         this.Cursor = Util.RestoreCursor();
      }
 
      /// <summary>
      /// Null is ignored, so the property grid keeps its previous selection.
      /// </summary>
      public void SetSelectedObjects(object[]o) { if (o!=null)designer.ViewProperties.PropertyGrid.SelectedObjects = o; }
      public void SetSelectedObjects(object o) { if (o!=null)designer.ViewProperties.PropertyGrid.SelectedObject = o; }
      
      // HELPERS
      private void DirtyHasChanged(bool d) { Dirty = d; }
      /// <summary>
      /// A property grid edit marks the page dirty and repaints the panel so the changed values are
      /// drawn.
      /// </summary>
      void ViewProperties_PropertyValueChanged(object sender, System.EventArgs e) 
      { 
         Dirty = true;
         designPanel.Refresh();
      }
   }
}
