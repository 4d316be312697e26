/*
 * Wraps an IVisuEle and forwards point count, visualisation-point creation and key lookup to it,
 * while keeping line, mode, magnification and active state locally. Both constructors run InitInst
 * first, so the constructor that takes an element replaces the null element InitInst sets.
 */
using GSys;
using OCAS;
using DBs;
using GAppDllPrototypes;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GCad
{
  public class GCadEle
  {
    // members
    private IVisuEle _ele;

    private int _line;
    private uint _magnification;
    private uint _mode;

    private unsafe KString* _elenam;
    private bool _isActive;

    // construction
    public GCadEle(IVisuEle iele)
    {
      InitInst();
      _ele = iele;
    }
    public GCadEle()
    {
      InitInst();
    }

    // selection/properties/actions
    public int Line
    {
      get { return _line; }
      set { _line = value; }
    }
    public bool isActive
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get { return _isActive; }
      [param: MarshalAs(UnmanagedType.U1)]
      set { _isActive = value; }
    }
    /// <summary>
    /// Returns the wrapped element as stored. After the parameterless constructor it is null, and
    /// Points, get_NewVisuPoint and the indexer all dereference it.
    /// </summary>
    public IVisuEle VisuEle
    {
      get
      {
        IVisuEle ret = _ele;
        return ret;
      }
    }

    public uint Points
    {
      get
      {
        uint ret = VisuEle.Points;
        return ret;
      }
    }

    public GVisuPoint get_NewVisuPoint(uint n)
    {
      GVisuPoint ret = VisuEle.get_NewVisuPoint(n);
      return ret;
    }


    /// <summary>
    /// IndexerName makes other .NET languages see this indexer as a property named UniqueKey
    /// instead of Item.
    /// </summary>
    [IndexerName("UniqueKey")]
    public IUniqueKey this[uint n]
    {
      get
      {
        IUniqueKey ret = VisuEle[n];
        return ret;
      }
    }

    // helpers
    private unsafe void InitInst()
    {
      // Defaults are no element, mode 1, magnification 100 and a null name pointer. _isActive is
      // not set here and keeps the language default of false.
      _ele = null;
      _line = 0;
      _mode = (uint)1;
      _magnification = (uint)100;
      _elenam = (KString*)(0);
    }

  }
}
