/*
 * A rich text box with find, replace and replace-all, driven by the main window's find/replace box
 * settings and by keys. F3 repeats the search, Ctrl+F opens the find box, and Ctrl+Backspace opens
 * the find-and-replace box. Searches use RichTextBox.Find and select the hit. The direction comes
 * from the box's SearchUp and case sensitivity from its MatchCase. Replace rebuilds the whole Text
 * around one hit and then searches again. The static helpers read the modifier keys as they are at
 * call time. getText reads Text on the control's thread through Invoke when needed.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
	public class GSysFRTextBox : System.Windows.Forms.RichTextBox, IFindReplace
	{
		public GSysFRTextBox()
		{
		}
		
		public static bool AltDown   { get { return (Control.ModifierKeys & Keys.Alt)     != 0 ; } }
		public static bool CtrlDown  { get { return (Control.ModifierKeys & Keys.Control) != 0 ; } }
		public static bool ShiftDown { get { return (Control.ModifierKeys & Keys.Shift)   != 0 ; } }
		public static bool NoModifiers { get { return (Control.ModifierKeys == Keys.None) ; } }

		/// <summary>
		/// Invoke returns the delegate's result as an object, so ExecgetText returns object and the
		/// caller casts the result back with as.
		/// </summary>
		public string getText ()
		{
      object mo ;

      if (this.InvokeRequired)
        mo = this.Invoke (new ObjectSimpleDlg(this.ExecgetText)) ;
      else
        mo = ExecgetText () ;

      return mo as string ;
		}


    public virtual string StringToFind
    {
      get
      {
        return SelectedText ;
      }
    }
    

    public virtual void FindNext (string what)
    {
      FindNextString (what) ;
    }

    
    public virtual void Replace (string what, string by)
    {
      // Only MatchCase is read from the box here; the search always runs forward, whatever
      // SearchUp says.
      int flgs = SysMainWnd.FindReplaceBox.MatchCase ? (int) RichTextBoxFinds.MatchCase : 0 ;

      // The search starts at the caret, so a selected match at the caret is replaced.
      int snxt  = SelectionStart ;
      int pos   = Find (what, snxt, (RichTextBoxFinds) flgs) ;
           
      if (pos >= 0)
      {
        string rst ;
        string lfs ;

        int tln, wln ;

          tln = Text.Length ;
          wln = what.Length ;

          // The branch for pos 0 keeps the text after the match.
          if (pos == 0)
          {
            lfs = Text.Substring (wln) ;
            Text = by + lfs ;
          }
          else
          {
            lfs = Text.Substring (0, pos) ;
            // Example: for Text "abcXYdef", what "XY" and pos 3, lfs is "abc" and rst is
            // Substring(5, 8-2-3) = "def", so Text becomes "abc" + by + "def".
            rst = Text.Substring (wln+pos, tln-wln-pos) ;
            Text = lfs + by + rst ;
          }

		    // After the rewrite, the next occurrence is sought in the direction set by the box.
		    FindNextString (what) ;
      }
    }

    
    public virtual void ReplaceAll (string what, string by)
    {
      // The search starts at the start of the text; each later search starts just after the
      // previously inserted text, so that text is not searched again.
      int flgs = SysMainWnd.FindReplaceBox.MatchCase ? (int) RichTextBoxFinds.MatchCase : (int) RichTextBoxFinds.None ;
      int snxt = 0 ;
      int pos ;

      while ((pos = Find (what, snxt, (RichTextBoxFinds) flgs)) >= 0)
      {
        Text = Text.Substring (0, pos) + by + Text.Substring (pos + what.Length) ;
        // Example: for Text "aXa", what "a" and by "bb", the first hit at 0 gives "bbXa" and snxt
        // 2; the next hit at 3 gives "bbXbb" and snxt 5. Because of this, a by that contains what
        // does not loop forever.
        snxt = pos + by.Length ;
      }
    }


		protected override void OnKeyDown (KeyEventArgs ea)
		{
      if (!ea.Handled)
      {
        // Handled is set up front and reset to false for every key except F3, so only F3 is marked
        // handled before base.OnKeyDown runs.
        ea.Handled = true ;

        if (ea.KeyCode == Keys.F3)
        {
          string wstr = SysMainWnd.FindReplaceBox.StringToFind ;	

          FindNextString (wstr) ;
        }
        else
          ea.Handled = false ;
      }

			base.OnKeyDown(ea);
		}


		protected override void OnKeyPress (KeyPressEventArgs ea)
		{
      if (!ea.Handled)
      {
	      ea.Handled = true ;
	      char k = ea.KeyChar ;

	      switch (k)
	      {
		      case '\x06' :      // Control-F
          {
            // The CtrlDown check confirms that character 0x06 came from the Ctrl+F chord.
            if (CtrlDown)
            {
			        ea.Handled = true ;

			        SysMainWnd.ShowFindBox (this) ;
            }

		        break ;
          }
			
		      // Ctrl+Backspace arrives as '\b' and opens the find-and-replace box; Backspace
		      // without Ctrl is passed on unhandled.
		      case '\b' :	    // BackSpace
          {
            if (CtrlDown)
            {
			        ea.Handled = true ;

			        SysMainWnd.ShowFindReplaceBox (this) ;
            }
            else
              ea.Handled = false ;
	          break ;
          }

		      // Any other character stays unhandled, so the base control inserts it.
		      default:
		        ea.Handled = false ;
		        break ;
	      }
      }

			base.OnKeyPress (ea) ;
		}


    protected bool FindNextString (string what)
    {
      return (SysMainWnd.FindReplaceBox.SearchUp) ?
               FindNextStringUp (what) :
               FindNextStringDown (what) ;
    }


    protected bool FindNextStringUp (string what)
    {
      int flgs = SysMainWnd.FindReplaceBox.MatchCase ? (int) (RichTextBoxFinds.MatchCase | RichTextBoxFinds.Reverse) : (int) RichTextBoxFinds.Reverse ;

      bool rst ;
      int snxt  = SelectionStart ;
      // Reverse limits the search to 0..caret, so it returns the match nearest before the
      // selection start.
      int pos   = Find (what, 0, snxt, (RichTextBoxFinds) flgs) ;
           
      if (rst = (pos >= 0))
      {
        this.Focus () ;
        this.Select (pos, what.Length) ;
      }

      return rst ;
    }


    protected bool FindNextStringDown (string what)
    {
      int flgs = SysMainWnd.FindReplaceBox.MatchCase ? (int) RichTextBoxFinds.MatchCase : (int) RichTextBoxFinds.None ;

      bool rst ;
      // Starting one past the selection start skips the match that is already selected. Math.Min
      // keeps the start within the text: with the caret at 5 in a 5-character text, the start is
      // 5.
      int snxt  = Math.Min (SelectionStart + 1, TextLength) ;
      int pos   = Find (what, snxt, (RichTextBoxFinds) flgs) ;
           
      if (rst = (pos >= 0))
      {
        this.Focus () ;
        this.Select (pos, what.Length) ;
      }

      return rst ;
    }


    protected object ExecgetText ()
    {
      return Text ;
    }


    protected object ExecGetCursorPos ()
    {
      return SelectionStart ;
    }

    /// <summary>
    /// The main window is looked up through Module1 on each access rather than kept in a field.
    /// </summary>
    protected GSysMainWindow SysMainWnd { get { return Module1.GetGuis().MainUIForm ; } }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
        }
        finally
        {
          base.Dispose (true) ;
        }
      }
      else
        base.Dispose (false) ;
    }

	}
}
