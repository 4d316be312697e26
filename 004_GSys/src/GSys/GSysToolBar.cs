/*
 * Extends the WinForms toolbar with a designer name, a link to its owning menu and buttons tied to
 * menu items. AddButton inserts separators so that the toolbar groups follow the separators of the
 * menu. Button clicks are forwarded to the button itself, and moving the mouse into the bar
 * refreshes the state of the owning main or context menu. XML load and save first delegate to a
 * GSysControl wrapper and then handle the DsgName attribute. Buttons are found by DsgName or by
 * 1-based position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using System.Runtime.InteropServices;
using System.Xml;

namespace GSys
{
public class GSysToolBar : System.Windows.Forms.ToolBar, IIsNamed, IXmlFormatted
{
private static GXmlEnumProps _Props;
protected GSysControl _BaseControl;
protected GSysCtrlData _CtrlData;
protected System.Windows.Forms.Menu _ParentMenu;
protected GImageList _ImgList;

static GSysToolBar()
{
	InitStatic();
}
public GSysToolBar(System.Windows.Forms.Menu parent)
{
	bool ok = false;
	try
	{
	// InitInst builds the base-control wrapper and the control data, and the parent menu is stored
	// afterwards; if a step fails, the bar is disposed through the base class before the exception
	// propagates.
	InitInst(null);
	_ParentMenu = parent;
	ok = true;
	}
	finally
	{
		if (!ok) { base.Dispose(true); }
	}
}
/// <summary>
/// Unhooks the image list and the buttons, then disposes and drops the GSysControl wrapper and the
/// control data; called only from Dispose(true).
/// </summary>
private void _Clear()
{
	_ParentMenu = null;
	_ImgList = null;
	ImageList = null;
	Buttons.Clear();
	GSysControl baseControl = _BaseControl;
	if (baseControl!=null)
	{
		((IDisposable)baseControl).Dispose();
	}
	_BaseControl = null;
	GSysCtrlData ctrlData = _CtrlData;
	if (ctrlData!=null)
	{
		((IDisposable)ctrlData).Dispose();
	}
	_CtrlData = null;
}
public virtual bool IsEmpty
{
	[return: MarshalAs(UnmanagedType.U1)]
	get { return Buttons.Count==0; }
}
public GSysContextMenu ParentContextMenu
{ get { return _ParentMenu as GSysContextMenu; } }
public GSysCtrlData CtrlData
{
	get { return _CtrlData; }
	set { _CtrlData = value; }
}
public virtual GSysString DsgName
{
	get { return _CtrlData.DsgName; }
	set { _CtrlData.DsgName = value; }
}
public virtual string DsgNameS
{
	get { return _CtrlData.DsgNameS; }
	set { _CtrlData.DsgNameS = value; }
}
public GImageList ImgList
{ get { return _ImgList; } }
[return: MarshalAs(UnmanagedType.U1)]
public bool EnableButton(GSysString bn)
{
	return EnaDisaButton(bn, true);
}
[return: MarshalAs(UnmanagedType.U1)]
public bool DisableButton(GSysString bn)
{
	return EnaDisaButton(bn, false);
}
[return: MarshalAs(UnmanagedType.U1)]
public bool EnaDisaButton(GSysString bn, [MarshalAs(UnmanagedType.U1)]bool b)
{
// Returns false when no button has that DsgName, so a caller can tell a missing button apart from
// a state change.
GSysToolBarButton button = FindButton(bn);
	if (button!=null)
	{
		button.Enabled = b;
		return true;
	}
	return false;
}
[return: MarshalAs(UnmanagedType.U1)]
public bool CtrlAButton([MarshalAs(UnmanagedType.U1)]bool b)
{
	// The clipboard helpers address buttons by the fixed names CtrlA, CtrlC, CtrlV and CtrlX.
	return EnaDisaButton(new GSysString("CtrlA"), b);
}
[return: MarshalAs(UnmanagedType.U1)]
public bool CtrlCButton([MarshalAs(UnmanagedType.U1)]bool b)
{
	return EnaDisaButton(new GSysString("CtrlC"), b);
}
[return: MarshalAs(UnmanagedType.U1)]
public bool CtrlVButton([MarshalAs(UnmanagedType.U1)]bool b)
{
	return EnaDisaButton(new GSysString("CtrlV"), b);
}
[return: MarshalAs(UnmanagedType.U1)]
public bool CtrlXButton([MarshalAs(UnmanagedType.U1)]bool b)
{
	return EnaDisaButton(new GSysString("CtrlX"), b);
}
public void AddButton(GSysToolBarButton button)
{
int n = Buttons.Count;
	if (n>0)
	{
		GSysToolBarButton last = Buttons[n-1] as GSysToolBarButton;
		// No separator is added at the start of the bar or directly after another separator.
		if (last!=null&&last.Style!=ToolBarButtonStyle.Separator)
		{
			GSysMenuItem p1 = last.MenuItem;
			GSysMenuItem p0 = button.MenuItem;
			bool addSeparator = true;
			// Buttons from different parent menus are always split; within one parent, a separator
			// goes in only if a "-" item lies strictly between the two items, e.g. with the last
			// button at index 2 and the new one at index 5, items 3 and 4 are checked.
			if (p1.Parent==p0.Parent)
			{
				addSeparator = false;
				for (int i = p1.Index+1; i<p0.Index&&!addSeparator; i++)
				{
					addSeparator = String.Equals(p1.Parent.MenuItems[i].Text, "-");
				}
			}
			if (addSeparator)
			{
				System.Windows.Forms.ToolBarButton separator = new System.Windows.Forms.ToolBarButton();
				separator.Style = ToolBarButtonStyle.Separator;
				Buttons.Add(separator);
			}
		}
	}
	Buttons.Add(button);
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
	// The GSysControl wrapper reads the element first, before this class handles its own DsgName
	// attribute.
	_BaseControl.StateFromXmlDoc(inxml);
GXmlElement xml;
int childCount;
int attrCount;
	if (inxml==null)
	{
		attrCount = 0;
	}
	else
	{
		attrCount = inxml.Attrs;
	}
	for (uint j = 1U; j<=(uint)attrCount; j++)
	{
		switch (_Props.GetXmlAttr(j, inxml))
		{
		case 0 :
			GSysString dn = inxml.GetSAttr("DsgName");
			DsgName = dn;
			break;
		}
	}
	if (inxml==null)
	{
		childCount = 0;
	}
	else
	{
		childCount = inxml.Childs;
	}
	for (uint i = 1U; i<=(uint)childCount; i++)
	{
		XmlElement prop = inxml.NthXmlEle(i);
		
		xml = null;
		if (prop!=null)
		{
			xml = new GXmlElement(prop);
		}
		_Props.GetXmlProp(xml);
	}
}
protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
{
	_BaseControl.StateToXmlDoc(inxml, fmt);
GXmlElement xml;
int childCount;
int attrCount;
	if (inxml==null)
	{
		attrCount = 0;
	}
	else
	{
		attrCount = inxml.Attrs;
	}
	for (uint j = 1U; j<=(uint)attrCount; j++)
	{
		switch (_Props.GetXmlAttr(j, inxml))
		{
		case 0 :
			GSysString dn = DsgName;
			// As when loading, DsgName is written only when the element already has that
			// attribute.
			inxml.MakeSetAttrVal("DsgName", dn.Value);
			break;
		}
	}
	if (inxml==null)
	{
		childCount = 0;
	}
	else
	{
		childCount = inxml.Childs;
	}
	for (uint i = 1U; i<=(uint)childCount; i++)
	{
		XmlElement prop = inxml.NthXmlEle(i);
		
		xml = null;
		if (prop!=null)
		{
			xml = new GXmlElement(prop);
		}
		_Props.GetXmlProp(xml);
	}
}
/// <summary>
/// Returns a 1-based position, or 0 when no GSysToolBarButton has the given DsgName; plain
/// separators are skipped.
/// </summary>
protected uint FindButtonIdx(GSysString id)
{
uint count = (uint)Buttons.Count;
	for (uint i = 1U; i<=count; i++)
	{
		GSysToolBarButton nm = Buttons[(int)i-1] as GSysToolBarButton;
		if (nm!=null&&GSysString.AreEqual(nm.DsgName, id))
		{
			return i;
		}
	}
	return 0U;
}
protected GSysToolBarButton GetSysToolBarButtonAtn(uint n)
{
GSysToolBarButton button = null;
uint count = (uint)Buttons.Count;
	// Out-of-range positions, including 0, give null rather than throwing.
	if (n>0&&n<=count)
	{
		button = Buttons[(int)n-1] as GSysToolBarButton;
	}
	return button;
}
protected override void OnButtonClick(ToolBarButtonClickEventArgs ea)
{
	(ea.Button as GSysToolBarButton).XOnClicked();
}
protected override void OnMouseEnter(EventArgs ea)
{
	base.OnMouseEnter(ea);
GSysContextMenu cx;
// The owning main menu is preferred and a context menu is tried next; any other owner leaves the
// state unchanged.
GSysMainMenu mx = _ParentMenu as GSysMainMenu;
	if (mx==null)
	{
		cx = _ParentMenu as GSysContextMenu;
		if (cx!=null)
		{
			cx.UpdateState();
		}
	}
	else
	{
		mx.UpdateState();
	}
}
private void SetImgList(GImageList l)
{
	_ImgList = l;
	// The GImageList wrapper is kept for ImgList, while its inner list supplies the control's
	// images.
	ImageList = l.List;
}
private GSysToolBarButton FindButton(GSysString b)
{
uint count = (uint)Buttons.Count;
	for (uint i = 1U; i<=count; i++)
	{
		GSysToolBarButton button = Buttons[(int)i-1] as GSysToolBarButton;
		if (button!=null&&GSysString.AreEqual(b, button.DsgName))
		{
			return button;
		}
	}
	return null;
}
/// <summary>
/// Hit-tests a mouse position against each button rectangle and returns the zero-based index, or -1
/// when the point lies outside every button.
/// </summary>
private int FindButton(MouseEventArgs ea)
{
int count = Buttons.Count;
	for (int i = 0; i<count; i++)
	{
		System.Windows.Forms.ToolBarButton t = Buttons[i];
		Rectangle p = t.Rectangle;
		if (p.Contains(ea.X, ea.Y))
		{
			return i;
		}
	}
	return -1;
}
private void InitInst(GSysCtrlData p)
{
	SetStyle(ControlStyles.ResizeRedraw, true);
	ForeColor = SystemColors.Control;
	BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	Appearance = ToolBarAppearance.Flat;
	DropDownArrows = false;
	Divider = false;
	Wrappable = true;
	AutoSize = false;
	Height = 26;
	// Every bar starts with the List16 image list from Module1.GetImageLists().
	SetImgList(Module1.GetImageLists().List16);
	_BaseControl = new GSysControl(this);
	// The control data is built from p, which the constructor passes as null.
	_CtrlData = new GSysCtrlData(p);
}
private static void InitStatic()
{
	_Props = new GXmlEnumProps();
	_Props.Props= Enum.GetNames(typeof(IdProp));
	_Props.Attrs= Enum.GetNames(typeof(IdAttr));
}
protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool a)
{
	if (a)
	{
		try
		{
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
private enum IdAttr { AIdDsgName = 0, AIdTextAlign = 1, AIdAppearance = 2, AIdImgList = 3 }
private enum IdProp { PIdToolBarButton = 0 }
}
}
