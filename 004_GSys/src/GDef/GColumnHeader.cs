/*
 * Column header built from XML over the base defaults; it disposes itself and rethrows if loading
 * fails.
 */
namespace GDef
{
using GSys;

public class GColumnHeader: GSysColumnHeader
{
  public GColumnHeader(GXmlElement xml)
  {
    try
    {
      if (xml == null) return;
      ExecStateFromXmlDoc(xml);
    }
    catch
    {
      this.Dispose(true);
      throw;
    }
  }
}
}
