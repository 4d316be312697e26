/*
 * File name box layer that stores an ActionId and a TextToShow string and forwards window,
 * base-control and help queries to the GSysControl that each subclass supplies through the
 * abstract GSysCtrl property. GSysCtrl therefore has to be non-null before any of those members is
 * used or the handle is created, since OnCreateControl reports creation to it. SetText gives
 * callers on any thread one entry point: it moves the work to the control's thread and ends in the
 * virtual ExecSetText. The static modifier flags sample the keyboard at the moment they are read.
 */
using System;
using System.Windows.Forms;
using CyveRio;

using GSys;

//--------------------------------------------------------------------------
public abstract class SysFileNameBoxBase : XmlStateFileNameBox, IActionId, IGSysControl
{
//
//--------------------------------------------------------------------------
//
	ActionId _ActionId;		// Action Id of the related command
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
									// The parent search is static and uses only inctr, not this
									// control's GSysCtrl.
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
        /// True only with no modifier held; the other three flags each test one key.
        /// </summary>
        public static bool		NoModifiers		{get {return (Control.ModifierKeys == (Keys.None));}}
//
//######################################################
	public SysFileNameBoxBase()
	{
	}
//
//######################################################
		protected override
				void 
		OnCreateControl()
		{
            // Reports creation to the shared control object; GSysCtrl must be set by this point.
            GSysCtrl.SetCreated();
		}
		protected virtual
				void 
		ExecSetText(string s)
		{
            Text = s;
		}
        //
        //----------
		public
				void 
			SetText(string s)
		{
			// Called from another thread, this blocks in Invoke until the UI thread has run
			// ExecSetText. Called on the UI thread, it runs directly.
			if (InvokeRequired)
			{
			object[] 	args = new object[1];
				args[0] = s;
				Invoke(new SimpleStringDlg(InvExecSetText), args);	   	
			}
			else
			{
				InvExecSetText(s);
			}	    
		}
		protected
				void 
			InvExecSetText(string s)
		{
					// Exists only as the Invoke delegate target; subclasses change behaviour by
					// overriding ExecSetText.
					ExecSetText(s);
		}
//
//######################################################
}
//######################################################
