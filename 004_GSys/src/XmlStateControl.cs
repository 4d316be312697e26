/*
 * Gives controls XML state loading and saving. The public entry points move each call to the UI
 * thread, and subclasses supply the actual work in ExecStateFromXmlDoc and ExecStateToXmlDoc.
 * ActionControl builds on this with an action id, display text and modifier-key tests, and
 * forwards every IGSysControl member to the GSysCtrl that each subclass must provide.
 */
using System.Windows.Forms;
using GSys;


//---------------------------------
// XmlStateControl: Implements IXmlFormatted
//---------------------------------
//
      public abstract class XmlStateControl : Control, IXmlFormatted
      {
         /// <summary>
         /// Always runs on the control's UI thread, because the public wrappers marshal to it
         /// first.
         /// </summary>
         protected abstract void
            ExecStateFromXmlDoc(GXmlElement inxml);
         protected abstract void
            ExecStateToXmlDoc
               (GXmlElement inxml, NumberFormat fmt);
         //---------
         public XmlStateControl() : base() {}


   //
   // The GXmlElement used here should contain the
   // root name supplied by inxml.
   //
   public virtual void StateFromXmlDoc(GXmlElement inxml)
   {
      // Invoke waits for completion, so a load from a worker thread returns only after the state
      // is applied.
      if(InvokeRequired)
         Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc),
            new object[]{inxml});
      else
         ExecStateFromXmlDoc(inxml);
   }
   //---------------------------------------
   public virtual void StateToXmlDoc
   (GXmlElement inxml, NumberFormat fmt)
   {
      if(InvokeRequired)
         Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc),
            new object[]{inxml, fmt});
      else
         ExecStateToXmlDoc(inxml, fmt);
   }

   //---------------------------------------------
   protected void
   InvExecStateFromXmlDoc(GXmlElement inxml)
   {
      // Adapter with the delegate's exact signature, which lets Invoke reach the abstract method.
      ExecStateFromXmlDoc(inxml);
   }

   //---------------------------------------------
   protected void InvExecStateToXmlDoc(GXmlElement inxml,
     NumberFormat fmt)
   {
      ExecStateToXmlDoc(inxml, fmt);
   }
}
//=========================================
// ActionControl: Implements IGSysControl
//=========================================

public abstract class ActionControl : XmlStateControl, IActionId, IGSysControl
{
   private ActionId _ActionId;
   private string _TextToShow;

   //------------
   public ActionControl() : base() {}


  //--------------
  static public bool AltDown
  {
     get
     {
        // 18 % 32 is 18, so this tests the same Keys.Alt bit as a plain shift by 18. The modulo
        // keeps the count inside the width of uint.
        return ((((uint)(ModifierKeys)) >> 
            (18 % (sizeof(uint) * 8)))&(1)) != 0;
     }
  }
  //--------------------------
  static public bool CtrlDown
  {
     get
     {
        return ((((uint)(ModifierKeys)) >> 
            (17 % (sizeof(uint) * 8)))&(1)) != 0;
     }
  }
  //--------------------------
  static public bool ShiftDown
  {
     get
     {
        return ((((uint)(ModifierKeys)) >> 
            (16 % (sizeof(uint) * 8)))&(1)) != 0;
     }
  }
  //--------------------------
  static public bool NoModifiers
  {
     // True only when no modifier key is held.
     get { return (ModifierKeys == Keys.None); }
  }
  //----------
  public virtual ActionId ActionId
  {  get {return _ActionId;} set {_ActionId = value;}}
  //----------------
  public string TextToShow
  {  get { return _TextToShow; } 
     set { _TextToShow = value; } }
  //------------------
  public virtual bool CanInclude
  {
     // Defaults to false. Subclasses override it to opt in.
     get { return false;      }
  }
  //---------------
  public virtual GSysMainWindow SysMainWnd
  {  get { return GSysCtrl.SysMainWnd; } }
//
//--------------------------------------
// Interface IGSysControl
//--------------------------------------
   public abstract GSysControl GSysCtrl
   { get; set; }


   //---------------------
   public virtual Control BaseCtrl
   { 
      // Every IGSysControl member below reads through GSysCtrl, so a subclass must have set it
      // before any of them is used.
      get { return GSysCtrl.BaseCtrl; } 
   }
   //
   //--------------------
   public virtual string HelpUrl
   { 
      get { return GSysCtrl.HelpUrl; } 
   }
   //-------------------
   public virtual string HelpKwd
   { 
      get { return GSysCtrl.HelpKwd; } 
   } 


  //------------------------------------
  public virtual bool ShowHelpForControl()
  {
     return GSysCtrl.ShowHelpForControl();
  }

   //----------------------------------
   public virtual IGSysControl
      FindParentSysControl(Control inctr)
   {
      GSysControl gsc = GSysCtrl;
      // The lookup is static and starts from inctr, not from this instance's GSysCtrl.
      return GSysControl.FindParentSysControl(inctr);
   }

   //----------------------------------
   public virtual string FindHelpFileUrl()
   {
      return GSysCtrl.FindHelpFileUrl();
   }

   //----------------------------------
   public virtual string FindHelpKwd()
   {
      return GSysCtrl.FindHelpKwd();
   }

   //---------------------------
   protected override void OnCreateControl()
   {
      // Tells GSysCtrl that the control now exists. GSysCtrl must already be assigned when the
      // control is created.
      GSysCtrl.SetCreated();
   }
  //---------------------------------
  protected virtual void ExecSetText
  (
     string s
  )
  {
     // The default only sets Text. Subclasses can override it to format or redirect the text.
     Text = s;
  }
} // End -------
