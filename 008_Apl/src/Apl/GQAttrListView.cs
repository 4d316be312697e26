/*
 * Shows a list view of one GQDscData object's attributes, with that object held in ActiveObj.
 * Every action reports as disabled and no menu item is handled. ShowJustLoaded copies the object's
 * dirty and read-only flags onto the view.
 */
using System;
using System.Windows.Forms;

using GSys;
using GDef;
using DBs;

namespace Apl
{
public partial class GQAttrListView : GBaseListView
{

 protected Type           _TypeOfItems;

 public GQAttrListView( GXmlElement xml )
 {
  // ok stays false only if ExecStateFromXmlDoc throws, and the finally block then disposes the
  // half-built control before the exception propagates.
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
 public  GQDscData ActiveObj
 {
  get { return _QDscData; }
  set { _QDscData = value; }
 }
 //  
 public virtual bool ActiveObjOk{ get {return _QDscData!=null;} }

 public override ActionCode this[GSys.ActionId macid]{ get {return ActionCode.AcCodeDsb;} }

 public override Type TypeOfItems{ get {return _TypeOfItems;} }

 //----------------------------------------------------------------------
 //  Utility
 public override bool HandleMenuItemAction( GSysMenuItem mi,
                                             GMenuItemActionInfo ai )
 {
  return false;
 }

 protected void ShowJustLoaded()
 {
  if (ActiveObjOk)
  {
   SetDirty( ActiveObj.IsDirty );
   SetReadOnly( ActiveObj.IsReadOnly );
  }
 }

 protected override void ExecUpdateView()
 {
  Refresh();
 }

 //----------------------------------------------------------------------
 //  Internal int
 private void InitInst()
 {
 }

}; // End of GQAttrListView

} // End of Namespace Apl
