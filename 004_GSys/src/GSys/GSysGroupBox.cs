/*
 * Provides three WinForms building blocks. GSysPicTextInfoBox is a bordered panel that passes its
 * picture, font and text calls to a GPicTextBoxBase built on itself. GSysGroupBox loads and saves
 * its state through XML: the public calls move to the UI thread, then hand the element to the
 * design data and scan its children for a text property. GSysDockForm is a top-level window for
 * one GSysTabPage: it asks the page before closing and raises Minimized for one window message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;


namespace GSys
{
//
//=============================================
// GSysPicTextInfoBox: To display Pic and Text.
//=============================================
//

  public class GSysPicTextInfoBox : Panel
  {
    /// <summary>
    /// Every public member of the panel forwards to this helper, created in InitInst with the panel
    /// as its host.
    /// </summary>
    private GPicTextBoxBase _PicTextBoxBase;

    /// <summary>
    /// If setup throws, the half-built panel is disposed before the exception is rethrown, so no
    /// window resources are left behind.
    /// </summary>
    public GSysPicTextInfoBox(Control ctr) : base()
    {
       try
       {
          InitInst(ctr);
       }
       catch
       {
          Dispose(true);
          throw;
       }
    }

    //-------------
    public bool Empty
    {
       get { return _PicTextBoxBase.Empty; }
    }

    //-------------
    public bool PicAutoSize
    {
       set { _PicTextBoxBase.PicAutoSize = value; }
    }

    //-------------------------------------------------
    public void PicFromByteStream(GSysByteStream bts)
    {
       _PicTextBoxBase.PicFromByteStream(bts);
    }

    //-------------------------------------------------
    public void ClearText()
    {
       _PicTextBoxBase.ClearText();
    }

    //--------------------------------------------------
    public bool ApplyNativeFont
    (
       string  fna,
       string  style,
       string  us,
       double  fsz
    )
    {
       return _PicTextBoxBase.ApplyNativeFont
                 (fna, style, us, fsz);
    }

    //---------------------------------------
    public bool ExecShowInfoBox
    (
       string        info,
       GSysByteStream bts,
       GXmlElement   svgxml
    )
    {
       // Shows the text, the picture bytes and the SVG element together, and returns the helper's
       // result unchanged.
       return _PicTextBoxBase.ExecUsePicAndText
              (info, bts, svgxml);
    }

    //---------------------------
    private void InitInst(Control ctr)
    {
       // Draws a one-pixel border around the info box.
       BorderStyle    = BorderStyle.FixedSingle;
       _PicTextBoxBase = new GPicTextBoxBase(this);
    }
  }

//
//=============================================
// GSysGroupBox
//=============================================
//

public class GSysGroupBox : GroupBox, IXmlFormatted
{
  protected GXmlDsgData   _DsgData;

  /// <summary>
  /// Shared by all instances and filled once by the static constructor, so property names are
  /// resolved the same way for every group box.
  /// </summary>
  static private GXmlEnumProps _Props;

//---------------
static GSysGroupBox()
{
   InitStatic();
}
//---------------
public GSysGroupBox() : base()
{
   try
   {
      InitInst();
   }
   catch
   {
      Dispose(true);
      throw;
   }
}
//---------------
public GSysControl GSysCtrl
{   get { return _DsgData.GSysCtrl; } }

//--------------------------
public static bool AltDown
{
  get
  {
     // Keys.Alt is bit 18 of the Keys value (0x40000), so shifting right 18 and masking with 1
     // tests only that bit, whatever key code sits in the low bits.
     return (((uint)(ModifierKeys) >> (18)) & (1)) != 0;
  }
}

//--------------------------
public static bool CtrlDown
{
  get
  {
     // Keys.Control is bit 17 (0x20000).
     return (((uint)(ModifierKeys) >> (17)) & (1)) != 0;
  }
}

//--------------------------
public static bool ShiftDown
{
  get
  {
     // Keys.Shift is bit 16 (0x10000).
     return (((uint)(ModifierKeys) >> (16)) & (1)) != 0;
  }
}

//--------------------------
public static bool NoModifiers
{
  get
  {
     return (ModifierKeys == Keys.None);
  }
}

//------------------------------------
public virtual GXmlDsgData DsgData
{   get { return _DsgData;      }    }

//------------------------------------
public virtual GSysString XpoName
{   get { return DsgData._XpoName; }    }

//---------------------------------------
public virtual string XpoNameS
{   get { return XpoName.Value;      }    }

//------------------------------------------
public virtual GSysString DsgName
{   set { DsgData.DsgName = value; }
  get { return DsgData.DsgName; }
}

//---------------------------------------
public virtual string DsgNameS
{   set { DsgData.DsgNameS = value; }
  get { return DsgName.Value;      }
}

//--------------------------------------------
protected void InvExecStateFromXmlDoc(GXmlElement inxml)
{
   // Matches the SimpleGXmlEDlg signature, so Invoke can run the virtual ExecStateFromXmlDoc on
   // the UI thread.
   ExecStateFromXmlDoc(inxml);
}

//--------------------------------------------- 
protected void InvExecStateToXmlDoc(GXmlElement inxml,
  NumberFormat fmt)
{
   ExecStateToXmlDoc(inxml, fmt);
}

//------------------------------
protected void ExecApplyCtxMnu(GXmlElement inxml)
{
  GSysCtrl.StateFromXmlDoc(inxml);
}

//-------------------------------------------
public virtual void StateFromXmlDoc(
   GXmlElement inxml)
{
   // Invoke blocks the calling thread until the UI thread has run the load, so the caller sees the
   // finished state when this returns.
   if(InvokeRequired)
      Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc),
         new object[]{inxml});
   else
      ExecStateFromXmlDoc(inxml);
}

//-----------------------------------------------
public virtual void StateToXmlDoc
   (
      GXmlElement  inxml, 
      NumberFormat fmt
   )
{
   if(InvokeRequired)
      Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc),
         new object[]{inxml, fmt});
   else
      ExecStateToXmlDoc(inxml, fmt);
}

//--------------------------------
public void ApplyCtxMnu(string xmlstr)
{
   // Null or empty strings are ignored without parsing.
   if(xmlstr != null && xmlstr.Length > 0)
   {
      GXmlElement xml = GXmlElement.TopFromString(xmlstr);
      // The else below belongs to the InvokeRequired test, so an unparsable string does nothing at
      // all.
      if(xml != null)
      if(InvokeRequired)
         Invoke(new SimpleGXmlEDlg(ExecApplyCtxMnu),
            new object[]{xml});
      else
         ExecApplyCtxMnu(xml);
   }
}

//------------------------------------------------
public virtual void ExecStateFromXmlDoc(
   GXmlElement inxml)
{
   _DsgData.StateFromXmlDoc(inxml);

   // Child indices are 1-based and run up to Childs inclusive. A null inxml gives imx 0, so the
   // loop body never runs.
   for(uint iuu = 1, imx = (inxml != null)? (uint)inxml.Childs : 0u;
      iuu <= imx; ++iuu)
   {
      // A missing child gives a null elem, which is still passed to GetXmlProp.
      XmlElement  uelem = inxml.NthXmlEle(iuu);
      GXmlElement elem  = null;
      if(uelem != null)
         elem = new GXmlElement(uelem);
      // Props comes from Enum.GetNames, which lists names in value order, so "PIdText" sits at
      // position 0 and matches PIdText's value.
      if(_Props.GetXmlProp(elem) == (int)IdProp.PIdText)
      {
         GSysString gs = new GLanString(elem);
         // Each matching child overwrites Text, so the last one in the element wins.
         Text          = gs.Value;
      }
   }
}

//------------------------------------------------
public virtual void ExecStateToXmlDoc
   (
      GXmlElement  inxml, 
      NumberFormat fmt
   )
{
   _DsgData.StateToXmlDoc(inxml, fmt);

   for(uint iuu = 1, imx = (inxml != null)? (uint)inxml.Childs : 0u;
      iuu <= imx; ++iuu)
   {
      XmlElement  uelem = inxml.NthXmlEle(iuu);
      GXmlElement elem  = null;
      if(uelem != null)
         elem = new GXmlElement(uelem);
      _Props.GetXmlProp(elem);
   }
}


//------------------
private void InitInst()
{
    _DsgData = null;
}

//---------------------
static private void InitStatic()
{
   _Props = new GXmlEnumProps();
   // Adding a member to IdProp adds its name here. Its value must match its position for the
   // comparison in ExecStateFromXmlDoc to hold.
   _Props.Props = Enum.GetNames(typeof(IdProp));
}

//-----------------
private enum IdProp
{
  PIdText = 0
}
}

//
//============================================
// GSysDockForm
//============================================
//

public class GSysDockForm : Form, ITabPageRef
{
   private GSysTabPage _page;

   //--------------------------
   public GSysDockForm
      (GSysTabPage page) : base()
   {
      try
      {
         _page = page;

         // The window takes the page's caption.
         Text = page.Text;
         Form frm = page.FindForm();

         // It borrows the icon of the form that currently holds the page, or has none if the page
         // is not on any form.
         Icon = (frm != null)? frm.Icon : null;
      }
      catch
      {
         Dispose(true);
         throw;
      }
   }

   //---------------------
   public event EventHandler Minimized;

   //-----------------------------------------
   public virtual GSysTabPage TabPage
   {  get { return _page; }  }

//---------------------------------------------
public override bool PreProcessMessage(ref Message msg)
{
   // Off the UI thread the message is reported as handled and skips base preprocessing.
   return (InvokeRequired)? true
        : base.PreProcessMessage(ref msg);
}

   //--------------------------------
   protected virtual void OnMinimized(
      EventArgs e
   )
   {
      if(Minimized != null)
         Minimized(this, e);
   }

   //---------------------------------------
   protected override void OnFormClosing(FormClosingEventArgs ea)
   {
      // ClosePage returning true gives 0, so Cancel is false and the close goes ahead. Returning
      // false gives 1, so Cancel is true and the window stays open.
      ea.Cancel = (int)(_page.ClosePage()? 0u : 1u) != 0;

      base.OnFormClosing(ea);
   }

   //----------------------------
   protected override void WndProc(ref Message msg)
   {
      // When message 161 arrives with WParam 8, Minimized is raised and the message is not passed
      // to base, so default handling of that message is skipped.
      if(msg.Msg == 161 &&
        (int)msg.WParam == 8)
         OnMinimized(EventArgs.Empty);
      else        
         base.WndProc(ref msg);
   }
}

}
