/*
 * A radio button that carries an action id and a display text, and passes its window, control and
 * help queries to the GSysControl that a subclass supplies through the abstract GSysCtrl property.
 * The static modifier-key properties read the keyboard state when they are called, so click
 * handlers can test them. Most members go through GSysCtrl, so a subclass must have it assigned
 * before these members run or the window is created.
 */
using System;
using System.Windows.Forms;
using CyveRio;
using GSys;

public abstract class ActionButtonBase : XmlStateRadioButton, IActionId, IGSysControl
{
   private ActionId _ActionId;
   private String _TextToShow;

   public abstract GSysControl GSysCtrl { set; get; }

   /// <summary>
   /// Masks the live modifier state down to the Alt bit; with Ctrl+Alt held, the mask still leaves
   /// Alt, so this is true. CtrlDown and ShiftDown test their own bits the same way.
   /// </summary>
   public static bool AltDown { get { return ((Keys)((int)Control.ModifierKeys &
      (int)Keys.Alt))!=Keys.None; } }

   public static bool CtrlDown { get { return ((Keys)((int)Control.ModifierKeys &
      (int)Keys.Control))!=Keys.None; } }

   public static bool ShiftDown { get { return ((Keys)((int)Control.ModifierKeys &
      (int)Keys.Shift))!=Keys.None; } }

   /// <summary>
   /// An exact comparison, not a mask: any held modifier, including Alt, Ctrl or Shift, makes this
   /// false.
   /// </summary>
   public static bool NoModifiers { get { return Control.ModifierKeys==Keys.None; } }

   public virtual ActionId ActionId {get{return _ActionId;} set{_ActionId=value;}}
   public String TextToShow {get{return _TextToShow;} set{_TextToShow=value;}}
   public virtual bool CanInclude { get { return false; } }
   public virtual GSysMainWindow SysMainWnd {get{return GSysCtrl.SysMainWnd;}}
   public virtual Control BaseCtrl {get{return GSysCtrl.BaseCtrl;}}
   public virtual String HelpUrl {get{return GSysCtrl.HelpUrl;}}
   public virtual String HelpKwd {get{return GSysCtrl.HelpKwd;}}

   public virtual bool ShowHelpForControl() {return GSysCtrl.ShowHelpForControl();}

   /// <summary>
   /// Ignores this instance and uses the static lookup on GSysControl for the given control.
   /// </summary>
   public virtual IGSysControl FindParentSysControl(Control inctr)
   {
      return GSysControl.FindParentSysControl(inctr);
   }

   public virtual String FindHelpFileUrl()
   {
      return GSysCtrl.FindHelpFileUrl();
   }

   public virtual String FindHelpKwd() {return GSysCtrl.FindHelpKwd();}

   /// <summary>
   /// Marks the wrapped GSysControl as created once the window exists, so GSysCtrl must already be
   /// non-null here.
   /// </summary>
   protected override void OnCreateControl()
   {
      GSysCtrl.SetCreated();
   }

   /// <summary>
   /// Calls the inherited Text setter directly, so any Text override further down the hierarchy is
   /// bypassed.
   /// </summary>
   protected virtual void ExecSetText(String s)
   {
      base.Text=s;
   }

}
