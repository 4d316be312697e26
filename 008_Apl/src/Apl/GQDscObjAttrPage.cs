/*
 * An attribute list view that follows the currently chosen description object. The constructor
 * subscribes it to the dispatcher's DscObjChanged. On each accepted change it clears its rows,
 * takes the new object and rebuilds the rows from that object's attribute XML. BeforeDeletePage
 * removes the subscription again. DBsDoubleLinkDscObjChanged hooks the page's own event to the
 * dispatcher, so raise_DscObjChanged reaches the dispatcher.
 */
using System ;
using System.Windows.Forms ;
using GSys ;

namespace Apl
{
  /*************************************************************************
  *                                                                       *
  *   class GQDscObjAttrPage : GQAttrListView.                            *
  *                                                                       *
  *************************************************************************/
  public class GQDscObjAttrPage : GQAttrListView
  {
    public GQDscObjAttrPage (GXmlElement xml)
      : base(xml)
    {
      try
      {
	InitInst() ;
      }
      catch ( Exception )
      {
        // A failure in InitInst disposes the half-built control before rethrowing.
        Dispose(true) ;
	throw ;
      }
    }
    public GQDscData ActiveObj
    {
      get { return _QDscData ; }
    }
    public void DBsDoubleLinkDscObjChanged ()
    {
      // Each call adds another subscription, so calling it twice makes the dispatcher receive
      // every raised change twice.
      this.DscObjChanged += Module1.GetDBsEvntDispatcher().OnDscObjChanged ;
    }
    public event DscObjChangedEventHandler DscObjChanged ;

    protected void raise_DscObjChanged (object value0,DscObjChangedEventArgs value1)
    {
      // With no subscribers the event field is null, and raising the event then does nothing.
      if (DscObjChanged != null)
      {
	DscObjChanged(value0,value1) ;
      }
    }

/**************
**
**    OnDscObjChanged ()
**
**************/
    public void OnDscObjChanged (object sender,DscObjChangedEventArgs ea)
    {
      // Changes are ignored while the page is disabled, and also when NotSamePId reports that the
      // change carries this page's own PId.
      if ( Enabled && ea.NotSamePId(PId) )
      {
	// Rows are cleared before the new object is checked, so an object that fails ActiveObjOk
	// leaves the list empty.
	Items.Clear() ;
	base.ActiveObj = ea.DscObj ;
	if ( ActiveObjOk )
	{
	  string 	xmls = ActiveObj.GetAttrListXml() ;

	  CreateListItems(xmls) ;
	}
      }
    }
/**************
**
**    BeforeDeletePage ()
**
**************/
    public override void BeforeDeletePage ()
    {
      // Unsubscribing first means no change event can reach the page while the base class takes it
      // down.
      RemoveDelegates() ;
      base.BeforeDeletePage() ;
    }
/**************
**
**    InitInst ()
**
**************/
    void InitInst ()
    {
      Module1.GetDBsEvntDispatcher().DscObjChanged += OnDscObjChanged ;
    }
/**************
**
**    RemoveDelegates ()
**
**************/
    void RemoveDelegates ()
    {
      Module1.GetDBsEvntDispatcher().DscObjChanged -= OnDscObjChanged ;
    }
  }
}
