/*
 * Exposes, read-only, the KOCTDSShape pointer held in a private field.
 */
using OCAS;
using DBs;
using GAppDllPrototypes;

namespace GCad
{
  public class GShape
  {
    private unsafe KOCTDSShape* _myShape;

    public unsafe KOCTDSShape* Shape
    {
      get
      {
        KOCTDSShape* ret = _myShape;

        return ret;
      }
    }
  }
}
