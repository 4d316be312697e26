/*
 * Both constructors run InitInst only after the base constructor has finished, including the
 * base's XML read.
 */
using GSys;

namespace Q6
{
public partial class GQDataTable : GDef.GDataTable
{
public GQDataTable() {InitInst();}
public GQDataTable(GXmlElement xml):base(xml) {InitInst();}
}
}
