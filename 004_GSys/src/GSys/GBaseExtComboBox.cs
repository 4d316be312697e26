/*
 * Extends the drag-and-drop combo base with text drops, duplicate-free item lists and an XML
 * export of the items. It also controls how arrow keys and the mouse wheel move through the list.
 * A drop of one or more items becomes the control's text. Mouse-wheel and cursor-key browsing
 * start disabled, and OnMouseWheel, OnKeyDown and the shared _wheeling flag decide whether an Up
 * or Down press is let through or the wheel goes to the enclosing dialog page.
 */
#pragma warning disable 109

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

namespace GSys
{
  public abstract class GBaseExtComboBox: DragDropComboBase {
    private static GXmlEnumProps _Props;

    private enum IdProp { 
      // Common to ExtCombo dsg and non dsg:
      PIdDropDownStyle, 
      PIdAllowDrop,
      // Reused from ComboBox:
      PIdMaxDropDownItems,
      PIdDropDownWidth,
      // Ours:
      PIdEnableMouseWheel,
      PIdEnableCursorKeys
    };

    private enum IdAttr { 
      AIdExact,
    };

    public GBaseExtComboBox()
    {
      bool done = false;

      try
      {
        InitInst();

        done = true;
      }
      finally
      {
        if ( !done ) Dispose(true);
      }
    }

    private bool _EnableMouseWheel;
    private bool _EnableCursorKeys;
    /// <summary>
    /// Set when a wheel event is passed to the base control and cleared by the next key-down, so
    /// that key-down can be told apart from a real arrow key.
    /// </summary>
    protected bool _wheeling;

    // Override of GSys.IDragDropDestination.DropDataHere
    [return: MarshalAs(UnmanagedType.U1)]
    public override
    bool DropDataHere(
        DragEventArgs ea, IDragDropSource dds, UInt32 eff)
    {
      UInt32                idx;
      UInt32                cnt;
      String                str;
      System.Text.StringBuilder    sb;

      bool done = false;

      Object                obj;

      // Example: three items whose texts, read through the indexer as dds[1] to dds[3], are a, b
      // and c give "(a, b, c)". A single item is taken from FirstItemToDrop and set without
      // parentheses.
      cnt = (UInt32)dds.ItemsToDrop;

      if ( cnt > 0 ) {
        str = null;

        if ( cnt == 1 )
        {
          str = dds.FirstItemToDrop.ToString();
        }
        else if ( cnt > 1 )
        {
          sb = new System.Text.StringBuilder();
          sb.Append("(");
          idx = 1;
          while ( idx < cnt ) 
          {
            obj = dds[idx];
            sb.Append(obj.ToString());
            sb.Append(", ");
            ++idx;
          }
          obj = dds[cnt];
          sb.Append(obj.ToString());
          sb.Append(")");
          str = sb.ToString();
        }

        if ( str != null )
        {
          SetText(str);
        }

        done = true;
      }  //  if ( cnt > 0 )...

      // False only when there is nothing to drop; any drop with items is reported as handled.
      return done;
    }  //  DropDataHere


    [return: MarshalAs(UnmanagedType.U1)]
    public bool AddUniqueItem(string s, [MarshalAs(UnmanagedType.U1)] bool top)
    {
      int                    i;

      bool match = false;

      int                    lim = this.Items.Count;

      if ( lim > 0 )
      {
        i = 0;
        // Compares s with each entry in turn using case-sensitive String.Compare, and a non-string
        // entry becomes null. Example: with items "a" and "b", s "b" matches at index 1, so
        // nothing is added and true is returned.
        while ( !match && i < lim )
        {
          string cs = this.Items[i] as String;

          match = ( String.Compare(s, cs) == 0 );

          ++i;
        }
      }

      if ( !match )
      {
        if ( top )
          AddItemAtTop(s);
        else
          AddItem(s);
      }

      return match;
    }  //  AddUniqueItem


    [return: MarshalAs(UnmanagedType.U1)]
    public bool AddUniqueItem()
    {
      // A new text goes to the top, while a text already listed keeps its position.
      return AddUniqueItem(this.Text, true);
    }  //  AddUniqueItem


    [return: MarshalAs(UnmanagedType.U1)]
    public bool ApnUniqueItem(string s)
    {
      return AddUniqueItem(s, false);
    }  //  ApnUniqueItem


    public void AddItem(string s)
    {
      this.Items.Add(s);
    }  //  AddItem


    public void AddItemAtTop(string s)
    {
      this.Items.Insert(0, s);
    }  //  AddItemAtTop


    public void ClearItems()
    {
      this.Items.Clear();
    }  //  ClearItems


    public string GetSelString()
    {
      uint                   idx;

      // A SelectedIndex of -1 passes through the uint cast and back unchanged, so with no
      // selection null is returned before the indexer is reached.
      idx = (uint)this.SelectedIndex;
      if ( this.SelectedIndex < 0 ) return null;
      return GetStringAt((int)idx);
    }

    public
    String GetStringAt(int at)
    { 
      // Non-string entries give null, and an index outside the list throws from the Items
      // collection.
      return this.Items[at] as String;
    }  //  GetStringAt


    protected
    string CreateXmlItemListFromItems()
    { 
      GXmlDocument           doc;

      uint                   i;
      uint                   cnt;

      GXmlElement            ele;
      GXmlElement            de;

      String                 s;

      String                 ret;

      ret = null;

      // An empty list yields null rather than an empty document.
      cnt = (uint)this.Items.Count;

      if ( cnt > 0 )
      {
        doc = new GXmlDocument();
        doc.InitRoot();

        GXmlElement root = doc.Root;

        ele = new GXmlElement(doc.Doc, "ItemList");
        // Each entry becomes an Item child holding the entry in its Value attribute, in list
        // order; for example, items "1" and "2" give two Item elements.
        ele.MakeSetAttrVal("Pairs", "No");

        i = 0;
        while ( i < cnt )
        {
          s = this.Items[(int)i] as String;

          de = new GXmlElement(doc.Doc, "Item");
          de.MakeSetAttrVal("Value", s);
          ele.AppendChild(de);

          ++i;
        }
        root.AppendChild(ele);

        ret = doc.SaveToString(false, 16);
      }

      return( ret );
    }  //  CreateXmlItemListFromItems

    ////////////////////////////
    //
    // Overrides of Control handlers
    //
    protected
    override
    void OnKeyDown(KeyEventArgs ea)
    {
      if
      (
          ea.KeyData == Keys.Down
        ||
          ea.KeyData == Keys.Up
      )
      {
        // A wheel-driven Up or Down is suppressed when the wheel is disabled, and a real one when
        // cursor keys are disabled; other keys pass unchanged.
        if ( _wheeling && !_EnableMouseWheel )
        {
          ea.SuppressKeyPress = true;
        }
        if ( !_wheeling && !_EnableCursorKeys )
        {
          ea.SuppressKeyPress = true;
        }
      }

      // Cleared on every key-down, so only the key event right after a wheel step counts as
      // wheel-driven.
      _wheeling = false;

      base.OnKeyDown(ea);
    }  //  OnKeyDown


    protected
    override
    void OnMouseWheel(MouseEventArgs ea)
    {
      // With both modes disabled, the wheel scrolls the enclosing dialog page instead. If either
      // is enabled, the base handles the wheel and _wheeling marks the key event that follows.
      if
      (
        (!_EnableMouseWheel) && (!_EnableCursorKeys)
      )
      {
        HandleMouseWheel(this, ea);
      }
      else
      {
        _wheeling = true;
        base.OnMouseWheel(ea);
      }
    }  //  OnMouseWheel


    public static
    void HandleMouseWheel(Control ctrl, MouseEventArgs ea)
    {
      GSysDialogPage            dp = null;

      // The search starts at the control itself and climbs Parent links. With no dialog page
      // above, the wheel event is dropped.
      while ( ctrl != null )
      {
        dp = ctrl as GSysDialogPage;
        if ( dp != null ) break;

        ctrl = ctrl.Parent;
      }

      if ( dp != null )
      {
        dp.HandleMouseWheel(ea);
      }
    }  //  HandleMouseWheel


    [return: MarshalAs(UnmanagedType.U1)]
    protected
    override
    bool IsInputKey(Keys kc)
    {
      bool                   ret = false;

      // Returning true makes the four arrow keys reach OnKeyDown as input rather than being used
      // for dialog navigation. Every other key returns false without consulting the base.
      switch ( kc )
      {
        case Keys.Down:
          ret = true;
          break;

        case Keys.Up:
          ret = true;
          break;

        case Keys.Left:
          ret = true;
          break;

        case Keys.Right:
          ret = true;
          break;
      }  //  switch ( kc )...

      return( ret );
    }  //  IsInputKey



    /// <summary>
    /// Mirror of ExecStateToXmlDoc: the shared control state is read.
    /// </summary>
    protected override void ExecStateFromXmlDoc(GXmlElement inxml)
    {
        GSysCtrl.StateFromXmlDoc(inxml);
    }
    protected 
    override
    void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
    { 
      GSysCtrl.StateToXmlDoc(inxml, fmt);
    }
    protected virtual
    void SetText(string s)
    {
      base.Text = s;
    }

    private void InitInst()
    {
      // Both browsing modes start off.
      _EnableMouseWheel = false;
      _EnableCursorKeys = false;
      _wheeling = false;
    }

    private 
    static void InitStatic()
    {
      GXmlEnumProps ep = new GXmlEnumProps();

      ep.Props = Enum.GetNames(typeof(IdProp));
      ep.Attrs = Enum.GetNames(typeof(IdAttr));

      _Props = ep;
    }  //  InitStatic

    static GBaseExtComboBox()
    {
      InitStatic();
    }

  }  //  class GBaseExtComboBox
}  //  GSys

#pragma warning restore 109
