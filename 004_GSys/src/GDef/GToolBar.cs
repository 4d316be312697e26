/*
 * Adapts GSysToolBar for GDef: XML load and save pass straight to the base, MainMenu gives the
 * owning menu when it is a GMainMenu, and buttons are looked up by 1-based position or by DsgName.
 */
using System;
using System.Windows.Forms;
using GSys;
using GDef;
	
namespace GDef
{
public class GToolBar : GSysToolBar
{
private static GXmlEnumProps _Props;

static GToolBar()
{
	InitStatic();
}
public GToolBar(Menu creator) : base(creator)
{
}
public GMainMenu MainMenu { get { return _ParentMenu as GMainMenu; } }
public override void StateFromXmlDoc(GXmlElement inxml)
{
	ExecStateFromXmlDoc(inxml);
}
public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	ExecStateToXmlDoc(inxml, fmt);
}
protected override void ExecStateFromXmlDoc(GXmlElement inxml)
{
	base.ExecStateFromXmlDoc(inxml);
}
protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	base.ExecStateToXmlDoc(inxml, fmt);
}
private GSysToolBarButton GetToolBarButtonAtn(uint n)
{
	return GetSysToolBarButtonAtn(n);
}
private GSysToolBarButton GetToolBarButton(GSysString id)
{
	// FindButtonIdx gives 0 for an unknown id, which GetSysToolBarButtonAtn rejects, so the result
	// is null.
	uint i = FindButtonIdx(id);
	return GetToolBarButtonAtn(i);
}
static private void InitStatic()
{
	_Props = new GXmlEnumProps();
	_Props.Props= Enum.GetNames(typeof(IdProp));
}
private enum IdProp { PIdToolBarButton = 0 }
}
}
