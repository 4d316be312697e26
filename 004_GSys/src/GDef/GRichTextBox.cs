/*
 * A rich text box that can be built from an XML element, a GSysString, a plain string or nothing,
 * and can later take its state from an XML string. Each constructor runs its setup inside a try
 * block; if the setup throws, it disposes the half-built control and then rethrows.
 * StateFromXmlString moves the call to the control's thread with Invoke when needed, then parses
 * the string and hands the top element to StateFromXmlDoc.
 */
using System.Windows.Forms ;
using GSys ;

namespace GDef
{
	public class GRichTextBox : GSysRichTextBox
	{
    /// <summary>
    /// This constructor runs the base default constructor first, which sets the text "RichTextBox";
    /// the XML state applied afterwards can replace it.
    /// </summary>
    public GRichTextBox (GXmlElement xml)
    {
      try
      {
        InitInst (xml) ;
      }
      catch
      {
        base.Dispose (true) ;
        throw ;
      }
    }

    /// <summary>
    /// str must not be null, because str.Value is read before the base constructor runs.
    /// </summary>
    public GRichTextBox (GSysString str) : base (str.Value)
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

    public GRichTextBox (string str) : base (str)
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

    public GRichTextBox ()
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

    public void StateFromXmlString (GSysString xmlstr)
    {
      // Null or empty strings are dropped here, before any thread switch.
      if ((xmlstr != null) && (xmlstr.Value.Length > 0))
      {
        if (this.InvokeRequired)
        {
          object [] args = new object [1] ;
          args [0] = xmlstr ;

          this.Invoke (new SimpleGSysStringDlg(this.ExecStateFromXmlString), args) ;
        }
        else
	        ExecStateFromXmlString (xmlstr) ;
      }
    }


    protected void ExecStateFromXmlString (GSysString xmlstr)
    {
      GXmlElement xml ;

      if (xmlstr == null || xmlstr.Value.Length == 0)
        xml = null ;
      else
        xml = GXmlElement.TopFromString (xmlstr.Value) ;

      // If TopFromString returns null, no state is applied and the control stays unchanged.
      if (xml != null)
        StateFromXmlDoc (xml) ;
    }

    /// <summary>
    /// Only the XML constructor passes a non-null element; the other constructors rely on the base
    /// constructor for their text.
    /// </summary>
    private void InitInst (GXmlElement xml)
    {
      if (xml != null)
        ExecStateFromXmlDoc (xml) ;
    }

	}
}
