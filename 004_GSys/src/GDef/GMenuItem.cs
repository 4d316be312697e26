/*
 * Builds a menu tree from XML: a main menu or a menu item walks its child elements, and each one
 * tagged as a menu item either reloads a matching existing child or becomes a new GMenuItem. A new
 * item attaches itself to its parent and then reads its own children the same way, so the
 * recursion follows the XML nesting. Loading into an existing tree updates matched items in place
 * rather than adding copies.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using GSys;

namespace GDef
{
public class GMenuItem : GSysMenuItem
{
private static GXmlEnumProps _Props;

static GMenuItem()
{
	InitStatic();
}
public GMenuItem(GXmlElement xml, Menu p)
{
	// ok stays false when InitInst throws, so the finally disposes the partial item through the
	// base class and the exception still propagates.
	bool ok = false;
	try
	{
	InitInst(xml, p);
	ok = true;
	}
	finally
	{
		if (!ok) { base.Dispose(true); }
	}
}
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
GXmlElement xml;
bool oldOwnerDraw;
int count;
	oldOwnerDraw = OwnerDraw;
	// OwnerDraw is off while the base state and the children load, and it is set back to its
	// earlier value afterward.
	OwnerDraw = false;
	base.ExecStateFromXmlDoc(inxml);
	if (inxml==null)
	{
		count = 0;
	}
	else
	{
		count = inxml.Childs;
	}
	for (uint i = 1U; i<=(uint)count; i++)
	{
		XmlElement prop = inxml.NthXmlEle(i);
		
		xml = null;
		if (prop!=null)
		{
			xml = new GXmlElement(prop);
		}
		// A result of 0 is PIdMenuItem, the only name in IdProp; other child elements are ignored
		// here.
		if (_Props.GetXmlProp(xml)==0)
		{
			ProcessMenuItem(xml);
		}
	}
	OwnerDraw = oldOwnerDraw;
}
protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	base.ExecStateToXmlDoc(inxml, fmt);
}
private GMenuItem GetMenuItemAt(uint n)
{
	return GetSysMenuItemAt(n) as GMenuItem;
}
private GMenuItem GetMenuItem(GSysString id)
{
	return GetSysMenuItem(id) as GMenuItem;
}
private GMenuItem ProcessMenuItem(GXmlElement xml)
{
GMenuItem m;
int idx = (int)FindChildIdx(xml);

	// Index 0 means no existing child matched the element, so a new item is built; otherwise the
	// matched item reloads from the element.
	if (idx==0)
	{
		// The constructor adds the new item to this item's MenuItems, so no reference has to be
		// kept.
		new GMenuItem(xml, this);
	}
	else
	{
		m = GetMenuItemAt((uint)idx);
		if (m!=null)
		{
			m.ExecStateFromXmlDoc(xml);
		}
	}
	return null;
}
private void InitInst(GXmlElement xml, Menu p)
{
	// The item joins the parent first, then keeps the element in GXml and reads it only when it is
	// non-null.
	p.MenuItems.Add(this);
	GXml = xml;
	if (xml!=null)
	{
		ExecStateFromXmlDoc(xml);
	}
}
private static void InitStatic()
{
	_Props= new GXmlEnumProps();
	_Props.Props= Enum.GetNames(typeof(IdProp));
}
private enum IdProp { PIdMenuItem = 0 }
}

public class GMainMenu : GSysMainMenu
{
private static GXmlEnumProps _Props;

static GMainMenu()
{
	InitStatic();
}
public GMainMenu(GXmlElement xml)
{
	bool ok = false;
	try
	{
	// The toolbar is created before the XML is read, so ToolBar is non-null for any menu built by
	// this constructor.
	InitInst();
	if (xml!=null)
	{
		ExecStateFromXmlDoc(xml);
	}
	ok = true;
	}
	finally
	{
		if (!ok) { base.Dispose(true); }
	}
}
public new GToolBar ToolBar
{ get { return _ToolBar as GToolBar; } }
public override void StateFromXmlDoc(GSys.GXmlElement inxml)
{
	ExecStateFromXmlDoc(inxml);
}
public override void StateToXmlDoc(GSys.GXmlElement inxml, GSys.NumberFormat fmt)
{
	ExecStateToXmlDoc(inxml, fmt);
}
protected override void ExecStateFromXmlDoc(GSys.GXmlElement inxml)
{
GXmlElement xml;
int count;
	if (inxml==null)
	{
		count = 0;
	}
	else
	{
		count = inxml.Childs;
	}
	for (uint i = 1U; i<=(uint)count; i++)
	{
		XmlElement prop = inxml.NthXmlEle(i);
		
		xml = null;
		if (prop!=null)
		{
			xml = new GXmlElement(prop);
		}
		if (_Props.GetXmlProp(xml)==0)
		{
			ProcessMenuItem(xml);
		}
	}
}
protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
}
private void InitInst()
{
	_ToolBar = new GToolBar(this);
}
private GMenuItem ProcessMenuItem(GXmlElement xml)
{
GMenuItem m;
// FindChildIdx gives the 1-based position of the item whose DsgName equals the element's DsgName
// attribute, or 0 when none does; e.g. a match on the second item gives 2.
uint i = FindChildIdx(xml);

	if (i==0U)
	{
		new GMenuItem(xml, this);
	}
	else
	{
		m = MenuItemAtn(i);
		if (m!=null)
		{
			m.StateFromXmlDoc(xml);
		}
	}
	return null;
}
private GMenuItem MenuItemAtn(uint n)
{
return SysMenuItemAtn(n) as GMenuItem;
}
private GMenuItem FindMenuItem(GSysString dn)
{
	return FindSysMenuItem(dn) as GMenuItem;
}
private static void InitStatic()
{
	_Props = new GXmlEnumProps();
	_Props.Props= Enum.GetNames(typeof(IdProp));
}
private enum IdProp { PIdMenuItem = 0 }
}
}
