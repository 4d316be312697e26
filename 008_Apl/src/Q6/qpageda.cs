/*
 * Attribute list page that follows the dispatcher's DscObjChanged event. It subscribes on
 * construction, rebuilds its items from the changed object's attribute XML, and unsubscribes
 * before the page is deleted.
 */
using System.Windows.Forms;
using GSys;

namespace Q6
{
public partial class GQDscObjAttrPage : GQAttrListView
{
public GQDscObjAttrPage(GSys.GXmlElement xml):base(xml) {InitInst();}

public GQDscData ActiveObj {
 get { return _QDscData as GQDscData; }
}

public void DBsDoubleLinkDscObjChanged()
{
 // Hooks the dispatcher's handler to this page's own event, so events raised here reach the
 // dispatcher.
 DscObjChanged += new DscObjChangedEventHandler(Module.wrh().OnDscObjChanged);
}

public void OnDscObjChanged(object sender, DscObjChangedEventArgs ea)
{
 if (Enabled && ea.NotSamePId(PId))
 {
 // Items are cleared first, so a new object that fails ActiveObjOk leaves the list empty.
 Items.Clear();
 base.ActiveObj = ea._DscObj;
 if (ActiveObjOk)
  CreateListItems(ActiveObj.GetAttrListXml());
 }
}

public override void BeforeDeletePage()
{
 RemoveDelegates();
 base.BeforeDeletePage();
}

private void InitInst()
{Module.wrh().DscObjChanged += new GQDBsEvntDispatcher.DscObjChangedEventHandler(OnDscObjChanged);}

/// <summary>
/// A new delegate with the same target and method equals the subscribed one, so -= removes it.
/// </summary>
private void RemoveDelegates()
{Module.wrh().DscObjChanged -= new GQDBsEvntDispatcher.DscObjChangedEventHandler(OnDscObjChanged);}

public event DscObjChangedEventHandler DscObjChanged;

public delegate void DscObjChangedEventHandler(object sender, DscObjChangedEventArgs ea);
}
}
