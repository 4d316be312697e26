/*
 * A check box base that loads and saves its state as XML. The public methods use Invoke to move to
 * the control's UI thread when called from another thread, and both paths end in the abstract Exec
 * methods that a subclass implements.
 */
using System;
using System.Windows.Forms;
using CyveRio;
using GSys;

public abstract class XmlFormattedCheckBase : CheckBox, IXmlFormatted
{
   public virtual void StateFromXmlDoc(GXmlElement inxml)
   {
      if (InvokeRequired)
      {
	 Object[] args=new Object[1] {
	    inxml };
	 // Invoke blocks until the UI thread has finished loading the state.
	 Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), args);
      }
      else
      {
	 ExecStateFromXmlDoc(inxml);
      }
   }

   public virtual void StateToXmlDoc(GXmlElement inxml,
      NumberFormat fmt)
   {
      if (InvokeRequired)
      {
	 Object[] args=new Object[2] {inxml, fmt};
	 Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), args);
      }
      else
      {
	 ExecStateToXmlDoc(inxml, fmt);
      }
   }

   protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
   protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

   /// <summary>
   /// These wrappers are the delegate targets for the calls made through Invoke.
   /// </summary>
   protected void InvExecStateFromXmlDoc(GXmlElement inxml)
   {
      ExecStateFromXmlDoc(inxml);
   }

   protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
   {
      ExecStateToXmlDoc(inxml, fmt);
   }
}
