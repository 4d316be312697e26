/*
 * Provides a Windows Forms context menu that refreshes its items against an action target each
 * time it pops up. It also finds items by action id or by DsgName, and reads or writes DsgName
 * through XML attributes. DsgName is kept in a GSysCtrlData object that is created at construction
 * and disposed together with the menu. The XML attribute table is shared by all instances and is
 * built once, by the static constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GSys
{
    // *****************************************************************
public class GSysContextMenu : ContextMenu, IXmlFormatted, IIsNamed
{
private enum IdAttr
{
		AIdDsgName
}

private bool  IgnoreUpdate { get; set; }
protected GSysCtrlData  CtrlData { get; set; }
protected GSysToolBar  _ToolBar;

private static GXmlEnumProps _Props;

	public IMenuItemActionTarget Target { get; set; }

public    GSysContextMenu()
            : base()
{
	InitInst();

}
/// <summary>
/// Clears the items, disposes CtrlData and drops every reference. After this, DsgName and DsgNameS
/// cannot be used, because they read through CtrlData.
/// </summary>
private void ReleaseContents()
{ MenuItems.Clear(); 
	if (CtrlData != null) 
	{ CtrlData.Dispose();
	 }
	CtrlData = null;
	_ToolBar = null;
	Target = null;
} 


public GSysToolBar ToolBar{get {  return _ToolBar; }}
public virtual bool ToolBarIsEmpty
 {
 get
 {
	GSysToolBar tb = _ToolBar;
	return ( (tb == null) || tb.IsEmpty); 
 }
}
public virtual bool TargetIsValid
 { get {  return ( Target != null);  } }
public virtual GSysString DsgName
{
get {  return CtrlData.DsgName; }
set {  CtrlData.DsgName = value; }
}
public virtual string DsgNameS
{
get {  return CtrlData.DsgNameS; }
set {  CtrlData.DsgNameS = value; }
}

/// <summary>
/// Does nothing when IgnoreUpdate is set, Target is null, or the target is no longer StillValid.
/// Target is read once into tg so that every item is checked against the same object. Items are
/// walked with a 1-based n, and entries that are not GSysMenuItem are skipped.
/// </summary>
public void UpdateState()
{
	if (!IgnoreUpdate)
	{ 
		IMenuItemActionTarget tg = Target;
		if ((tg != null) && tg.StillValid)  
		{ uint n;
			for(n = 1; n <= MenuItems.Count;   n++)
			{
		GSysMenuItem mi = SysMenuItemAtn(n);
		if (mi != null)
		{   
			mi.UpdState(tg);
// after here , descend
			mi.UpdChildsState(tg);
		}
			}
		}
}
}
/// <summary>
/// Searches depth first: each GSysMenuItem is tested, then its submenu is searched before the next
/// sibling, so the first match in that order wins. Returns null if nothing matches.
/// </summary>
private GSysMenuItem FindChild(IList items, int action)
{
 GSysMenuItem submi;
 GSysMenuItem ret = null;
	int i = 0;
	if (ret == null)
	while (  ((i < items.Count) && (ret == null))  )
	{
		submi = items[i] as GSysMenuItem;
		if (submi != null)
		{
			 if (submi.ActionId == action)
				 ret = submi;
			 else if(items.Count > 0)
				 ret = FindChild(submi.MenuItems, action);
		}
		++i;
	}

 return ret;
}
public GSysMenuItem FindChild(int action)
{
 return FindChild(MenuItems, action);
}
#region xml transfer functions

#region xml transfer functions

public virtual void StateFromXmlDoc(GXmlElement inxml)
{ ExecStateFromXmlDoc(inxml); }
public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{ ExecStateToXmlDoc(inxml, fmt);}
/// <summary>
/// Walks the element's attributes by 1-based index, and a null element gives zero iterations. When
/// GetXmlAttr returns 0, the position of AIdDsgName in _Props.Attrs, DsgName is read from inxml.
/// </summary>
protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
{
	uint attx;
	int xt;

	if (inxml != null)
		xt = inxml.Attrs;
	else
		xt = 0;

	for (attx = 1; attx <= xt; attx++)
	{
	if (_Props.GetXmlAttr(attx, inxml) == 0)
	   {
	  GSysString  stringtoDsgName = inxml.GetSAttr("DsgName");
			DsgName = stringtoDsgName;
	   }
}		
}
/// <summary>
/// DsgName is written only when inxml already holds an attribute that GetXmlAttr maps to 0. An
/// element without one is left unchanged.
/// </summary>
protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	uint attx;
	int xt;

	if (inxml != null)
		xt = inxml.Attrs;
	else
		xt = 0;

	for (attx = 1; attx <= xt; attx++)
	{
   	if (_Props.GetXmlAttr(attx, inxml) == 0)
     {
		 GSysString stringtoDsgName = DsgName;
		 inxml.MakeSetAttrVal("DsgName", stringtoDsgName.Value);
		}
   }	
}
#endregion xml transfer functions 
#endregion xml transfer functions	
/// <summary>
/// Items are refreshed before base.OnPopup so that the menu appears with their current state.
/// </summary>
protected override void OnPopup(EventArgs ea)
{	
UpdateState(); // first of all
 base.OnPopup(ea);
}


#region internal functions

#region internal functions

protected uint FindChildIdx(GXmlElement xml)
{ GSysString dn = xml.GetSAttr("DsgName");
	return FindChildIdx(dn);
}
/// <summary>
/// Returns the 1-based position of the first direct item that implements IIsNamed and whose DsgName
/// equals dn, or 0 if there is none. For example, a match at MenuItems[2] gives 3. Submenus are not
/// searched.
/// </summary>
protected uint FindChildIdx(GSysString dn)
{
	uint i;
	uint ret = (uint)MenuItems.Count;
	   for(i = 0; i < ret; i++)
	    {
	   	  IIsNamed item =  MenuItems[(int)i] as IIsNamed;
		  
		 if (item != null && GSysString.AreEqual(item.DsgName, dn))
		    break;
	    } ;
      if (i < ret)
		{ return i + 1; }
	  else return 0;
}
protected GSysMenuItem SysMenuItemAtn(uint n)
{
 return SysMenuItemAt((int)(n - 1));
}
/// <summary>
/// The result can still be null when the named item is not a GSysMenuItem.
/// </summary>
protected GSysMenuItem FindSysMenuItem(GSysString dn)
{
uint  us = FindChildIdx(dn);
	if (us == 0)
		return null;
	return SysMenuItemAtn(us);
}
private void InitInst()
{
_ToolBar = null;
Target = null;
CtrlData = new GSysCtrlData();
IgnoreUpdate = false;
}
private GSysMenuItem SysMenuItemAt(int i)
{
	return this.MenuItems[i] as GSysMenuItem;
}
private IIsNamed NamedMenuItemAtn(uint n)
{
 return this.MenuItems[(int)n-1] as IIsNamed; 
}
#endregion internal functions

#endregion internal functions

/// <summary>
/// Builds the attribute name table from IdAttr, so its single member sits at index 0.
/// </summary>
private static void InitStatic()
{
	 _Props = new GXmlEnumProps();
	 _Props.Attrs = Enum.GetNames(typeof(IdAttr));
	 
}

static GSysContextMenu()
 {
InitStatic(); 	
 }

/// <summary>
/// The finally block makes base disposal run even if ReleaseContents throws.
/// </summary>
protected override void Dispose(bool a)
{
	if(a)
	{
		try
		{ ReleaseContents(); }
		finally
		{
		 base.Dispose(a); 
		}
	}
	else	base.Dispose(a);
 }
}
}
