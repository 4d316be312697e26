/*
 * The base rich text box for controls placed on a tab page. On top of find/replace it adds
 * page-aware properties and actions, loading of state from XML, read-only switching and handling
 * of the keys that end input. Page properties go to the host tab page, found through the parent's
 * ITabPageRef, and fall back to defaults when there is none. Help, menu and window lookups go to a
 * GSysControl helper created at the end of InitInst. Calls that may come from other threads use
 * Invoke to reach the Exec methods on the control's thread. Extended Enter, Escape and the Exit
 * menu action all end by calling Resume on the host page.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace GSys
{
  public class GSysRichTextBox : GSysFRTextBox, IHasPId, IGSysControl, IXmlFormatted, IMenuItemActionTarget
	{
    /// <summary>
    /// Shared by all instances. It holds the names of IdProp and IdAttr, filled once by the static
    /// constructor.
    /// </summary>
    private   static GXmlEnumProps _Props ;

    private   int          _PId ;
    private   int          _TabOrder ;
    protected GSysControl  sysControl ;
    protected bool         _EventsEnabled ;
    /// <summary>
    /// Set true in InitInst and false when Dispose(true) runs; from then on EventsEnabled reads
    /// false, whatever _EventsEnabled holds.
    /// </summary>
    protected bool         _StillValid ;

    /// <summary>
    /// ExecStateFromXmlDoc compares a GetXmlProp result with (int)IdProp.PIdText, which is 0.
    /// </summary>
    private enum  IdProp { PIdText } ;
    
    private enum  IdAttr { AIdDsgName } ;

// Static Initializer :
    
    static GSysRichTextBox ()
    {
      InitStatic () ;
    }

    public GSysRichTextBox (string s)
    {
      try
      {
        InitInst (s) ;
      }
      catch
      {
        base.Dispose (true) ;
        throw ;
      }
    }

    public GSysRichTextBox ()
    {
      try
      {
        InitInst (null) ;
      }
      catch
      {
        base.Dispose (true) ;
        throw ;
      }
    }

    /// <summary>
    /// MarkInvalid runs first, and the finally block makes sure the base is disposed even if it
    /// throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
				  MarkInvalid () ;
        }
        finally
        {
          base.Dispose (true) ;
        }
      }
      else
        base.Dispose (false) ;
    }

    /// <summary>
    /// Without a host page, reads give 0 and writes are dropped.
    /// </summary>
    public virtual IpKeyCode TermKey 
    { 
      get { return IsEmbedded ? HostTabPage.TermKey : 0 ; }
      set { if (IsEmbedded) HostTabPage.TermKey = value ; }
    }
				        
    public virtual GSysControl GSysCtrl
    {
      get { return sysControl ; }
      set { sysControl = value ; }
    }

    public virtual bool StillValid
    {
      get { return _StillValid ; }
    }

    public virtual bool Quit 
    { 
      get { return TermKey == IpKeyCode.IpEscape ; } 
    }

    public virtual bool CanInclude   
    { 
      get { return false ; } 
    }

    /// <summary>
    /// The parent is checked for ITabPageRef on every access, so moving the control to another
    /// parent changes every property that depends on embedding.
    /// </summary>
    public GSysTabPage HostTabPage 
    { 
      get 
      { 
        ITabPageRef tpr = this.Parent as ITabPageRef ;

        return (tpr != null) ? tpr.TabPage : null ;
      } 
    }

    public virtual bool IsEmbedded 
    { 
      get { return HostTabPage != null ; } 
    }

    public new GSysFloatContainer Container 
    { 
      get { return IsEmbedded ? HostTabPage.Cntnr : null ; } 
    }
      
    public virtual bool IsInContainer 
    { 
      get { return IsEmbedded && HostTabPage.IsInContainer ; } 
    }
      
    public virtual ContainerIndex ContainerIndex 
    { 
      get { return IsEmbedded ? HostTabPage.ContainerIndex : ContainerIndex.NotInIdx ; } 
    }
      
    public virtual bool IsSelectedPage 
    { 
      get { return IsEmbedded && HostTabPage.IsSelectedPage ; } 
    }
      
    public virtual bool IsTopPage 
    { 
      get { return IsEmbedded && HostTabPage.IsTopPage ; } 
    }
      
    public virtual bool IsHidden 
    { 
      get { return IsEmbedded && HostTabPage.IsHidden ; } 
    }

    public virtual bool WaitingForUser
    {
      get { return IsEmbedded && HostTabPage.WaitingForUser ; }
    }

    /// <summary>
    /// These go to the GSysControl created at the end of InitInst; until that line runs, GSysCtrl
    /// is null.
    /// </summary>
    public virtual GSysMainWindow SysMainWnd
    {
      get { return GSysCtrl.SysMainWnd ; }
    }

    public virtual GSysMainMenu	MainMenu
    {
      get { return GSysCtrl.MainMenu ; }
    }

    public virtual System.Windows.Forms.Control BaseCtrl
    {
      get { return GSysCtrl.BaseCtrl ; }
    }

    public virtual string	HelpUrl
    {
      get { return GSysCtrl.HelpUrl ; }
    }
    
    public virtual string	HelpKwd
    {
      get { return GSysCtrl.HelpKwd ; }
    }
    
    /// <summary>
    /// Only the Exit action reports enabled (1); every other ActionId reports 0. This matches
    /// HandleMenuItemAction, which handles only Exit.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ActionEnabled")]
    public virtual ActionCode this [ActionId macid]
    {
      get
      { 
        return (ActionCode) ((macid == ActionId.AcIdExit) ? 1 : 0) ;
      }
    }


    public virtual void MakeFocusPage ()
    {
      if (IsEmbedded)
        HostTabPage.MakeFocusPage () ;
    }


    public virtual void MakeTopPage ()
    {
      if (IsEmbedded)
        HostTabPage.MakeTopPage () ;
    }


    public virtual void HidePage ()
    {
      if (IsEmbedded)
        HostTabPage.HidePage () ;
    }


    public virtual bool ShowHelpForControl ()
    {
      return GSysCtrl.ShowHelpForControl () ;
    }

    
    /// <summary>
    /// The result comes from the static GSysControl.FindParentSysControl called on inctr.
    /// </summary>
    public virtual IGSysControl FindParentSysControl (Control inctr)
    {
      IGSysControl hsc = GSysCtrl as IGSysControl ;

      return GSysControl.FindParentSysControl (inctr) ;
    }

    
    public virtual string FindHelpFileUrl ()
    {
      return GSysCtrl.FindHelpFileUrl () ;
    }

    
    public virtual string FindHelpKwd ()
    {
      return GSysCtrl.FindHelpKwd () ;
    }


    public virtual void SetContextTlB ()
    {
      GSysCtrl.SetContextTlB () ;
    }


    public virtual void BeforeDeletePage ()
    {
    }

    public virtual int PageId
    {
      get { return _PId ; }
      set { _PId = value ; }
    }


    public virtual int TabOrder
    {
      get { return _TabOrder ; }
      set { _TabOrder = value ; }
    }


    public virtual bool EventsEnabled
    {
      get { return _EventsEnabled && _StillValid ; }
      set { _EventsEnabled = value ;  }
    }

    
    public virtual string P1Text
    {
      get { return IsEmbedded ? HostTabPage.P1Text : null ; }
      set { if (IsEmbedded) HostTabPage.P1Text = value ; }
    }


    public virtual string P10Text
    {
      get { return IsEmbedded ? HostTabPage.P10Text : null ; }
      set { if (IsEmbedded) HostTabPage.P10Text = value ; }
    }

    
    public virtual string P11Text
    {
      get { return IsEmbedded ? HostTabPage.P11Text : null ; }
      set { if (IsEmbedded) HostTabPage.P11Text = value ; }
    }


    public virtual void UpdContainerHeader ()
    {
      if (IsEmbedded)
        HostTabPage.UpdContainerHeader () ;
    }


    /// <summary>
    /// Unlike the properties above, Suspend, Resume and WaitForResume do not check IsEmbedded, so
    /// they need a host page.
    /// </summary>
    public void Suspend ()
    {
      HostTabPage.Suspend () ;
    }


    public void Resume ()
    {
      HostTabPage.Resume () ;
    }


    public void WaitForResume ()
    {
      HostTabPage.WaitForResume () ;
    }

    /// <summary>
    /// Wrappers whose signatures match the delegates handed to Invoke.
    /// </summary>
    protected void InvExecStateFromXmlDoc (GXmlElement inxml)
    {
      ExecStateFromXmlDoc (inxml) ;
    }


    protected void InvExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
    {
      ExecStateToXmlDoc (inxml, fmt) ;
    }


    protected void ExecApplyCtxMnu (GXmlElement inxml)
    {
      GSysCtrl.StateFromXmlDoc (inxml) ;
    }

    public virtual void StateFromXmlDoc (GXmlElement inxml)
    {
      if (this.InvokeRequired)
      {
        object [] args = new object [1] ;
        args [0] = inxml ;

        this.Invoke (new SimpleGXmlEDlg(this.InvExecStateFromXmlDoc), args) ;
      }
      else
        ExecStateFromXmlDoc (inxml) ;
    }


    public virtual void StateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
    {
      if (this.InvokeRequired)
      {
        object [] args = new object [2] ;
        args [0] = inxml ;
        args [1] = fmt ;

        this.Invoke (new GXmlEFormatDlg(this.InvExecStateToXmlDoc), args) ;
      }
      else
        ExecStateToXmlDoc (inxml, fmt) ;
    }


    /// <summary>
    /// The string is parsed on the calling thread; only the application of the element is moved to
    /// the control's thread.
    /// </summary>
    public void ApplyCtxMnu (string xmlstr)
    {

      if (xmlstr != null && xmlstr.Length > 0)
      {
        GXmlElement xml = GXmlElement.TopFromString (xmlstr) ;

        if (xml != null)
        {
          if (this.InvokeRequired)
          {
            object [] args = new object [1] ;
            args [0] = xml ;	

            this.Invoke(new SimpleGXmlEDlg(this.ExecApplyCtxMnu), args) ;
          }
          else
            ExecApplyCtxMnu (xml) ;
        }
      }
    }

    /// <summary>
    /// Returns true for Exit, after resuming the host page, and false for any other action.
    /// </summary>
    public virtual bool HandleMenuItemAction (GSysMenuItem mi, 
                                              GMenuItemActionInfo ai)
		{
      bool rstb = true ;

      if (ai.ActionId == ActionId.AcIdExit)
      {
        Resume () ;
      }
      else
        rstb = false ;

      return rstb ;
    }

    /// <summary>
    /// GSysCtrl applies its state first. Then attributes and child elements are walked by 1-based
    /// index, and a child whose property id is PIdText is read as a GLanString and becomes Text. A
    /// null inxml gives zero counts, so only GSysCtrl sees it.
    /// </summary>
    public virtual void ExecStateFromXmlDoc (GXmlElement inxml)
    {
      GSysCtrl.StateFromXmlDoc (inxml) ;

      uint cnt ;
      int lbd = inxml == null ? 0 : inxml.Attrs ;

      for (cnt = 1 ; cnt <= lbd ; cnt++)
        _Props.GetXmlAttr (cnt, inxml) ;

      lbd = inxml == null ? 0 : inxml.Childs ;

      for (cnt = 1 ; cnt <= lbd ; cnt++)
      {
        XmlElement cld = inxml.NthXmlEle (cnt) ;
        GXmlElement gld = null ;

        // When NthXmlEle returns null, null is passed to GetXmlProp.
        if (cld != null)
          gld = new GXmlElement (cld) ;

        if (_Props.GetXmlProp (gld) == (int)IdProp.PIdText)
        {
          GSysString ws = new GLanString (gld) ;

          this.Text = ws.Value ;
        }
      }
    }

    /// <summary>
    /// Passes the element and the number format to GSysCtrl.StateToXmlDoc, then walks attributes
    /// and children with the same index loops as ExecStateFromXmlDoc.
    /// </summary>
    public virtual void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
    {
      GSysCtrl.StateToXmlDoc (inxml, fmt) ;

      uint cnt ;
      int lbd = inxml == null ? 0 : inxml.Attrs ;

      for (cnt = 1 ; cnt <= lbd ; cnt++)
        _Props.GetXmlAttr (cnt, inxml) ;

      lbd = inxml == null ? 0 : inxml.Childs ;

      for (cnt = 1 ; cnt <= lbd ; cnt++)
      {
        XmlElement cld = inxml.NthXmlEle (cnt) ;
        GXmlElement gld = null ;

        if (cld != null)
          gld = new GXmlElement (cld) ;

        _Props.GetXmlProp (gld) ;
      }

    }


    /// <summary>
    /// Makes the host page the focus page and then suspends it; like Suspend, this needs a host
    /// page.
    /// </summary>
    public void EnableUserInput ()
    {
      MakeFocusPage () ;
      Suspend () ;
    }


    public bool FocusInOnPage ()
    {
      return HostTabPage.FocusInOnPage () ;
    }


    public virtual void OnPageSelected ()
    {
    }


    public virtual void OnPageDeselected ()
    {
    }


    public virtual bool ClosePage ()
    {
      return false ;
    }


    public void WaitForCreated ()
    {
      GSysCtrl.WaitForCreated () ;
    }


    public void setReadOnly (bool y)
    {
      if (this.InvokeRequired)
      {
        object [] args = new object [1] ;
        args [0] = y ;	

        this.Invoke(new SimpleBoolDlg(this.ExecsetReadOnly), args) ;
      }
      else
        this.ExecsetReadOnly (y) ;
    }

    /// <summary>
    /// Acts only on key code 13 (Enter). Bit 24 of LParam is the flag that Win32 key messages set
    /// for extended keys, such as the keypad Enter.
    /// </summary>
    protected override bool ProcessKeyEventArgs (ref Message m)
    {
      if (m.WParam.ToInt32 () == 13)
      {
        bool aldown = ((m.LParam.ToInt32 () >> 24) & 0x1) != 0 ;

        // On key-down, an extended Enter has its key code replaced with IpQuit and resumes the
        // host page when embedded.
        if (m.Msg == 0x0100)	    // KEYDOWN
        {
          if (aldown)
          {
            m.WParam = new IntPtr ((int)IpKeyCode.IpQuit) ;

            if (IsEmbedded)
              Resume () ;
          }
        }
        else if (m.Msg == 0x0102)	// CHAR
        {
          // The matching character message for an extended Enter is reported as handled, so the
          // base never receives it.
          if (aldown)
            return true ;
        }
      }

      return base.ProcessKeyEventArgs (ref m) ;
    }

    /// <summary>
    /// Only Escape is consumed: it records IpEscape as TermKey and resumes the host page. Every
    /// other key returns false without reaching the base implementation.
    /// </summary>
    protected override bool ProcessDialogKey (Keys key)
    {
      bool rstb = key == Keys.Escape ;

      if (rstb)
      {
        TermKey = IpKeyCode.IpEscape ;
        if (IsEmbedded)
          Resume () ;
      }

      return rstb ;
    }


    protected override void OnMouseDown (MouseEventArgs ea)
    {
      // A click first asks the host page to put its focus on this control.
      if (IsEmbedded)
        FocusInOnPage () ;

      base.OnMouseDown(ea);
    }


    protected void ExecsetReadOnly (bool y)
    {
      ReadOnly = y ;
    }

		private void InitInst (string s)
		{
      // During construction the parent is not yet set, so there is no host page and this write
      // goes nowhere.
      TermKey = 0 ;

      WordWrap = false ;
      Multiline = true ;

      _EventsEnabled = true ;

      _StillValid = true ;

      this.Font = GSysMainWindow.StdMonospaceFont ;
      
      // null selects the default text "RichTextBox"; an empty string is kept as given.
      if (s == null)
        Text = "RichTextBox" ;
      else
        Text = s ;

      // This runs last, so the properties that go to GSysCtrl work only after the constructor has
      // finished this line.
      this.sysControl = new GSysControl (this, this) ;
    }


    private static void InitStatic ()
    {
      _Props = new GXmlEnumProps () ;
      // Enum.GetNames returns the names ordered by their values, so PIdText comes first.
      _Props.Props = System.Enum.GetNames (typeof(IdProp)) ;
      _Props.Attrs = System.Enum.GetNames (typeof(IdAttr)) ;
    }


    private void MarkInvalid ()
    {
      _StillValid = false ;
    }

	}
}
