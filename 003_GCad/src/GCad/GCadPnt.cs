/*
 * Wraps one GVisuPoint together with the display data and AIS objects built for it, so that a
 * GCadPntAry can find, refresh and redraw it. The point's identity comes only from the wrapped
 * point: UniqueKey and HasSameKey delegate to _vp, and NewVisuPoint swaps _vp when the point is
 * matched again. Display objects use two slots. SetObjToDsp saves the last clean object in _ersobj
 * and marks the point dirty, and ReSetObjToDsp rolls back to that saved object. visuChanged
 * compares the current settings with the evaluation data and reports whether the display must be
 * rebuilt, updating the cached magnification, deviation type and index as it goes.
 */
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
/// <summary>
/// Summary description for GCadPnt.
/// </summary>
public partial class GCadPnt : IUniqueKey
{
	// Data :
	protected bool _isLine;
	protected bool _Marked;
	protected bool _dirty;
	protected bool _reset;
	protected GVisuPoint.VisuMode _visuMode;		//// For deviation !
	private int _pathIndex;
	private int _edgeIndex;
	private int _edgeOri;
	private int _onWireOrSurf;
	private double _uPar;
	private double _vPar;
	unsafe private K3DP * _mirPnt;
	/// <summary>
	/// visuChanged sets this from DevFixed, so it is true only for display types 3 and 4.
	/// </summary>
	private bool _devFix;
	unsafe private K3DP * _prjPnt;	/// original point
	unsafe private KD3 * _devDir;	
	private double _devPar;	
	private double _ang;
	private int _devType;
	/// <summary>
	/// Index chosen by visuChanged: 5 inside all limits, 4 past a warning limit, 3 past a tolerance
	/// limit.
	/// </summary>
	private int _colidx;
	private int _magni;
	// Display; AIS
	unsafe private KV3 * _dspPnt;
	unsafe private KD3 * _dspDir;
	private double _dspDev;
	unsafe private KString * _dspText;
	unsafe private KString * _dspText2;
	private int _dspPType;
	private uint _dspMode;
	unsafe private OCAS.KOCAISObj * _obj;			// A CLP object builded on the pnt by ais
	unsafe private OCAS.KOCAISObj * _ersobj;		// Previous built object 
	private GVisuPoint _vp;

	// Constructor
	unsafe public GCadPnt(GVisuPoint vp)
	{
		// InitInst does the field setup with the given point.
		InitInst(vp);
	}

	unsafe public void NewVisuPoint(GVisuPoint vp)
	{
		// Only the wrapped point changes and the cached display data is kept, so callers must call
		// CreateObjData when a rebuild is needed.
		_vp = vp;
	}

	virtual public bool Marked {
		set { 
			_Marked = value; 
			// The mark reaches the wrapped point only when a key exists, and UniqueKey is null
			// when _vp is null, so _vp is not touched while it is null.
			if (UniqueKey != null){
				_vp.Marked = _Marked;
			}
		} 
		[return: MarshalAs(UnmanagedType.U1)]get { return _Marked; }
	}
	
	public bool isLine {
		set { _isLine = value; }
		[return: MarshalAs(UnmanagedType.U1)]get { return _isLine; }
	}

	public GVisuPoint.VisuMode visuMode {
		set { _visuMode = value; }
		get { return _visuMode; }
	}
	public int magni {
		set { _magni = value; }
		get { return _magni; }
	}
	// path index
	public int nbr {
		set { _pathIndex = value; }
		get { return _pathIndex; }
	}
	// IUniqueKey interface
	public virtual object UniqueKey {
		get {
			object ret = null;
			// Returns null when no point is wrapped, which also stops Marked from forwarding the
			// mark.
			ret = (_vp == null) ? null : _vp.UniqueKey;
			return ret;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)] 
	public virtual bool HasSameKey(IUniqueKey o)
	{
		// With no wrapped point nothing matches, so FindPntIdx passes over this entry.
		bool ret = (_vp == null) ? false : _vp.HasSameKey(o);
		return ret;
	}

	unsafe public KV3 * dspPnt{
		get { return _dspPnt; }
	}
	unsafe public KD3 * dspDir{
		get { return _dspDir; }
	}
	public double dspDev{
		get { return _dspDev; }
	}
	unsafe public KString * dspText{
		get { return _dspText; }
	}
	unsafe public KString * dspText2{
		get { return _dspText2; }
	}
	public int dspPType{
		get { return _dspPType; }
	}
	public uint dspMode{
		get { return _dspMode; }
	}

	unsafe public OCAS.KOCAISObj * GetObjToErs()
	{
		OCAS.KOCAISObj * ret = _ersobj;
		return ret;
	}
	unsafe public OCAS.KOCAISObj * GetObjToDsp()
	{
		OCAS.KOCAISObj * ret = _obj;
		return ret;
	}
	unsafe public void SetObjToDsp(OCAS.KOCAISObj * s)
	{
		// Only the first replacement after a clean state saves the old object for erasing. For
		// example, starting clean with A, setting B and then C leaves _obj as C and _ersobj as A.
		if (!_dirty){
			_ersobj = _obj;
		}
		_obj = s;
		_dirty = true;
	}
	unsafe public void ReSetObjToDsp()
	{
		// When dirty, the saved object becomes current again, which undoes every SetObjToDsp since
		// the last clean state. When clean, only the flag is cleared.
		if (_dirty){
			_obj = _ersobj;
			_ersobj = null;
		}
		_dirty = false;
	}
	public void ResetPnt([MarshalAs(UnmanagedType.U1)]bool upd)
	{
		// ResetAll sets this to true, and UpdatePnts sets it back to false for each point it
		// matches, so a point still flagged afterwards was not matched.
		this._reset = upd;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public bool isReseted()
	{
		bool ret = _reset;
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]unsafe public bool visuChanged(GCadEvaPntsData data)
	{
		bool ret = false;
		int idx;
		double dev;
		bool vDeviate = false;
		// Both deviation modes take the same path, and a pending refresh in the data forces a
		// rebuild.
		if (_vp.Mode == GVisuPoint.VisuMode.DevFromAct){
			vDeviate = true;
			if (data.IsToRefresh()){
				ret = true;
			}
		}
		if (_vp.Mode == GVisuPoint.VisuMode.DevFromNom){
			vDeviate = true;
			if (data.IsToRefresh()){
				ret = true;
			}
		}
		if (vDeviate){
			// After a mode change, the data's magnification and display type are adopted without
			// comparing them first.
			if (visuMode != _vp.Mode){
				this.magni = data.magni;
				_devType = data.DsplTyp;
				ret = true;
			}
			if (data.magni != this.magni){
				this.magni = data.magni;
				ret = true;
			}
			if (data.DsplTyp != _devType){
				_devType = data.DsplTyp;
				ret = true;
			}
			_devFix = DevFixed(data.DsplTyp);
			// Each step overwrites the one before: the index starts at 5, passing a warning limit
			// (warn percent of each tolerance) gives 4, and passing a tolerance gives 3. For
			// example, with oTol 0.1, uTol -0.1 and warn 80 the warning limits are 0.08 and -0.08,
			// so dev 0.09 gives 4 and dev 0.12 gives 3.
			dev = _vp.Deviation();
			idx = 5;
			if (data.warn > 0){
				double upWarn;
				double lowWarn;
				upWarn = data.warn * data.oTol / 100d;
				lowWarn = data.warn * data.uTol / 100d;
				if (dev > upWarn){
					idx = 4;
				}
				if (dev < lowWarn){
					idx = 4;
				}
			}
            if(dev > data.oTol) {
                idx = 3;
            }
		    if(dev < data.uTol) {
			    idx = 3;
		    }
            // Only a change of index counts as a reason to rebuild.
            if(_colidx != idx) {
                _colidx = idx;
                ret = true;
            }
	     }else{
			// Outside the deviation modes, only a mode change since the last build matters.
			if (visuMode != _vp.Mode){
				ret = true;
			}
		}
		bool r2 = ret;
		return r2;
	}
	public int GetPtType()
	{
		int ret = _vp.GetPtType();
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]public bool IsPntDir()
	{
		bool ret = (_visuMode == GVisuPoint.VisuMode.PntDir) ? true : false;
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]public bool IsCLP()
	{
		// PntDir mode together with point type 26 is the combination that GCadPntAry.ResetAllCLp
		// also selects.
		bool ret = (IsPntDir() && (GetPtType() == 26)) ? true : false;
		return ret;
	}
	
	unsafe public void GetXYZ(KV3 * P)
	{
		_vp.Getxyz(P);
	}
	public void SetLoc(double a)
	{
		// Zero or negative values are ignored, and the previous location parameter is kept.
		if (a > 0){
			_devPar = a;
		}
	}
	public double GetLoc()
	{
		double ret = _devPar;
		return ret;
	}
	unsafe public void GetDevDir(KD3 * P1)
	{
		Module.grn(P1, _devDir);
	}
	public void SetAng(double a)
	{
		_ang = a;
	}
	public double GetAng()
	{
		double ret = _ang;
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]private bool DevFixed(int typ)
	{
		bool ret = false;
		switch (typ)
		{
			case 3:
			case 4:
				ret = true;
				break;
		}
		return ret;
	}
}
}
