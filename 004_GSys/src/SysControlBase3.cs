/*
 * Abstract control base that forwards the IGSysControl members to the GSysControl a subclass
 * supplies through GSysCtrl. It also stores an ActionId and a display text and offers static
 * helpers for the keyboard modifiers. When the window handle is created, GSysCtrl is marked as
 * created.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GSys;

  public abstract class SysControlBase3: XmlFormattedEditControl, IActionId, IGSysControl
  {
      private ActionId _ActionId;
      private string _TextToShow;

      /// <summary>
      /// Subclasses must return a non-null instance before any forwarding member or OnCreateControl
      /// runs.
      /// </summary>
      public abstract GSysControl GSysCtrl {get; set;}

      public SysControlBase3() {}

      /// <summary>
      /// ModifierKeys uses bit 16 for Shift, 17 for Control and 18 for Alt. For example, Ctrl+Shift
      /// is 0x30000, and shifting right by 17 and masking with 1 gives 1.
      /// </summary>
      public static bool AltDown {[return:MarshalAs(UnmanagedType.U1)]get {return ((((int)Control.ModifierKeys)>>18)&0x1) != 0;}}
      public static bool CtrlDown {[return:MarshalAs(UnmanagedType.U1)]get {return ((((int)Control.ModifierKeys)>>17)&0x1) != 0;}}
      public static bool ShiftDown {[return:MarshalAs(UnmanagedType.U1)]get {return ((((int)Control.ModifierKeys)>>16)&0x1) != 0;}}
      public static bool NoModifiers {[return:MarshalAs(UnmanagedType.U1)]get {return Control.ModifierKeys==Keys.None;}}

      public virtual ActionId ActionId {get {return _ActionId;} set {_ActionId=value;}}
      public string TextToShow {get {return _TextToShow;} set {_TextToShow=value;}}

      public virtual bool CanInclude {[return:MarshalAs(UnmanagedType.U1)]get {return false;}}

      public virtual GSysMainWindow SysMainWnd {get {return GSysCtrl.SysMainWnd;}}
      public virtual Control BaseCtrl {get {return GSysCtrl.BaseCtrl;}}
      public virtual string HelpUrl {get {return GSysCtrl.HelpUrl;}}
      public virtual string HelpKwd {get {return GSysCtrl.HelpKwd;}}

      [return:MarshalAs(UnmanagedType.U1)]
      public virtual bool ShowHelpForControl() {return GSysCtrl.ShowHelpForControl();}

      public virtual IGSysControl FindParentSysControl(Control inctr)
      {
      // The static helper searches from inctr; this instance's own state is not used.
      return GSysControl.FindParentSysControl(inctr);
      }

      public virtual string FindHelpFileUrl() {return GSysCtrl.FindHelpFileUrl();}
      public virtual string FindHelpKwd() {return GSysCtrl.FindHelpKwd();}

      protected override void OnCreateControl()
      {
      // Only GSysCtrl is notified; base.OnCreateControl is not called here.
      GSysCtrl.SetCreated();
      }

      protected virtual void ExecSetText(string s)
      {
      Text=s;
      }

  // SysControlBase3
  }
