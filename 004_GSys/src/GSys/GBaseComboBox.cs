//////////////////////////////////////////////////////////////////////////////
using System;
using System.Text;
using System.Windows.Forms;

using CyveRio;
using GSys;

namespace GSys
{
//#####################################################################################################
/// <summary>
/// 	Base combo box. Here, we add a Xml properties management interface.
/// </summary>
public abstract class GBaseComboBox : DropTargetComboBox
{
    //
    //--------------------------------------------------------------------
    //
    private enum IdProp : int
    {
        /// <summary>
        /// Enum.GetNames lists these names in value order, starting at 0, and that list becomes the
        /// property list of _Props.
        /// </summary>
        PIdDropDownStyle = 0,
        PIdAllowDrop,
        PIdMaxDropDownItems,
        PIdDropDownWidth,
        PIdEnableMouseWheel,
        PIdEnableCursorKeys
    }
    private enum IdAttr : int
    {
        AIdExact = 0
    }
    //
    private static GXmlEnumProps _Props;
    //
    private bool _EnableMouseWheel;
    private bool _EnableCursorKeys;
    //
    //--------------------------------------------------
    private static void InitStatic()
    {
        // Built once by the static constructor and shared by every instance of the class.
        _Props = new GXmlEnumProps();
        _Props.Props = Enum.GetNames(typeof(IdProp));
        _Props.Attrs = Enum.GetNames(typeof(IdAttr));
    }
    //--------------------------------------------------
    private void InitInst()
    {
        _EnableMouseWheel = false;
        _EnableCursorKeys = false;
        _wheeling = false;
    }
    //--------------------------------------------------
    static GBaseComboBox()
    {
        InitStatic();
    }
    //--------------------------------------------------
    public GBaseComboBox()
    {
    }
    //--------------------------------------------------
    //--------------------------------------------------
    public static void HandleMouseWheel(Control ctrl, MouseEventArgs ea)
    {
        // Walks up from ctrl, ctrl itself included, along Parent links and gives the event to the
        // first GSysDialogPage it meets. If there is none, or ctrl is null, the event goes
        // nowhere.
        if (ctrl != null)
        {
            GSysDialogPage gsdp;
            do
            {
                gsdp = ctrl as GSysDialogPage;
                if (gsdp != null)
                {
                    gsdp.HandleMouseWheel(ea);
                    break;
                }
                ctrl = ctrl.Parent;
            } while (ctrl != null);
        }
    }

    /// <summary>
    /// A single item sets the text to its string. Several items are read at indexes 1 through n and
    /// joined in parentheses, so three items x, y, z give "(x, y, z)". The method returns true
    /// whenever the source reports at least one item and false for zero.
    /// </summary>
    public override bool DropDataHere(DragEventArgs ea, GSys.IDragDropSource dds, uint eff)
    {
        uint n = (uint)dds.ItemsToDrop;
        if (n > 0)
        {
            string sds = null;
            if (n == 1)
                sds = dds.FirstItemToDrop.ToString();
            else if (n > 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("(");
                // Items 1 to n-1 each get a trailing ", "; the item at index n is appended after
                // the loop and closes the list.
                for (uint i = 1; i < n; ++i)
                {
                    object o = dds[i];
                    sb.Append(o.ToString());
                    sb.Append(", ");
                }
                object o1 = dds[n];
                sb.Append(o1.ToString());
                sb.Append(")");
                sds = sb.ToString();
            }
            if (sds != null)
            {
                SetText(sds);
            }
            return true;
        }
        return false;
    }
    //
    //------------------------------------
    public bool AddUniqueItem(string s, bool top)
    {
        // Linear scan using string.Compare, which is case-sensitive and culture-aware; it stops at
        // the first match, and non-string entries compare as null. The return is true when s was
        // already listed, and in that case nothing is added. Example: items "a","b" and s "b"
        // match on the second pass, so the list is unchanged and the method returns true.
        bool found = false;
        int n = Items.Count;
        if (n > 0)
        {
            int i = 0;
            do
            {
                string ss = Items[i] as string;
                found = string.Compare(s, ss) == 0;
                ++i;
            } while (!found && i < n);
        }
        if (!found)
        {
            if (top)
                AddItemAtTop(s);
            else
                AddItem(s);
        }
        return found;
    }
    //
    //------------------------------------
    public bool AddUniqueItem()
    {
        // Puts the current edit text at the top of the list unless it is already there.
        return AddUniqueItem(Text, true);
    }
    //
    //------------------------------------
    public bool ApnUniqueItem(string s)
    {
        return AddUniqueItem(s, false);
    }
    //
    //------------------------------------
    public void AddItem(string s)
    {
        Items.Add(s);
    }
    //
    //------------------------------------
    public void AddItemAtTop(string s)
    {
        Items.Insert(0, s);
    }
    //
    //------------------------------------
    public void ClearItems()
    {
        Items.Clear();
    }
    //
    //------------------------------------
    public string GetSelString()
    {
        // With no selection, SelectedIndex is -1 and null is returned.
        if (SelectedIndex < 0)
            return null;
        // The index is non-negative here, so the round trip through uint leaves it unchanged.
        uint sel = (uint)SelectedIndex;
        return GetStringAt((int)sel);
    }
    //
    //------------------------------------
    public string GetStringAt(int at)
    {
        // A non-string item yields null; the index is passed straight to Items.
        return Items[(int)at] as string;
    }
    //
    //-----------------------------
    protected string CreateXmlItemListFromItems()
    {
        GXmlDocument xdoc;
        // Returns null for an empty list. Otherwise it builds a document whose root holds one
        // ItemList element marked Pairs="No", with one Item per entry, in list order, carrying its
        // text in Value.
        string xml = null;
        uint n = (uint)Items.Count;
        if (n > 0)
        {
            xdoc = new GXmlDocument();
            xdoc.InitRoot();
            GXmlElement xroot = xdoc.Root;
            GXmlElement ael = new GXmlElement(xdoc.Doc, "ItemList");
            ael.MakeSetAttrVal("Pairs", "No");
            for (uint i = 0; i < n; ++i)
            {
                string ss = Items[(int)i] as string;
                GXmlElement ea = new GXmlElement(xdoc.Doc, "Item");
                ea.MakeSetAttrVal("Value", ss);
                ael.AppendChild(ea);
            }
            xroot.AppendChild(ael);
            xml = xdoc.SaveToString(false, 16);
        }
        return xml;
    }
    //--------------------------------------------------
    //--------------------------------------------------
    protected override void OnKeyDown(KeyEventArgs ea)
    {
        // For Up and Down: a key that comes right after a wheel event handed to the base is
        // suppressed when the wheel is disabled, and any other such key is suppressed when cursor
        // keys are disabled.
        if (ea.KeyData == Keys.Down || ea.KeyData == Keys.Up)
        {
            if (_wheeling && !_EnableMouseWheel)
            {
                ea.SuppressKeyPress = true; // unhandled;
            }
            if (!_wheeling && !_EnableCursorKeys)
            {
                ea.SuppressKeyPress = true; // unhandled;
            }
        }
        // The wheel flag covers only the next key down. It is cleared before the parent's
        // IHandleEvents and the base see the event.
        _wheeling = false;
        IHandleEvents he = Parent as IHandleEvents;
        if (he != null)
        {
            he.HandleKeyDown(ea);
        }
        base.OnKeyDown(ea);
    }
    //--------------
    protected override void OnMouseWheel(MouseEventArgs ea)
    {
        // With wheel and cursor keys both disabled and the list closed, the wheel goes to the
        // enclosing dialog page instead of changing the selection.
        if (!_EnableMouseWheel && !_EnableCursorKeys && !DroppedDown)
        {
            HandleMouseWheel(this, ea);
        }
        else
        {
            _wheeling = true;
            base.OnMouseWheel(ea);
        }
    }
    //--------------
    protected override bool IsInputKey(Keys kc)
    {
        // Only the four arrow keys are claimed as input keys; every other key returns false
        // without consulting the base.
        bool ret = false;
        switch (kc)
        {
            case Keys.Up:
            case Keys.Down:
            case Keys.Right:
            case Keys.Left:
                ret = true;
                break;
        }
        return ret;
    }
    //-------------------------------
    /// <summary>
    /// Mirror of ExecStateToXmlDoc: the shared control state is read.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        // The state is kept by the shared GSysCtrl object, not by fields of this control.
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    {
        GSysCtrl.StateToXmlDoc(inxml, fmt);
    }
    //--------------------------------------------------
    //
    protected virtual void SetText(string s)
    {
        // Virtual so that subclasses can change how dropped text is applied.
        Text = s;
    }
    //
    //--------------------------------------------------
    protected bool _wheeling;
}
//####################################################################################################
}
