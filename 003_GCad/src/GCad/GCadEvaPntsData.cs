/*
 * Holds evaluation display settings whose defaults come from InitInst; the fields are public, so
 * they can also be changed without going through the properties. The display type decides both
 * cnctSpik, which is recomputed on every read, and CanMove. A refresh flag is raised by
 * RefreshDevFromAct, polled with IsToRefresh and lowered by RefreshDone.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GCad
{
  public class GCadEvaPntsData
  {
    public int _magni;
    public int _warn;
    public double _oTol;
    public double _uTol;
    public int _devDsplTyp;
    public bool _refreshDevAct;
    public bool _noCLP;
    public bool _cnctSpik;
    public int _evaAxi;

    public GCadEvaPntsData()
    {
      InitInst();
    }

    public int magni	
    {
      get
      {
        int ret=_magni;
        return ret;
      }
      set
      {
        _magni = value;
      }
    }
    public int warn
    {
      get
      {
        int ret = _warn;
        return ret;
      } set
      {
        _warn = value;
      }
    }
    public double oTol
    {
      get
      {
        double ret = _oTol;
        return ret;
      } set
      {
        _oTol = value;
      }
    }
    public double uTol
    {
      get
      {
        double ret = _uTol;
        return ret;
      } set
      {
        _uTol = value;
      }
    }
    /// <summary>
    /// Reads and writes _devDsplTyp, which also drives cnctSpik and CanMove.
    /// </summary>
    public int DsplTyp 
    {
  		get
      {
        int ret = _devDsplTyp;
        return ret;
      } set
      {
        _devDsplTyp = value;
      }
    }

    public bool noCLP
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool ret = _noCLP;
        return ret;
      } 
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        _noCLP = value;
      }
    }
    /// <summary>
    /// The getter ignores the stored value and rewrites _cnctSpik from the display type on each
    /// read. Setting true while DsplTyp is 0 therefore reads back false, and DsplTyp 1 always reads
    /// true.
    /// </summary>
    public bool cnctSpik
    { 
		  [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool ret;
        if (_devDsplTyp == 1)
        {
          _cnctSpik = true;
          ret = true;
        }
        else
        {
          _cnctSpik = false;
          ret = false;
        }

        return ret;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        _cnctSpik = value;
      }
    }
    public int evaAxi 
    {
		  get
      {
        int ret = _evaAxi;
        return ret;
      } 
      set
      {
        _evaAxi = value;
      }
    }

    /// <summary>
    /// Sets the flag that IsToRefresh reports until RefreshDone clears it.
    /// </summary>
    public void RefreshDevFromAct()
    {
      _refreshDevAct = true;
    }
    public void RefreshDone()
    {
      _refreshDevAct = false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsToRefresh()
    {
      bool ret = _refreshDevAct;
      return ret;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool CanMove()
    {
      byte ret;
      // True only for display types 3 and above: DsplTyp 3 gives true, 2 gives false.
      ret = (byte)((DsplTyp >= 3) ? 1 : 0);

      return ret != 0;
    }

    private void InitInst()
    {
      // Defaults are axis 3, magnification 100, warning 70, tolerances +0.05 and -0.05, display
      // type 0 and all flags cleared.
      _evaAxi = 3;
      _magni = 100;
      _warn = 70;
      _oTol = 0.05;
      _uTol = -0.05;
      _devDsplTyp = 0;

      _noCLP = false;
      _cnctSpik = false;
      _refreshDevAct = false;
    }
  }
}
