/*
 * Pairs a raw KOCAISObj pointer with visibility and activity flags. The pointer can be replaced
 * through Obj and is never released here.
 */
using OCAS;
using GAppDllPrototypes;
using System.Runtime.InteropServices;

namespace GCad
{
  public class GPrsObj
  {
    // members

    private unsafe KOCAISObj* _myObject;
    private bool _isVisible;
    private bool _isActive;

    // construction
    public unsafe GPrsObj(KOCAISObj* shp)
    {
      InitInst();
      _myObject = shp;
    }
    public GPrsObj()
    {
      InitInst();
    }

    // properties
    public unsafe KOCAISObj* Obj
    {
      get
      {
        KOCAISObj* ret = _myObject;
        return ret;
      }
      set
      {
        _myObject = value;
      }
    }

    public bool isVisible
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return (_isVisible);
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        _isVisible = value;
      }
    }

    public bool isActive
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return (_isActive);
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        _isActive = value;
      }
    }

    // helpers
    private unsafe void InitInst()
    {
      // A new instance starts with a null object and isVisible true; _isActive is not set here and
      // keeps the language default of false.
      _myObject = (KOCAISObj*)(0);
      _isVisible = true;
    }

  }
}
