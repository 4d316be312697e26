/*
 * Gives two database-object wrappers accessors that return their stored native record pointers.
 */
using Apl;
using GCad;
using GSys;

namespace Apl
{
public partial class GKQDBTxt : GKQDBObj
{
 unsafe DBs.KQDBTxt* _txt;
 public unsafe DBs.KQDBTxt* Txt()
 {return _txt;}
}

public class GKQDBXml : GKQDBObj
{
 unsafe KQDBXml* _xml;
 public unsafe KQDBXml* Xml()
 {return _xml;}
}

}
