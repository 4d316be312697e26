/*
 * List-view items that load and save their state through XML elements and keep a separate data
 * object for their designation name. The base class adds text subitems and exposes a dirty flag
 * that starts false. The derived item reads a DsgName attribute into its data object and turns
 * recognised child elements into its text and subitems. Saving sets only the DsgName attribute.
 * Attribute and child names are matched through a static name table built from the enums before
 * any instance exists.
 */
namespace GSys
{
using System;
using System.Windows.Forms;
using System.Xml;


public class GSysBaseListViewItem: ListViewItem
{
  public GSysBaseListViewItem()
  {
    _Dirty = false;
  }


  public virtual bool Dirty
  {
    get { return _Dirty; }
  }


  public void AddSubItemS(GSysString txt)
  {
    AddSubItemS(txt.Value);
  }


  public void AddSubItemS(string txt)
  {
    base.SubItems.Add(txt);
  }


  private void AddSubItem(ListViewItem.ListViewSubItem itm)
  {
    base.SubItems.Add(itm);
  }


  public ListViewItem.ListViewSubItem AddSubItem(GSysString s)
  {
    return  AddSubItem(s.Value);
  }


  /// <summary>
  /// Returns the new subitem so the caller can set more of its properties after it has been
  /// appended.
  /// </summary>
  public ListViewItem.ListViewSubItem AddSubItem(string s)
  {
    ListViewItem.ListViewSubItem l = new ListViewItem.ListViewSubItem();

    l.Text = s;
    AddSubItem(l);

    return l;
  }


  private bool _Dirty;
}


public class GSysListViewItem: GSysBaseListViewItem, IXmlFormatted
{
  protected enum IdProp
  { PIdText
  , PIdListViewSubItem
  , PIdShortcut
  }


  protected enum IdAttr
  { AIdDsgName
  }


  public GSysListViewItem(GSysLVDataItem d)
  {
    InitInst(d);
  }


  public GSysListViewItem()
  {
    InitInst(null);
  }


  public GSysLVDataItem Data
  {
    set { _Data = value; }
    get { return _Data; }
  }


  /// <summary>
  /// Forwards to Data, which the parameterless constructor leaves null, so Data must be set before
  /// this property is used.
  /// </summary>
  public virtual GSysString DsgName
  {
    set {_Data.DsgName = value;}
    get {return _Data.DsgName;}
  }


  public virtual string DsgNameS
  {
    set {_Data.DsgNameS = value;}
    get {return _Data.DsgNameS;}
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
    uint chcn, idx;
    GSysString id;
    GLanString o;
    int attn, chn;
    GXmlElement chn_e;
    XmlElement xmle;
    int prid;
    GSysListViewSubItem smt;

    // A null element counts as having no attributes or children, so both loops are skipped;
    // indices run from 1.
    attn = (inxml == null)? 0 : inxml.Attrs;
    for (idx = 1; idx <= attn; idx++)
    {
      // Only attributes that match index 0 of the table, the first IdAttr name DsgName, are read.
      if (_Props.GetXmlAttr(idx, inxml) != 0) continue;
      id = inxml.GetSAttr("DsgName");
      this.DsgName = id;
    }

    chn = (inxml == null)? 0 : inxml.Childs;
    for (chcn = 1; chcn <= chn; chcn++)
    {
      xmle = inxml.NthXmlEle(chcn);
      chn_e = null;
      if (xmle != null)
       chn_e = new GXmlElement(xmle);

      // The child's index in the IdProp table picks the action: 0 sets the item text from a
      // language string, 1 appends the subitem's text, and any other value, such as 2 for the
      // shortcut, is ignored.
      prid = _Props.GetXmlProp(chn_e);
      switch(prid)
      {
        case 0:
        {
          o = new GLanString(chn_e);
          this.Text = o.Value;
          break;
        }
        case 1:
        {
          smt = new GSysListViewSubItem(chn_e);
          this.SubItems.Add(smt.Text);
          break;
        }
      }
    }
  }


  protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
  {
    uint chcn, idx;
    GSysString id;
    int attn, chn;
    GXmlElement chn_e;
    XmlElement xmle;

    attn = (inxml == null)? 0 : inxml.Attrs;
    for (idx = 1; idx <= attn; idx++)
    {
      if (_Props.GetXmlAttr(idx, inxml) != 0) continue;
      id = this.DsgName;
      inxml.MakeSetAttrVal("DsgName", id.Value);
    }

    chn = (inxml == null)? 0 : inxml.Childs;
    for (chcn = 1; chcn <= chn; chcn++)
    {
      xmle = inxml.NthXmlEle(chcn);
      chn_e = null;
      if (xmle != null)
       chn_e = new GXmlElement(xmle);
      _Props.GetXmlProp(chn_e);
    }
  }


  protected uint FindChildIdx(GSysString id)
  {
    return 0;
  }


  /// <summary>
  /// n is 1-based, so n = 1 reads SubItems[0].
  /// </summary>
  protected GSysListViewItem GetSysListViewItemAt(uint n)
  {
    return (object)this.SubItems[(int)n - 1] as GSysListViewItem;
  }


  protected GSysListViewItem GetSysListViewItem(GSysString id)
  {
    return GetSysListViewItemAt(FindChildIdx(id));
  }


  private static void InitStatic()
  {
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
    _Props.Attrs = Enum.GetNames(typeof(IdAttr));
  }


  private void GetIdStack(GIVec ids)
  {}


  private void InitInst(GSysLVDataItem d)
  {
    _Data = d;
  }


  static GSysListViewItem()
  {
    InitStatic();
  }


  private static GXmlEnumProps _Props;
  private GSysLVDataItem _Data;
}
}
