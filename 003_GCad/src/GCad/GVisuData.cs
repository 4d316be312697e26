/*
 * GVisuPoint stores a point as seven doubles: three in slots 0 to 2, three in slots 3 to 5 and a
 * deviation in slot 6. They are copied out of native vectors at fixed pointer offsets and written
 * back the same way, and marking and key identity are delegated to the wrapped IUniqueKey. GK3DEle
 * and GKT33 hold raw native pointers; GKT33 passes its pointer to Module.jda with index 1, 2 or 3,
 * one per direction getter.
 */
using System;
using GSys;
using OCAS;
using DBs;
using GAppDllPrototypes;
using System.Runtime.InteropServices;

namespace GCad
{
  public class GVisuPoint : IUniqueKey
  {
    // members
    public IUniqueKey _im;

    public double[] _Data;
    public VisuMode _Mode;
    public int _NPtType;

    // inner enums
    public enum VisuMode
    {
      /// <summary>
      /// The values are explicit and none is 0, so default(VisuMode) matches no member.
      /// </summary>
      DevFromNom = 3,
      DevFromAct = 2,
      PntDir = 1,

      
    }

    // construction/destruction
    public unsafe GVisuPoint(KV7* p, int t, VisuMode vm, IUniqueKey m)
    {
      _Data = new double[7];
      uint i;
      _NPtType = t;
      _Mode = vm;
      _im = m;

      // Treats p as an array of doubles, skips the first two and copies elements 2 to 8, so p[2]
      // lands in _Data[0] and p[8] in _Data[6].
      for (i = 0; i < 7; i++)
        _Data[i] = ((double*)p)[i + 2];
    }
    public unsafe GVisuPoint(KV3* xyz, KV3* uvw, double dev, int t, VisuMode vm, IUniqueKey m)
    {
      _Data = new double[7];
      uint i;

      _NPtType = t;
      _Mode = vm;
      _im = m;

      // Reads KV3 as a 4-byte prefix followed by three packed doubles at byte offsets 4, 12 and
      // 20; for example, i = 1 reads offset 12.
      for (i = 0; i < 3; i++) _Data[i] = *((double*)(((sbyte*)xyz) + 4 + i * 8));
      for (i = 3; i < 6; i++) _Data[i] = *((double*)(((sbyte*)uvw) + 4 + (i - 3) * 8));
      _Data[6] = dev;
    }

    // properties
    // Interface IMarkable -->
    public virtual bool Marked
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        // Casts _im to IMarkable, so an _im that does not implement it throws InvalidCastException
        // and a null _im throws NullReferenceException.
        return (((IMarkable)_im).Marked);
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        ((IMarkable)_im).Marked = value;
      }
    }

    // Interface IUniqueKey -->
    public virtual Object UniqueKey
    {
      get
      {
        Object ret = null;
        // Null-safe: a point without a wrapped key reports a null key, and HasSameKey returns
        // false for it.
        ret = (_im == null) ? null : _im.UniqueKey;
        return ret;
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool HasSameKey(IUniqueKey obj)
    {
      bool ret = (_im == null) ? false : _im.HasSameKey(obj);
      return ret;
    }

    public VisuMode Mode
    {
      get
      {
        VisuMode ret = _Mode;
        return ret;
      }
    }

    // methods
    public unsafe void Getxyz(KV3* xyz)
    {
      *((double*)(((sbyte*)xyz) + 4)) = _Data[0];
      *((double*)(((sbyte*)xyz) + 12)) = _Data[1];
      *((double*)(((sbyte*)xyz) + 20)) = _Data[2];
    }

    /// <summary>
    /// Writes slots 3 to 5 at the same offsets 4, 12 and 20 that are used when reading a KV3.
    /// </summary>
    public unsafe void Getuvw(KV3* uvw)
    {
      *((double*)(((sbyte*)uvw) + 4)) = _Data[3];
      *((double*)(((sbyte*)uvw) + 12)) = _Data[4];
      *((double*)(((sbyte*)uvw) + 20)) = _Data[5];
    }

    /// <summary>
    /// Writes slots 3 to 5 into the KD3 using the KV3 layout, then hands it to Module.gqn after the
    /// copy.
    /// </summary>
    public unsafe void GetUVW(KD3* ijk)
    {
      *((double*)(((sbyte*)ijk) + 4)) = _Data[3];
      *((double*)(((sbyte*)ijk) + 12)) = _Data[4];
      *((double*)(((sbyte*)ijk) + 20)) = _Data[5];

      Module.gqn(ijk);
    }

    public double Deviation()
    {
      // Slot 6 holds dev in the KV3 constructor and p[8] in the KV7 constructor.
      double ret = _Data[6];
      return ret;
    }
    public int GetPtType()
    {
      int ret = _NPtType;

      return ret;
    }
  }

  public class GK3DEle
  {
    public unsafe K3DEle* _ele;

    public unsafe GK3DEle(K3DEle* e)
    {
      _ele = e;
    }

    public unsafe K3DEle* Ele
    {
      get
      {
        K3DEle* ret = _ele;
        return ret;
      }
    }
  }

  public class GKT33
  {
    private unsafe KT33* _t;

    public unsafe GKT33(KT33* t)
    {
      _t = t;
    }

    /// <summary>
    /// The three direction getters differ only in the index they pass, 1, 2 or 3, and each passes
    /// the matrix pointer cast to int.
    /// </summary>
    public unsafe void GetXDir(KD3* di)
    {
      // With a null matrix, di is left untouched.
      if (_t != null)
        Module.jda((KV3*)di, (int)_t, (uint)1);
    }

    public unsafe void GetYDir(KD3* di)
    {
      if (_t != null)
        Module.jda((KV3*)di, (int)_t, (uint)2);
    }

    public unsafe void GetZDir(KD3* di)
    {
      if (_t != null)
        Module.jda((KV3*)di, (int)_t, (uint)3);
    }
  }

}
