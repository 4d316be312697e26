/*
 * Shows the attributes of a database object, named by a GKQName, in the inherited list view. Loads
 * come from dispatcher notifications, ViewObject or a reload. A notification or ViewObject first
 * saves the current object; the load then initializes the new one, sets the tab captions and
 * rebuilds the list items from the object's attribute XML. AddDelegates subscribes to the
 * dispatcher's DBsObjChanged once, and BeforeDeletePage unsubscribes before the base teardown.
 * Certain keys save the object, clear it and call Resume.
 */
using System;
using System.Windows.Forms;

using GSys;
using DBs;

namespace Apl
{
public class GQViewAttrPage : GQAttrListView
{
 /// <summary>
 /// Holds the subscribed handler so the same instance can be removed. Non-null means subscribed,
 /// which stops AddDelegates from subscribing twice.
 /// </summary>
 private DBsObjChangedEventHandler _DBsObjChangedDlg;

 public GQViewAttrPage( GXmlElement xml )
  : base( xml )
 {
  bool ok = false;
  try
  {
   if (xml != null)
    ExecStateFromXmlDoc( xml );
   ok = true;
  }
  finally
  {
   if (!ok) // Failed in constructing object
    base.Dispose( true );
  }
 }

 //----------------------------------------------------------------------
 //  Interface

 public GKQDBDscObj ActiveObj
 {
  get {return this._QDscData as GKQDBDscObj;}
 }

 public override void BeforeDeletePage()
 {
  RemoveDelegates();
  base.BeforeDeletePage();
 }

 //----------------------------------------------------------------------

 public void OnDBsObjChanged( Object sender, DBsObjChangedEventArgs ea )
 {
  // The current object is saved before the notification replaces it.
  if ( ActiveObjOk )
   ActiveObj.Save();

  GQDBsNameDataNode gqdn = ea.DBsObj;
  if (gqdn != null)
  {
   GKQName gname = gqdn.ToGKQName();
   LoadNewObject( gname );
  }
 }

 //----------------------------------------------------------------------
 unsafe protected bool LoadNewObject( GKQName gname )
 {
  GKQDBDscObj obj = GKQDBDscObj.InitQDBObj( gname.Name() );

  // ok is false when InitQDBObj returns null or Load fails; the current object, tab captions and
  // list then stay as they were.
  bool ok = obj!=null && obj.Load();

  if (ok)
  {
   base.ActiveObj = obj;

   GSysTabPage tp = base.HostTabPage;

   tp.P1Text = gname.DBsAndType;
   tp.P10Text = gname.ToString();
   
   //  Set up list view items
   string items = obj.GetAttrListXml();
   CreateListItems( items );

   ShowJustLoaded();
  }

  return ok;
 }

 //----------------------------------------------------------------------

 public void SaveObjectInDB()
 {
  if ( ActiveObjOk )
  {
   ActiveObj.Save();

   ShowJustLoaded();
  }
 }

 //----------------------------------------------------------------------

 protected void ReLoadObjectFromDB()
 {
  if ( ActiveObjOk )
  {
   GKQName gname = ActiveObj.ToGKQName();
   LoadNewObject( gname );
  }
 }

 //----------------------------------------------------------------------
 private void InitInst()
 {
 }

 private void RemoveDelegates()
 {
  if (_DBsObjChangedDlg != null)
  {
   Module1.GetDBsEvntDispatcher().DBsObjChanged -= _DBsObjChangedDlg;
   _DBsObjChangedDlg = null;
  }
 }

 //----------------------------------------------------------------------
 public void AddDelegates()
 {
  if (_DBsObjChangedDlg == null)
   Module1.GetDBsEvntDispatcher().DBsObjChanged +=
                           (_DBsObjChangedDlg=new DBsObjChangedEventHandler
                                  ( this.OnDBsObjChanged));
 }

 unsafe public void ViewObject( KQName* name )
 {
  //  Mightn't in thread
  GKQName gname = new GKQName( name );

  // A call from another thread is marshalled onto the control's thread with Invoke, which waits
  // for ExecViewObject to finish.
  if (InvokeRequired)
   Invoke( new SimpleNameDlg( ExecViewObject ), new object[]{ gname } );
  else
   ExecViewObject( gname );
 }
 
 //----------------------------------------------------------------------
 protected override void OnKeyDown( KeyEventArgs ea )
 {
  if (!ea.Handled && ea.KeyCode == Keys.Execute)
  {
   //  Save first
   ea.Handled = true;
   SaveObjectInDB();

   // After saving, the active object is cleared before Resume, so ActiveObjOk is false afterwards.
   base.ActiveObj = null;

   Resume();
  }

  base.OnKeyDown( ea );
 }

 //----------------------------------------------------------------------
 protected override void OnKeyPress( KeyPressEventArgs ea )
 {
  if (!ea.Handled) switch( ea.KeyChar )
  {
   case (char)0x2:
    ea.Handled = true;
    SaveObjectInDB();

    base.ActiveObj = null;

    Resume();
    break;
   
   case (char)0x13:  //  Save object in DB (Ctrl+S)
    ea.Handled = true;
    SaveObjectInDB();
    break;

   default:
    ea.Handled = false; // This is necessary !!!
    break;
  }

  base.OnKeyPress( ea );
 }

 //----------------------------------------------------------------------
 private void ExecViewObject( GKQName gname )
 {
  if ( ActiveObjOk )
   ActiveObj.Save();

  // Resume runs only when the new object fails to load.
  if ( !LoadNewObject( gname ) )
   Resume();
 }

} // End of GQViewAttrPage
} // End of Namespace Apl
