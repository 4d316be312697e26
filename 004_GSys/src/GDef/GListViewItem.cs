/*
 * List-view item that can start empty, from a data item, or from an XML element. The XML path gets
 * a null data item from the base default constructor and then runs the inherited XML loader.
 */
namespace GDef
{
using System;
using GSys;

public class GListViewItem: GSysListViewItem
{
  public enum IdAttr
  { AttrNoOp
  }


  public enum IdProp
  { PIdListViewItem
  }


  public GListViewItem(GXmlElement xml)
  {
    if (xml == null) return;

    ExecStateFromXmlDoc(xml);
  }


  public GListViewItem(GSysLVDataItem d): base(d)
  {}


  public GListViewItem(GXmlElement xmle, GSysListView lv)
  {}


  public GListViewItem()
  {}


  /// <summary>
  /// Position is 1-based, as in the base lookup, and the result is null when that entry is not a
  /// GListViewItem.
  /// </summary>
  private GListViewItem GetListViewItemAt(uint n)
  {
    return GetSysListViewItemAt(n) as GListViewItem;
  }


  private GListViewItem GetListViewItem(GSysString id)
  {
    return GetSysListViewItem(id) as GListViewItem;
  }


  private static void InitStatic()
  {
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
    _Props.Attrs = Enum.GetNames(typeof(IdAttr));
  }


  static GListViewItem()
  {
    InitStatic();
  }


  private static GXmlEnumProps _Props;
}
}
