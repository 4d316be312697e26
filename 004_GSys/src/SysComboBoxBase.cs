/*
 * Combo box layer that holds an ActionId and a TextToShow string and otherwise delegates to a
 * GSysControl that each subclass supplies through the abstract GSysCtrl property. Main window,
 * base control, help URL, help keyword and help display are all read from that object, so GSysCtrl
 * must be non-null before any of them is used. OnCreateControl reports creation to the same
 * object. The static modifier flags read the live keyboard state at the moment they are queried,
 * not the state of an event.
 */
using System;
using System.Windows.Forms;

using GSys;

//----------------------------------------------------------------------------
public abstract class SysComboBoxBase : XmlStateComboBox, GSys.IActionId, GSys.IGSysControl
{
//
//----------------------------------------------------------------------------
//
	ActionId _ActionId;		// Action Id of the related command
	/// <summary>
	/// Plain stored value with no side effects; the comment beside its field gives its meaning.
	/// </summary>
	public virtual ActionId			ActionId {get{return _ActionId;} set{_ActionId = value;}}

	string _TextToShow;
	public string				TextToShow {get {return _TextToShow;} set {_TextToShow = value;}}

//    Can this control be added to group filters and reports
//
        public virtual bool			CanInclude {get {return false;}}

//    Handle of related panel
//
        public abstract GSysControl	GSysCtrl {get;set;}
//
        public virtual GSysMainWindow 
									SysMainWnd 
								{
									get
									{
										return GSysCtrl.SysMainWnd;
									}
								}
        public virtual Control		BaseCtrl 
								{
									get
									{
										return GSysCtrl.BaseCtrl;
									}
								}

        public virtual string		HelpUrl
								{
									get
									{
										return GSysCtrl.HelpUrl;
									}
								}
        public virtual string		HelpKwd
								{
									get																		
									{
										return GSysCtrl.HelpKwd;
									}
								}

//
        public virtual bool		
								ShowHelpForControl()				
								{
									return GSysCtrl.ShowHelpForControl();
								}
//
        public virtual IGSysControl FindParentSysControl(Control inctr)
								{
									IGSysControl igc = GSysCtrl as IGSysControl;
									// The lookup is static and starts from inctr; this control's
									// GSysCtrl plays no part in the result.
									return GSysControl.FindParentSysControl(inctr);
								}
//
        public virtual string		FindHelpFileUrl()
									{
										return GSysCtrl.FindHelpFileUrl();
									}
        public virtual string		FindHelpKwd()
									{
										return GSysCtrl.FindHelpKwd();
									}
//
        public static bool		AltDown			{get {return ((Control.ModifierKeys & (Keys.Alt)) != 0);}}
        public static bool		CtrlDown		{get {return ((Control.ModifierKeys & (Keys.Control)) != 0);}}
        public static bool		ShiftDown		{get {return ((Control.ModifierKeys & (Keys.Shift)) != 0);}}
        /// <summary>
        /// True only when no modifier key at all is held, whereas the three flags above each test a
        /// single key.
        /// </summary>
        public static bool		NoModifiers		{get {return (Control.ModifierKeys == (Keys.None));}}
//
//######################################################
	public SysComboBoxBase()
	{
	}
//
//######################################################
		protected override
				void 
		OnCreateControl()
		{
            // GSysCtrl must already be set when the handle is created, or this call fails.
            GSysCtrl.SetCreated();
		}
		protected virtual
				void 
		ExecSetText(string s)
		{
            // Virtual hook for how text is applied; the base simply assigns Text.
            Text = s;
		}
//
//######################################################
}
//######################################################
