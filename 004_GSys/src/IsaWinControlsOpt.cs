/*
 * Defines abstract tab pages whose XML state transfer and context-menu application can be called
 * from any thread. Each public entry point checks InvokeRequired and, if it is set, marshals the
 * call through Control.Invoke to the page's UI thread. There the subclass's abstract Exec method
 * does the work.
 */
using System;
using System.Windows.Forms;

#region abstract art

public abstract class XmlTabPage: TabPage, GSys.IXmlFormatted
{

abstract protected void ExecStateFromXmlDoc(GSys.GXmlElement inxml);
abstract protected void ExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt);
/// <summary>
/// Invoke is synchronous, so the caller waits until the UI thread has finished. The Inv wrappers
/// serve only as delegate targets.
/// </summary>
public virtual void StateFromXmlDoc(GSys.GXmlElement inxml)
{  if (InvokeRequired)
   Invoke( new SimpleGXmlEDlg(InvExecStateFromXmlDoc) , new Object[] {inxml}  );
	else
  ExecStateFromXmlDoc(inxml); }
public virtual void StateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
{ if (InvokeRequired)
   Invoke( new GXmlEFormatDlg(InvExecStateToXmlDoc) , new Object[] {inxml, fmt}  );
	else
	ExecStateToXmlDoc(inxml, fmt); }
protected void InvExecStateFromXmlDoc(GSys.GXmlElement inxml) { ExecStateFromXmlDoc(inxml); }
protected void InvExecStateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt) { ExecStateToXmlDoc(inxml, fmt);}
}
#endregion abstract art

#region abstract state&apply xml stuff based UI
public abstract class MenuXmlTabPage : XmlTabPage
{

/// <summary>
/// A null or empty string is ignored, and so is one that TopFromString turns into null. Parsing
/// happens on the calling thread, before the switch to the UI thread.
/// </summary>
public void ApplyCtxMnu(string s)
{
if (s != null && s.Length  >0)
{GSys.GXmlElement  ap = GSys.GXmlElement.TopFromString(s);
if (ap != null)
{
if (InvokeRequired)
   Invoke( new SimpleGXmlEDlg(InvExecApplyCtxMnu) , new Object[] {ap}  );
  else
   ExecApplyCtxMnu(ap); 
}}}
protected void InvExecApplyCtxMnu(GSys.GXmlElement inxml){  ExecApplyCtxMnu(inxml); }
abstract protected void ExecApplyCtxMnu(GSys.GXmlElement inxml);

abstract public void StateFromXmlString(GSys.GSysString inxmlstr);
abstract public GSys.GSysString StateToXmlString(GSys.GSysString inxmlstr);

}
#endregion abstract state&apply xml stuff based UI
