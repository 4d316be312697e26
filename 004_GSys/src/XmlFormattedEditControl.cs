/*
 * Routes loading and saving of XML state onto the UI thread. Called from another thread,
 * StateFromXmlDoc and StateToXmlDoc use Invoke, passing the protected Inv wrappers as delegates;
 * on the UI thread they call the abstract Exec methods directly. Subclasses therefore implement
 * only the Exec pair and can assume they run on the control's thread.
 */
using System.Windows.Forms;
using GSys;
using CyveRio.DsgControls;

    /// <summary>
    /// Edit control whose state is read from and written to XML, marshalled to the UI thread.
    /// </summary>
    public abstract class XmlFormattedEditControl: XmlEditControl, IXmlFormatted
    {

    public XmlFormattedEditControl(){}



    public virtual void StateFromXmlDoc(GXmlElement inxml){
        // Invoke waits until the UI thread has run the wrapper, so the call returns only after the
        // state is loaded.
        if(InvokeRequired)
        Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc),new object[] {inxml});
      else  ExecStateFromXmlDoc(inxml);
      }


    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
     if(InvokeRequired)
       Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc),new object[] {inxml,fmt});
     else ExecStateToXmlDoc(inxml,fmt);
     }

   protected void InvExecStateFromXmlDoc(GXmlElement inxml) {ExecStateFromXmlDoc(inxml);}
   protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt){ExecStateToXmlDoc(inxml,fmt);}


   protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
   protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

   }
