/*
 * Rebuilds a data grid from an XML element and writes it back. The base state is handled first,
 * then each attribute and child element is passed to the shared _Props table. A child that _Props
 * maps to code 1 becomes the grid's GQDataView source.
 */
using GSys;

namespace Q6
{
public partial class GQDataGrid : GDef.GDataGrid
{
private static GXmlProps _Props;

static GQDataGrid()
{InitStatic();}

public GQDataGrid(GXmlElement xml)
{ExecStateFromXmlDoc(xml);}

public GQDataGrid() {}

public override void ExecStateFromXmlDoc(GXmlElement inxml)
{
 uint i;
 base.ExecStateFromXmlDoc(inxml);
 for (i=1 ; i<=(uint)inxml.Attrs ; i++)
  _Props.GetXmlAttr(i, inxml);

  GXmlElement o;
  int b;
  for (i=1 ; i<=(uint)inxml.Childs; i++) {
  o=inxml.get_XmlEleAt(i);
  // A zero code means _Props matched nothing, so the child is skipped.
  if ((b = _Props.GetXmlProp(o)) != 0)
   switch (b) {
   case 1:
    // Only the first matching child is used, and a DataSource that is already set is kept.
    if(DataSource == null)
     DataSource = new GQDataView(o);
    break;
   }
 }
}

public override void ExecStateToXmlDoc(GXmlElement inxml, GNumFmt fmt)
{
 uint i;
 base.ExecStateToXmlDoc(inxml, fmt);
 for (i=1 ; i<=(uint)inxml.Attrs ; i++)
 _Props.GetXmlAttr(i, inxml);
 for (i=1 ; i<=(uint)inxml.Childs; i++) {
  GXmlElement o = inxml.get_XmlEleAt(i);
 _Props.GetXmlProp(o);
 }
}
}
}
