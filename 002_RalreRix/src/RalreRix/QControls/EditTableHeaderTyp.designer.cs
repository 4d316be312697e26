#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using CyveRio;
using RalreRix.Controls;
using CyveRio.DsgControls;
using static CyveRio.DsgControls.Util;

#endregion // Using directives


namespace RalreRix.QControls {
	//========================================================================

 public class EditTableHeaderTyp : UserControl, IToolTip {

  // BindTo
  private BindTo  bindTo;

  // control
  private EditTableHeader ucEditTableHeader;

  private System.Windows.Forms.RadioButton rbtListLocal;
  private System.Windows.Forms.RadioButton rbtListGlobal;

  private RalreRix.Controls.LabeledComboBox lbcTableHeaderName;

  /// <summary> 
  /// Erforderliche Designervariable.
  /// </summary>
  private System.Windows.Forms.ToolTip toolTip1;
  private System.ComponentModel.IContainer components;

  //-------------------------------------------------------------

  public EditTableHeaderTyp(int width) {
   InitializeComponent();

   // init controls
   rbtListLocal.Checked = true;
   Width = (width > 0) ? width : 300;
   ucEditTableHeader = new EditTableHeader(Width);
   ucEditTableHeader.Location = new Point(0, 50);
   ucEditTableHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
   ucEditTableHeader.Visible = false;
   this.Controls.Add(ucEditTableHeader);

   // EventHandler registrieren
   rbtListLocal.CheckedChanged += new EventHandler(rbtList_CheckedChanged);
   rbtListGlobal.CheckedChanged += new EventHandler(rbtList_CheckedChanged);


   Util.SetLanguageDependStrings(this);
   
   SetControls();
  }


  public BindTo BindTo {
   get {
    return bindTo;
   }
   set {
    bindTo = value;


    ucEditTableHeader.HeaderList = bindTo.HeaderList;
    lbcTableHeaderName.Text = bindTo.HeaderList.QdsName;
    switch (ucEditTableHeader.HeaderList.Typ) {
     case DBListTyp.GlobalList: {
      rbtListGlobal.Checked = true;
     } break;
     case DBListTyp.LocalList: {
      rbtListLocal.Checked = true;
     } break;
    }
    
    SetControls();
   }
  }

  public ToolTip toolTip {
   get {
    return toolTip1;
   }
   set {
    toolTip1 = value;
   }
  }


  public void GetBindFromForm() {
   TableHeaderList headListBind = this.bindTo.HeaderList;
   if (headListBind != null) {
    if (rbtListGlobal.Checked) {
     headListBind.QdsName = lbcTableHeaderName.Text;

     headListBind.Clear();

    } else if (rbtListLocal.Checked) {
     headListBind.QdsName = null;

     headListBind = ucEditTableHeader.HeaderList;
    }
   }
  }


  /// <summary> 
  /// Verwendete Ressourcen bereinigen.
  /// </summary>
  protected override void Dispose(bool disposing) {
   if (disposing) {
    if (components != null) {
     components.Dispose();
    }
   }
   base.Dispose(disposing);
  }

  #region Vom Komponenten-Designer generierter Code
  /// <summary> 
  /// Erforderliche Methode für die Designerunterstützung. 
  /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
  /// </summary>
  private void InitializeComponent() {
   this.components = new System.ComponentModel.Container();
   this.rbtListLocal = new System.Windows.Forms.RadioButton();
   this.rbtListGlobal = new System.Windows.Forms.RadioButton();
   this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
   this.lbcTableHeaderName = new RalreRix.Controls.LabeledComboBox();
   this.SuspendLayout();
   // 
   // rbtListLocal
   // 
   this.rbtListLocal.Location = new System.Drawing.Point(3, 27);
   this.rbtListLocal.Name = "rbtListLocal";
   this.rbtListLocal.Size = new System.Drawing.Size(208, 20);
   this.rbtListLocal.TabIndex = 123;
   this.rbtListLocal.Text = "lokaler Header";
   // 
   // rbtListGlobal
   // 
   this.rbtListGlobal.Location = new System.Drawing.Point(3, 3);
   this.rbtListGlobal.Name = "rbtListGlobal";
   this.rbtListGlobal.Size = new System.Drawing.Size(208, 20);
   this.rbtListGlobal.TabIndex = 124;
   this.rbtListGlobal.Text = "globaler Header";
   // 
   // lbcTableHeaderName
   // 
   this.lbcTableHeaderName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
   this.lbcTableHeaderName.Horizontal = 80;
   this.lbcTableHeaderName.Items = new string[0];
   this.lbcTableHeaderName.Label = "QdsName";
   this.lbcTableHeaderName.Location = new System.Drawing.Point(219, 3);
   this.lbcTableHeaderName.Name = "lbcTableHeaderName";
   this.lbcTableHeaderName.Size = new System.Drawing.Size(280, 21);
   this.lbcTableHeaderName.TabIndex = 127;
   this.lbcTableHeaderName.TextBackColor = System.Drawing.SystemColors.Window;
   this.lbcTableHeaderName.ToolTipText = "";
   // 
   // EditTableHeaderTyp
   // 
   this.BackColor = System.Drawing.Color.Gainsboro;
   this.Controls.Add(this.rbtListLocal);
   this.Controls.Add(this.rbtListGlobal);
   this.Controls.Add(this.lbcTableHeaderName);
   this.Name = "EditTableHeaderTyp";
   this.Size = new System.Drawing.Size(560, 50);
   this.ResumeLayout(false);

  }
  #endregion


  private void rbtList_CheckedChanged(object sender, System.EventArgs e) {
   SetControls();
  }


  private void SetControls() {
   SuspendLayout();

   int maxY = Util.ScaledY(0);

   lbcTableHeaderName.Visible = false;

   ucEditTableHeader.Visible = false;

   if (rbtListGlobal.Checked) {
    if (bindTo != null) {
     bindTo.ItemList.Typ = DBListTyp.GlobalList;
    }

    lbcTableHeaderName.Visible = true;
    if (lbcTableHeaderName.Text.Length == 0) {
     lbcTableHeaderName.Text = "XML:";
     lbcTableHeaderName.Focus();
     lbcTableHeaderName.SelectText(lbcTableHeaderName.Text.Length, 0);
    }

   } else if (rbtListLocal.Checked) {
    if (bindTo != null) {
     bindTo.ItemList.Typ = DBListTyp.LocalList;
    }

    ucEditTableHeader.Visible = true;
   }

   foreach (Control ctrl in Controls) {
    if (ctrl.Visible) {
     maxY = Math.Max(maxY, ctrl.Top + ctrl.Height);
    }
   }
   Height = maxY;

   ResumeLayout();
  }


  public bool CheckInputs() {
   bool error = true;

   error &= ucEditTableHeader.CheckInputs();

   return error;
  }

 }

 //========================================================================

}
