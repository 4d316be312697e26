/*
 * Restores a data view from XML and writes it back. The base state comes first, then attributes
 * and children go to the shared _Props table, and a child mapped to code 1 becomes the view's
 * GQDataTable.
 */
using GSys;

namespace Q6
{
public partial class GQDataView : GDef.GDataView
{
private static GXmlProps _Props;

static GQDataView()
{InitStatic();}

public GQDataView() {}

public GQDataView(GXmlElement xmle)
{
 // A null element leaves the view in its default state.
 if (xmle != null)
 ExecStateFromXmlDoc(xmle);
}

public override void ExecStateFromXmlDoc(GXmlElement xml)
{
 base.ExecStateFromXmlDoc(xml);

 uint i;
 for (i=1 ; i<=(uint)xml.Attrs ; i++)
 _Props.GetXmlAttr(i, xml);

 GXmlElement o;
 for (i=1 ; i<=(uint)xml.Childs; i++)
 {
  o=xml.get_XmlEleAt(i);

  int h = _Props.GetXmlProp(o);
  if (h != 0)
  switch (h) {
  case 1:
  // Each matching child replaces Table, so the last one wins.
  Table = new GQDataTable(o);
  break; } } }

public override void ExecStateToXmlDoc(GXmlElement xml, GNumFmt fmt)
{
 base.ExecStateToXmlDoc(xml, fmt);

 uint i;
 for (i=1 ; i<=(uint)xml.Attrs ; i++)
 _Props.GetXmlAttr(i, xml);
 for (i=1 ; i<=(uint)xml.Childs; i++)
 {
  GXmlElement o = xml.get_XmlEleAt(i);
  _Props.GetXmlProp(o);
 }
}
}
}
