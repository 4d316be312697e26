/*
 * Extends the WinForms main menu with a designer name held in GSysCtrlData, an optional toolbar
 * and an action target. UpdateState chooses a target, which is Target by default or the hosting
 * GSysMainWindow while Ctrl is held, and pushes it through each top-level item and its children.
 * XML load and save handle only the DsgName attribute. Child lookup uses 1-based positions, with 0
 * meaning not found, and matches on DsgName.
 */
using System;
using System.Windows.Forms;

	
namespace GSys
{
public class GSysMainMenu : System.Windows.Forms.MainMenu, IXmlFormatted, IIsNamed
{
private static GXmlEnumProps _Props;
protected GSysToolBar _ToolBar;
private IMenuItemActionTarget _Target;
private GSysCtrlData _CtrlData;

static GSysMainMenu()
{
	InitStatic();
}
public GSysMainMenu()
{
	bool ok = false;
	try
	{
	InitInst();
	ok = true;
	}
	finally
	{
		if (!ok) { base.Dispose(true); }
	}
}
private void _Clear()
{
	// Disposes the control data and drops the toolbar and target references; it runs only from
	// Dispose(true).
	if (CtrlData != null)
	{
		IDisposable disposable = CtrlData;
		if (disposable!=null) { disposable.Dispose(); }
	}
	CtrlData = null; _ToolBar = null; Target = null;
}
public IMenuItemActionTarget Target
{
	get { return _Target; }
	set { _Target = value; }
}
public GSysCtrlData CtrlData
{
	get { return _CtrlData; }
	set { _CtrlData = value; }
}
public virtual bool AltDown
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	get { return (Control.ModifierKeys & Keys.Alt)!=0; }
}
public virtual bool CtrlDown
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	get { return (Control.ModifierKeys & Keys.Control)!=0; }
}
public virtual bool ShiftDown
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	get { return (Control.ModifierKeys & Keys.Shift)!=0; }
}
public virtual bool TargetIsValid
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	get
	{
		return Target!=null;
	}
}
public GSysToolBar ToolBar
{ get { return _ToolBar; } }
public virtual bool ToolBarIsEmpty
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	get
	{
		GSysToolBar toolBar = _ToolBar;
		return toolBar==null||toolBar.IsEmpty;
	}
}
public virtual GSysString DsgName
{
	get { return CtrlData.DsgName; }
	set { CtrlData.DsgName = value; }
}
public virtual string DsgNameS
{
	get { return CtrlData.DsgNameS; }
	set { CtrlData.DsgNameS = value; }
}
public void UpdateState(IMenuItemActionTarget tar)
{
	// Nothing is updated for a null target or for one whose StillValid is false.
	if (tar!=null&&tar.StillValid)
	{
		uint count = (uint)MenuItems.Count;
		for (uint i = 1U; i<=count; i++)
		{
			// Items are fetched by 1-based position, so i from 1 to count covers MenuItems[0]
			// through MenuItems[count-1].
			GSysMenuItem mp = SysMenuItemAtn(i);
			mp.UpdState(tar);
			mp.UpdChildsState(tar);
		}
	}
}
public void UpdateState()
{
IMenuItemActionTarget target;
	if (CtrlDown)
	{
		// GetForm returns the form showing this menu; if that form is not a GSysMainWindow, the
		// target is null and UpdateState does nothing.
		target = GetForm() as GSysMainWindow;
	}
	else
	{
		target = Target;
	}
	UpdateState(target);
}
public virtual void StateFromXmlDoc(GXmlElement inxml)
{
	ExecStateFromXmlDoc(inxml);
}
public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	ExecStateToXmlDoc(inxml, fmt);
}
protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
{
int count;
	if (inxml==null)
	{
		count = 0;
	}
	else
	{
		count = inxml.Attrs;
	}
	for (uint i = 1U; i<=(uint)count; i++)
	{
		// A result of 0 corresponds to AIdDsgName; other attributes are ignored.
		switch (_Props.GetXmlAttr(i, inxml))
		{
		case 0 :
			GSysString dn = inxml.GetSAttr("DsgName");
			DsgName = dn;
			break;
		}
	}
}
protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
int count;
	if (inxml==null)
	{
		count = 0;
	}
	else
	{
		count = inxml.Attrs;
	}
	// Saving walks the element's existing attributes, so DsgName is written only when the element
	// already carries that attribute.
	for (uint i = 1U; i<=(uint)count; i++)
	{
		switch (_Props.GetXmlAttr(i, inxml))
		{
		case 0 :
			GSysString dn = DsgName;
			inxml.MakeSetAttrVal("DsgName", dn.Value);
			break;
		}
	}
}
protected uint FindChildIdx(GXmlElement xml)
{
GSysString dn = xml.GetSAttr("DsgName");
return FindChildIdx(dn);
}
protected uint FindChildIdx(GSysString id)
{
uint count = (uint)MenuItems.Count;
	for (uint i = 1U; i<=count; i++)
	{
		IIsNamed nm = NamedMenuItemAtn(i);
		// Items that don't implement IIsNamed are skipped, and the first match wins, so a
		// duplicate name resolves to the lower position.
		if (nm!=null&&GSysString.AreEqual(nm.DsgName, id))
		{
			return i;
		}
	}
	return 0U;
}
protected GSysMenuItem SysMenuItemAtn(uint n)
{
	// Converts a 1-based position to the zero-based MenuItems index, e.g. n = 3 reads
	// MenuItems[2].
	return SysMenuItemAt((int)n-1);
}
protected GSysMenuItem FindSysMenuItem(GSysString id)
{
uint i = FindChildIdx(id);
	// 0 from FindChildIdx means no item matched, so null is returned instead of indexing.
	if (i==0U)
	{
		return null;
	}
	return SysMenuItemAtn(i);
}
private void InitInst()
{
	_ToolBar = null;
	Target = null;
	CtrlData = new GSysCtrlData();
}
private GSysMenuItem SysMenuItemAt(int i)
{
return MenuItems[i] as GSysMenuItem;
}
private IIsNamed NamedMenuItemAtn(uint n)
{
return MenuItems[(int)n-1] as IIsNamed;
}
private static void InitStatic()
{
	_Props = new GXmlEnumProps();
	_Props.Attrs= Enum.GetNames(typeof(IdAttr));
}
protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool a)
{
	if (a)
	{
		try
		{
			// The finally makes sure the base menu is disposed even when _Clear throws.
			_Clear();
		}
		finally
		{
			base.Dispose(true);
		}
	}
	else
	{
		base.Dispose(false);
	}
}
private enum IdAttr { AIdDsgName = 0 }
}
}
