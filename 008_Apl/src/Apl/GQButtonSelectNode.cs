/*
 * Models one node of a tree of selectable buttons. Each node wraps one IQButton and holds an
 * optional parent link, an XML element and a list of child nodes. Position and action properties
 * pass straight through to the wrapped button. UpdDefaultRowCol sets the button's grid position
 * from XML attributes, and DeleteChildren tears the subtree down recursively.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GSys;
using System.Runtime.InteropServices;

namespace Apl
{
public class GQButtonSelectNode : System.IDisposable
{
    /// <summary>
    /// Child nodes in the order they were added, read through the 1-based indexer.
    /// </summary>
    private GArrayList _Children;
    private GQButtonSelectNode _Parent;
    private GXmlElement _XmlNode;
    private IQButton _Button;

    /// <summary>
    /// Stores b but does not set b's Node back-reference; only Clone sets it.
    /// </summary>
    public GQButtonSelectNode(IQButton b)
    {
        _Parent = null;
        _XmlNode = null;
        _Button = null;
        _Children = new GArrayList();
        this._Button = b;
    }
    public GQButtonSelectNode()
    {
        _Parent = null;
        _XmlNode = null;
        _Button = null;
        _Children = new GArrayList();
    }

    public GQButtonSelectNode Parent
    {
        get
        {
            return _Parent;
        }
        set
        {
            _Parent = value;
        }
    }
    public GXmlElement GXmlNode
    {
        get
        {
            return _XmlNode;
        }
        set
        {
            _XmlNode = value;
        }
    }
    public IQButton Button
    {
        get
        {
            return _Button;
        }
        set
        {
            _Button = value;
        }
    }
    public int CountChildren
    {
        get
        {
            return _Children?.Count ?? 0;
        }
    }

    /// <summary>
    /// The index is 1-based, so n=1 returns the first child. For n=0 or n greater than
    /// CountChildren a fatal error is logged, and if that call returns, the ArrayList lookup with
    /// an out-of-range index throws.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ChildAtn")]
    public GQButtonSelectNode this[uint n]
    {
        get
        {
            if (n == 0 || (int)n > CountChildren)
            {
                Module1.LogFatalError((DrareNoClassId)44566, 1, 0);
            }
            return ((ArrayList)(_Children))[(System.Int32)(n - 1)] as GQButtonSelectNode;
        }
    }

    /// <summary>
    /// This and the other forwarding members throw NullReferenceException when no button is set,
    /// for example after DeleteChildren.
    /// </summary>
    public virtual GSys.ActionId ActionId
    {
        get
        {
            return _Button.ActionId;
        }
    }
    /// <summary>
    /// Null when the wrapped button is not a Control.
    /// </summary>
    public Control ButtonControl
    {
        get
        {
            return _Button as Control;
        }
    }
    public int TopPos
    {
        set
        {
            _Button.TopPos = value;
        }
    }
    public int LeftPos
    {
        set
        {
            _Button.LeftPos = value;
        }
    }
    public int Row
    {
        get
        {
            return _Button.Row;
        }
        set
        {
            _Button.Row = value;
        }
    }
    public int Column
    {
        get
        {
            return _Button.Column;
        }
        set
        {
            _Button.Column = value;
        }
    }
    public void AddChild(GQButtonSelectNode n)
    {
        ((ArrayList)(_Children)).Add((Object)n);
    }
    /// <summary>
    /// A missing attribute or a value below 1 becomes 1, so Row="0" gives 1 and Row="3" stays 3.
    /// With swap set, Row=2 and Column=5 end as Row=5 and Column=2. ShowInHeader changes only when
    /// a TextToShow child element exists.
    /// </summary>
    public void UpdDefaultRowCol(GXmlElement x, [MarshalAs(UnmanagedType.U1)] bool swap)
    {
        GXmlElement xele;
        _Button.Row = x.GetI4Attr("Row", 0);
        int row = _Button.Row;
        _Button.Row = ((row > 1) ? row : 1);
        _Button.Column = x.GetI4Attr("Column", 0);
        int column = _Button.Column;
        _Button.Column = ((column > 1) ? column : 1);
        if (swap)
        {
            int column2 = _Button.Column;
            int row2 = _Button.Row;
            _Button.Row = column2;
            _Button.Column = row2;
        }
        xele = x.FindNamedXmlEle("TextToShow");
        if (xele != null)
            _Button.ShowInHeader = xele.ParseLanStr();
    }
    /// <summary>
    /// Copies only the button: the new node has no parent, XML element or children, and the cloned
    /// button's Node points back to the new node.
    /// </summary>
    public GQButtonSelectNode Clone()
    {
        GQButtonSelectNode ANode = new GQButtonSelectNode();
        IQButton theClonedButton = _Button.Clone() ;
        ANode._Button = theClonedButton;
        theClonedButton.Node = ANode;
        return ANode;
    }
    /// <summary>
    /// Clears the XML link, calls Dispose on the parent and unlinks it, then disposes the button
    /// only if it is a GQSimpleButton or GQSimpleSVGButton. After that it recurses into each child
    /// before disposing that child, and finally empties the list.
    /// </summary>
    public void DeleteChildren()
    {
        GQButtonSelectNode n;
        int i;
        _XmlNode = null;
        GQButtonSelectNode  parent = _Parent;
        if (parent != null)
            parent.Dispose();
        _Parent = null;
        IQButton control = (IQButton)_Button;
        GQSimpleButton simpleButton =control as GQSimpleButton;
        if (simpleButton == null)
        {
            GQSimpleSVGButton simpleSVGButton = control as GQSimpleSVGButton;
            if (simpleSVGButton != null)
                ((GQSimpleSVGButton)simpleSVGButton).Dispose();
        }
        else
            ((GQSimpleButton)simpleButton).Dispose();
        _Button = null;
        int count = CountChildren;
        // Walks the children through the 1-based indexer, from 1 up to count inclusive.
        for (i = 1; i <= count; i++)
        {
            n = this[(uint)i];
            n.DeleteChildren();
            if (n != null)
                n.Dispose();
        }
        ((ArrayList)(_Children)).Clear();
    }
    /// <summary>
    /// Resets the fields the same way the constructors do.
    /// </summary>
    private void InitInst()
    {
        _Parent = null;
        _XmlNode = null;
        _Button = null;
        _Children = new GArrayList();
    }
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a)
    {
    }
    /// <summary>
    /// Calls the virtual overload with true, then suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
}
