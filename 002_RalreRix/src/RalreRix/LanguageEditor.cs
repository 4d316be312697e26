/*
 * A user control for editing the per-language Text and ToolTipText of each named element in an XML
 * dialog description. Setting Xml rebuilds a preview of the dialog in panel1 and applies the
 * active language. It then indexes every language node by DsgName in a sorted list. Previous and
 * Next move a counter through that list with wraparound; SetSelected shows the entry in the
 * property grid and highlights its preview control red. Grid edits are written back into the XML
 * node, set Dirty and refresh the preview.
 */
namespace RalreRix
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml;
  using Util = CyveRio.DsgControls.Util;

  public class LanguageEditor : UserControl
  {
    public delegate void DirtyChangeHandler(bool dirty);
    public event DirtyChangeHandler DirtyChanged;
    /// <summary>
    /// Raised on every assignment to Dirty, even when the value does not change.
    /// </summary>
    private void OnDirtyChanged(bool d)
    {
      if (DirtyChanged != null)
        DirtyChanged(d);
    }


    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btmPrev;
    private System.Windows.Forms.Button btmNext;
    private System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.SplitContainer splitContainer1;

    /// <summary>
    /// Keys are DsgName strings and values are the XML elements; SortedList orders by key, so
    /// Previous/Next walk the elements alphabetically by DsgName.
    /// </summary>
    private System.Collections.SortedList lngNodes = null;
    private System.Xml.XmlDocument xdoc = null;
    /// <summary>
    /// Index into lngNodes of the current entry; SaveGridToNode writes to the node at this index.
    /// </summary>
    private int counter = 0;
    private EditTextAndTooltip lastObject = null;
    private bool dirty = false;

    /// <summary>
    /// Highlighted preview control and its colour before highlighting, restored when the selection
    /// moves.
    /// </summary>
    private Control lastSelected = null;
    private Color lastBackcolor;

    /// <summary>
    /// Constructor
    /// </summary>
    public LanguageEditor(DlgEditPage parent)
    {     
      this.InitializeComponent();
      
      btmPrev.Text = Util.GetLng("Previous");
      btmNext.Text = Util.GetLng("Next");
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
      // Util.ActiveLngChanged is static and would keep this control alive; Dispose removes the
      // handler.
      Util.ActiveLngChanged += new Util.ActiveLngHandler(Util_ActiveLngChanged);
    }

    protected override void Dispose(bool disposing)
    {
      // A freshly created delegate removes the handler because delegate equality compares target
      // and method.
      this.propertyGrid1.PropertyValueChanged -= new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
      Util.ActiveLngChanged -= new Util.ActiveLngHandler(Util_ActiveLngChanged);

      base.Dispose(disposing);
    }


    void propertyGrid1_PropertyValueChanged(object s,PropertyValueChangedEventArgs e)
    {
      SaveGridToNode();
    } 

    void Util_ActiveLngChanged(string lng)
    {
      UpdateLanguageInPreview(panel1);
    }


    /// <summary>
    /// Get/Set the XmlDocument
    /// </summary>
    public XmlDocument Xml
    {
      get { return xdoc; }
      set 
      {
        // Selection state is reset before the preview is rebuilt, because the old preview controls
        // are cleared. CreateLngNodes reads value.DocumentElement, so a null document ends in an
        // exception.
        xdoc = value; 
        counter = 0;
        lastObject = null;
        lastSelected = null;
        propertyGrid1.SelectedObject = null;
        CreateDialogPreview();
        UpdateLanguageInPreview(panel1);
        CreateLngNodes(); 
      }
    }

    /// <summary>
    /// Get/Set if the dialog is dirty
    /// </summary>
    public bool Dirty
    {
      get { return this.dirty; }
      set { this.dirty = value;
            OnDirtyChanged(this.dirty); }
    }


        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btmPrev = new System.Windows.Forms.Button();
            this.btmNext = new System.Windows.Forms.Button();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoScrollMargin = new System.Drawing.Size(30, 30);
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20);
            this.panel1.Size = new System.Drawing.Size(674, 600);
            this.panel1.TabIndex = 0;
            // 
            // btmPrev
            // 
            this.btmPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmPrev.Location = new System.Drawing.Point(15, 15);
            this.btmPrev.Name = "btmPrev";
            this.btmPrev.Size = new System.Drawing.Size(135, 23);
            this.btmPrev.TabIndex = 1;
            this.btmPrev.Text = "previous";
            this.btmPrev.UseVisualStyleBackColor = true;
            this.btmPrev.Click += new System.EventHandler(this.btmPrev_Click);
            // 
            // btmNext
            // 
            this.btmNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btmNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btmNext.Location = new System.Drawing.Point(233, 15);
            this.btmNext.Name = "btmNext";
            this.btmNext.Size = new System.Drawing.Size(135, 23);
            this.btmNext.TabIndex = 2;
            this.btmNext.Text = "next";
            this.btmNext.UseVisualStyleBackColor = true;
            this.btmNext.Click += new System.EventHandler(this.btmNext_Click);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new System.Drawing.Point(8, 75);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(360, 540);
            this.propertyGrid1.TabIndex = 3;
            this.propertyGrid1.ToolbarVisible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(15, 15, 5, 15);
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);
            this.splitContainer1.Panel2.Controls.Add(this.btmNext);
            this.splitContainer1.Panel2.Controls.Add(this.btmPrev);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(5, 15, 15, 12);
            this.splitContainer1.Size = new System.Drawing.Size(1085, 630);
            this.splitContainer1.SplitterDistance = 694;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 4;
            // 
            // LanguageEditor
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitContainer1);
            this.Name = "LanguageEditor";
            this.Size = new System.Drawing.Size(1085, 630);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    private void CreateDialogPreview()
    {
      // Old preview controls are removed before XmlFormatter builds new ones from xdoc.
      panel1.Controls.Clear();

      XmlFormatter formatter = new XmlFormatter(panel1);
      formatter.CreateControls(xdoc);
    }

    /// <summary>
    /// Walks the control tree depth-first, including children of IDialog controls. The control
    /// whose Tag matches the grid's DsgName first receives the grid's unsaved Text and ToolTip;
    /// every IDialog control is then switched to the active language.
    /// </summary>
    private void UpdateLanguageInPreview(Control c)
    {
      RalreRix.QControls.IDialog iD;
      EditTextAndTooltip t;

      foreach (Control ctrl in c.Controls)
      {
        iD = ctrl as RalreRix.QControls.IDialog;
        if (iD != null)
        { 
          // The cast holds because this class only sets SelectedObject to an EditTextAndTooltip or
          // null.
          t = (EditTextAndTooltip)propertyGrid1.SelectedObject;
          if (t != null)
          {
            if (t.DsgName == (string)ctrl.Tag)
            {
              iD.LanguageText = t.Text;
              iD.ToolTipText = t.ToolTip;
            }
          }
          iD.UpdateLang(Util.ActiveLng);
        }

        if (ctrl.Controls.Count > 0)
        {
          UpdateLanguageInPreview(ctrl);
        }
      }
    }

    /// <summary>
    /// Create the Nodes List which contains all language nodes
    ///   the key in the List is the DsgName of the control
    ///   the value of the List contains the Xml element 
    /// </summary>
    private void CreateLngNodes()
    {
      // A new list is built on each load, dropping entries from the previous document.
      lngNodes = new SortedList();
      CreateLngNodesRec(xdoc.DocumentElement);     
    }

    /// <summary>
    /// Recursive nodes of all language nodes 
    /// </summary>
    /// <param name="xns">current node</param>
    private void CreateLngNodesRec(XmlNode xns)
    {
      Type t;
      string dsg;

      foreach (XmlNode eNode in xns)
      {
        // Only elements named after a type in RalreRix.QControls.Dialog are collected or descended
        // into; Type.GetType without an assembly name searches only the calling assembly and
        // mscorlib.
        t = Type.GetType("RalreRix.QControls.Dialog." + eNode.Name);
        if (t != null)
        {
          dsg = null;
          // A missing DsgName attribute makes GetNamedItem return null and throws here. A
          // duplicate DsgName makes SortedList.Add throw, keeping the first node. Both exceptions
          // are swallowed and children are still visited.
          try
          {
            dsg = eNode.Attributes.GetNamedItem("DsgName").Value.ToString();
            if (dsg != null)
              lngNodes.Add(dsg, eNode);
          }
          catch
          {
          }
          if (eNode.HasChildNodes)
          {
            CreateLngNodesRec(eNode);
          }
        }
      }

    }

    /// <summary>
    /// select the previous component in Control c
    /// </summary>
    private void btmPrev_Click(object sender, EventArgs e)
    {
      // Wraps backwards: with 5 nodes, counter 0 becomes 5 and then 4, the last entry.
      if (counter == 0)
        counter = lngNodes.Count;
      counter--;
      SetSelected();
    }

    /// <summary>
    /// select the next component in Control c
    /// </summary>
    private void btmNext_Click(object sender, EventArgs e)
    {
      // Wraps forwards: with 5 nodes, counter 4 becomes -1 and then 0. With an empty list the
      // counter moves but SetSelected does nothing.
      if (counter == lngNodes.Count - 1)
        counter = -1;
      counter++;
      SetSelected();
    }

    /// <summary>
    /// Save current object dataset
    /// </summary>
    private void SaveGridToNode()
    {
      // Text and ToolTipText child elements are created when missing, then lastObject's containers
      // are formatted into them.
      XmlNode current = (XmlNode)lngNodes.GetByIndex(counter);

      XmlNode n1 = current.SelectSingleNode("Text");
      if (n1 == null)
      {
        n1 = current.OwnerDocument.CreateElement("Text");
        current.AppendChild(n1);
      }
      lastObject.Text.Format(n1);

      XmlNode n2 = current.SelectSingleNode("ToolTipText");
      if (n2 == null)
      {
        n2 = current.OwnerDocument.CreateElement("ToolTipText");
        current.AppendChild(n2);
      }
      lastObject.ToolTip.Format(n2);

      Dirty = true;
      // Refreshes the preview so the edited control shows the new text at once.
      UpdateLanguageInPreview(panel1);
    }

    /// <summary>
    /// Set the selected Object in the editor
    /// </summary>
    private void SetSelected()
    {
      // Does nothing before a document is loaded or when it has no language nodes.
      if ((lngNodes != null) && (lngNodes.Count > 0))
      {
        string key = (string)lngNodes.GetKey(counter);
        // A new wrapper is parsed from the node each time, so previously saved edits appear in the
        // grid.
        EditTextAndTooltip tt = new EditTextAndTooltip(key,(XmlNode)lngNodes.GetByIndex(counter));
        propertyGrid1.SelectedObject = tt;
        propertyGrid1.ExpandAllGridItems();
        lastObject = tt;

        // Restores the previous highlight before searching for the new control.
        if (lastSelected != null)
          lastSelected.BackColor = this.lastBackcolor;

        HighlightControl(panel1, key);
      }
    }

    private void HighlightControl(Control c, string dsg)
    {
      RalreRix.QControls.IDialog iD;

      foreach (Control ctrl in c.Controls)
      {
        iD = ctrl as RalreRix.QControls.IDialog;
        if (iD != null)
        {
          if (dsg == (string)ctrl.Tag)
          {
            this.lastBackcolor = ctrl.BackColor;
            this.lastSelected = ctrl;

            ctrl.BackColor = Color.Red;
            // The return ends only this recursion level; callers further up keep looping over
            // their remaining children.
            return;
          }
        }
        if (ctrl.Controls.Count > 0)
        {
          HighlightControl( ctrl, dsg);
        }
      }
    }
  }


  /// <summary>
  /// Property-grid view of one language node: its DsgName plus Text and ToolTip containers parsed
  /// from the node's Text and ToolTipText children. A missing child leaves its container empty.
  /// SaveGridToNode writes the containers back.
  /// </summary>
  public class EditTextAndTooltip
  {
    private CyveRio.DsgControls.LanguageContainer lcText;
    private CyveRio.DsgControls.LanguageContainer lcTooltip;
    private string dsgname;

    public EditTextAndTooltip(string dsg ,XmlNode xn)
      {
      dsgname = dsg; 
      this.lcText = new CyveRio.DsgControls.LanguageContainer();
      this.lcTooltip = new CyveRio.DsgControls.LanguageContainer();

      XmlNode n = xn.SelectSingleNode("Text");
      if (n != null)
      {
        this.lcText.Parse(n);
      }

      n = xn.SelectSingleNode("ToolTipText");
      if (n != null)
      {
        this.lcTooltip.Parse(n);
      }
    }


    [Editor(typeof(CyveRio.DsgControls.NullEditor),typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverterAttribute(typeof(CyveRio.DsgControls.LngTextConverter)),
    Description("sprachabhängige Texte"),
    CategoryAttribute("Quindos specific")]
    public CyveRio.DsgControls.LanguageContainer Text
    {
      get { return lcText; }
      set { lcText = value; }
    }

    [Editor(typeof(CyveRio.DsgControls.NullEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverterAttribute(typeof(CyveRio.DsgControls.LngTextConverter)),
    Description("sprachabhängige ToolTips"),
    CategoryAttribute("Quindos specific")]
    public CyveRio.DsgControls.LanguageContainer ToolTip
    {
      get { return lcTooltip; }
      set { lcTooltip = value; }
    }

    /// <summary>
    /// Read-only, so the grid shows it without editing. It is matched against each preview
    /// control's Tag.
    /// </summary>
    [CategoryAttribute("Quindos specific")]
    public string DsgName
    {
      get { return dsgname; }
    }



  }
}
