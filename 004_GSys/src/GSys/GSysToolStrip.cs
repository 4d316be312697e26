/*
 * A tool strip whose buttons are found by designer name so they can be enabled or disabled,
 * including the CtrlA, CtrlC, CtrlV and CtrlX buttons. Its designer name lives in a GSysCtrlData
 * object, and its state is read from and written to XML through one static property table that is
 * shared by every instance. Entering the strip with the mouse asks the owning main or context menu
 * to refresh its state.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
public class GSysToolStrip : ToolStrip, IIsNamed, IXmlFormatted
{
	/// <summary>
	/// Only the names of these enum members go into _Props, and their order sets the ordinals:
	/// AIdDsgName is attribute 0, which the XML loops test for.
	/// </summary>
	private enum IdProp
	{
		PIdToolBarButton
	}

	private enum IdAttr
	{
		AIdDsgName,
		AIdTextAlign,
		AIdAppearance,
		AIdImgList
	}

	/// <summary>
	/// Built once by the static constructor and shared by all instances.
	/// </summary>
	private static GXmlEnumProps _Props;

	protected GSysControl _BaseControl;

	protected GSysCtrlData _CtrlData;

	/// <summary>
	/// Owning menu; only GSysMainMenu and GSysContextMenu get refreshed on mouse enter.
	/// </summary>
	protected Menu _ParentMenu;

	protected GImageList _ImgList;

	public GSysCtrlData CtrlData
	{
		get
		{
			return _CtrlData;
		}
		set
		{
			_CtrlData = value;
		}
	}

	/// <summary>
	/// Stored in _CtrlData, so assigning a null CtrlData makes these accessors throw.
	/// </summary>
	public virtual GSysString DsgName
	{
		get
		{
			return _CtrlData.DsgName;
		}
		set
		{
			_CtrlData.DsgName = value;
		}
	}

	public virtual string DsgNameS
	{
		get
		{
			return _CtrlData.DsgNameS;
		}
		set
		{
			_CtrlData.DsgNameS = value;
		}
	}

	public GImageList ImgList => _ImgList;

	public virtual bool IsEmpty => Items.Count == 0;

	/// <summary>
	/// Sets the wrapper and the base ImageList to the same list; l must be non-null.
	/// </summary>
	private void SetImgList(GImageList l)
	{
		_ImgList = l;
		base.ImageList = l.List;
	}

	static GSysToolStrip()
	{
		InitStatic();
	}

	public GSysToolStrip(Menu parent)
	{
		bool constructed = false;
		try
		{
			InitInst(null);
			_ParentMenu = parent;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Dispose(true);
			}
		}
	}

	/// <summary>
	/// Returns the first GSysToolStripButton whose DsgName equals b, skipping items of other types;
	/// returns null for an empty strip or when nothing matches.
	/// </summary>
	private GSysToolStripButton FindButton(GSysString b)
	{
		uint count = (uint)Items.Count;
		if (count > 0)
		{
			uint position = 0u;
			GSysToolStripButton gSysToolStripButton;
			while (true)
			{
				// The counter is one-based and incremented before use, so index position - 1 runs from
				// 0 to count - 1.
				position++;
				gSysToolStripButton = (Items[(int)(position - 1)] as GSysToolStripButton);
				if (gSysToolStripButton != null && GSysString.AreEqual(b, gSysToolStripButton.DsgName))
				{
					return gSysToolStripButton;
				}
				if (position >= count)
				{
					break;
				}
			}
		}
		return null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool EnableButton(GSysString bn)
	{
		return EnaDisaButton(bn, b: true);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool DisableButton(GSysString bn)
	{
		return EnaDisaButton(bn, b: false);
	}

	/// <summary>
	/// Returns false and changes nothing when no button has that name.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool EnaDisaButton(GSysString bn, [MarshalAs(UnmanagedType.U1)] bool b)
	{
		GSysToolStripButton gSysToolStripButton = FindButton(bn);
		bool result;
		if (gSysToolStripButton != null)
		{
			gSysToolStripButton.Enabled = b;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool CtrlAButton([MarshalAs(UnmanagedType.U1)] bool b)
	{
		return EnaDisaButton(new GSysString("CtrlA"), b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool CtrlCButton([MarshalAs(UnmanagedType.U1)] bool b)
	{
		return EnaDisaButton(new GSysString("CtrlC"), b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool CtrlVButton([MarshalAs(UnmanagedType.U1)] bool b)
	{
		return EnaDisaButton(new GSysString("CtrlV"), b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool CtrlXButton([MarshalAs(UnmanagedType.U1)] bool b)
	{
		return EnaDisaButton(new GSysString("CtrlX"), b);
	}

	public void AddButton(GSysToolStripButton button)
	{
		Items.Add(button);
	}

	public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		ExecStateFromXmlDoc(inxml);
	}

	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
		ExecStateToXmlDoc(inxml, fmt);
	}

	/// <summary>
	/// Loads the base control's state first, then the attributes, then the children. Both loops run
	/// with one-based indices from 1 up to the count, so a count of 0 skips them.
	/// </summary>
	protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
	{
		_BaseControl.StateFromXmlDoc(inxml);
		// A null element gives a count of 0, although it has already been passed to _BaseControl.
		int attrCount = inxml?.Attrs ?? 0;
		uint attrIndex = 1u;
		if (1u <= (uint)attrCount)
		{
			while (true)
			{
				// A result of 0 is handled as the DsgName attribute, ordinal 0 in IdAttr.
				if (_Props.GetXmlAttr(attrIndex, inxml) == 0)
				{
					GSysString sAttr = inxml.GetSAttr("DsgName");
					DsgName = sAttr;
				}
				if (attrIndex >= (uint)attrCount)
				{
					break;
				}
				attrIndex++;
			}
		}
		int childCount = inxml?.Childs ?? 0;
		uint childIndex = 1u;
		if (1u <= (uint)childCount)
		{
			while (true)
			{
				XmlElement node = inxml.NthXmlEle(childIndex);
				GXmlElement gXmlElement = null;
				if (node != null)
				{
					gXmlElement = new GXmlElement(node);
				}
				// A child index that yields no node is passed on as null.
				_Props.GetXmlProp(gXmlElement);
				if (childIndex >= (uint)childCount)
				{
					break;
				}
				childIndex++;
			}
		}
	}

	/// <summary>
	/// Mirrors ExecStateFromXmlDoc, but writes the current DsgName into the element instead of
	/// reading it.
	/// </summary>
	protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
		_BaseControl.StateToXmlDoc(inxml, fmt);
		int attrCount = inxml?.Attrs ?? 0;
		uint attrIndex = 1u;
		if (1u <= (uint)attrCount)
		{
			while (true)
			{
				if (_Props.GetXmlAttr(attrIndex, inxml) == 0)
				{
					GSysString dsgName = DsgName;
					inxml.MakeSetAttrVal("DsgName", dsgName.Value);
				}
				if (attrIndex >= (uint)attrCount)
				{
					break;
				}
				attrIndex++;
			}
		}
		int childCount = inxml?.Childs ?? 0;
		uint childIndex = 1u;
		if (1u <= (uint)childCount)
		{
			while (true)
			{
				XmlElement node = inxml.NthXmlEle(childIndex);
				GXmlElement gXmlElement = null;
				if (node != null)
				{
					gXmlElement = new GXmlElement(node);
				}
				_Props.GetXmlProp(gXmlElement);
				if (childIndex >= (uint)childCount)
				{
					break;
				}
				childIndex++;
			}
		}
	}

	/// <summary>
	/// Returns a one-based position with 0 meaning not found, so a match in the third item returns
	/// 3. Any IIsNamed item can match, not only buttons.
	/// </summary>
	protected uint FindButtonIdx(GSysString id)
	{
		uint count = (uint)Items.Count;
		if (count > 0)
		{
			uint position = 0u;
			while (true)
			{
				position++;
				IIsNamed isNamed = Items[(int)(position - 1)] as IIsNamed;
				if (isNamed != null && GSysString.AreEqual(isNamed.DsgName, id))
				{
					return position;
				}
				if (position >= count)
				{
					break;
				}
			}
		}
		return 0u;
	}

	/// <summary>
	/// Takes a one-based index like the one FindButtonIdx returns: n = 3 reads Items[2], and 0 or
	/// anything past the count gives null. A match that is not a GSysToolStripButton also gives
	/// null.
	/// </summary>
	protected GSysToolStripButton GetSysToolStripButtonAtn(uint n)
	{
		GSysToolStripButton result = null;
		uint count = (uint)Items.Count;
		if (n > 0 && n <= count)
		{
			result = (Items[(int)(n - 1)] as GSysToolStripButton);
		}
		return result;
	}

	protected override void OnMouseEnter(EventArgs ea)
	{
		base.OnMouseEnter(ea);
		// The main menu is tested first and then the context menu; any other menu type gets no
		// refresh.
		object parent = _ParentMenu;
		GSysMainMenu gSysMainMenu = parent as GSysMainMenu;
		if (gSysMainMenu == null)
		{
			if (parent is GSysContextMenu gSysContextMenu)
			{
				gSysContextMenu.UpdateState();
			}
		}
		else
		{
			gSysMainMenu.UpdateState();
		}
	}

	private void InitInst(GSysCtrlData p)
	{
		SetStyle(ControlStyles.ResizeRedraw, value: true);
		Color controlText = SystemColors.ControlText;
		base.ForeColor = controlText;
		base.Height = 26;
		SetImgList(Module1.GetImageLists().List16);
		_BaseControl = new GSysControl(this);
		// The constructor passes null here, so the control data starts from GSysCtrlData(null) and
		// is created after _BaseControl.
		_CtrlData = new GSysCtrlData(p);
	}

	private static void InitStatic()
	{
		_Props = new GXmlEnumProps();
		_Props.Props = Enum.GetNames(typeof(IdProp));
		_Props.Attrs = Enum.GetNames(typeof(IdAttr));
	}
}
}
