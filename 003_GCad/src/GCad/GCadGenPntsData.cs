/*
 * Holds the settings for generating points on a wire or surface as public fields, each mirrored by
 * a property that reads or writes it with no checks or conversion. Field defaults come from
 * InitInst, which the constructor calls. GPrsVisu.UpdatePnts reads measSeqOn from an instance to
 * drive the path update, and SetPath flips that same flag. Some bool getters are marshalled as
 * one-byte values. The center point is a raw pointer that the properties only store and return.
 */
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
/// <summary>
/// Summary description for GCadGenPntsData.
/// </summary>
public partial class GCadGenPntsData
{
    /// <summary>
    /// The values start at 1 and there is no zero member, so a field holding 0 matches none of the
    /// named cases.
    /// </summary>
    public enum GenPntsType {
        PntsWdist           = 1,    // = esfoAIS_PntsWdist,
        PntsWcount          = 2,    // = esfoAIS_PntsWcount,
        PntsWscan           = 3,    // = esfoAIS_PntsWscan,
        PntsWire            = 4,    // = esfoAIS_PntsWire,
        ClpWire             = 5,    // = esfoAIS_ClpWire,
        PntsWangl           = 6,    // = esfoAIS_PntsWangl,
    }
	// Data :
	public GenPntsType _genPntsOnWireType; // = 0 : not used, if different from 0 other must be 0
		public double _PoWDense;         
		public double _PoWMxTurn;        
		public uint _PoWSize;           
		public uint _ScanStopType;        // Unused(ony scan...)
		public int _PntType;
	public uint _clpPntsNbr;               // also used in scans
	public double _clpPntsDist; 
	public double _PoWAngle;
	public bool _displayCenterPnts;
	/// <summary>
	/// The cPoint property copies this pointer in and out, and the shown members never dereference
	/// it.
	/// </summary>
	unsafe public K3DP * _centerPoint;
	public bool _clpNrmOrBnd;
	public double _clpBndsDist;
	public bool _invertDir;			// TRUE -> Along surfaces main direction
	public bool _measSeqOn;
	public bool _useDir;
	public bool _selectMode;

	// Constructors
	public GCadGenPntsData()
	{
		// InitInst sets the field defaults.
		InitInst();
	}
	// Methods
	public GenPntsType PoWType
	{ 
		get  {
			GenPntsType ret = _genPntsOnWireType;
			return ret;
		}
		set { 
			_genPntsOnWireType = value;
		}
	}
	public uint PoWSize
	{ 
		get  {
			uint ret = _PoWSize;
			return ret;
		}
		set {
			_PoWSize = value;
		}
	}
	public double PoWDense
	{
		get  { 
			double ret = _PoWDense;
			return ret;
		}
		set { 
			_PoWDense = value;
		}
	}
	public double PoWMxTurn
	{
		get  {
			double ret = _PoWMxTurn;
			return ret; 
		}
		set {
			_PoWMxTurn = value;
		}
	}
	public double PoWAngle
	{ 
		get { 
			double ret = _PoWAngle;
			return ret;
		}
		set {
			_PoWAngle = value;
		}
	}
	public uint ScanStopType
	{
		get {
			uint ret = _ScanStopType;
			return ret; 
		}
		set {
			_ScanStopType = value; 
		}
	}
	public uint clpPntsNbr
	{ 
		get { 
			uint ret = _clpPntsNbr;
			return ret;
		}	
		set {
			_clpPntsNbr = value;
		}
	}
	public double clpPntsDist
	{ 
		get {
			double ret = _clpPntsDist;
			return ret;
		}
		set{ 
			_clpPntsDist = value;
		}
	}
	public bool invertDir
	{ 
		get { 
			bool ret = _invertDir;
			return ret; 
		}
		set { 
			_invertDir = value;
		}
	}
	public bool NrmOrBnd
	{
		set { _clpNrmOrBnd = value; }
		// U1 marshals the bool as one byte for native callers instead of the default four-byte
		// form.
		[return: MarshalAs(UnmanagedType.U1)]
		get{ 
			bool ret = _clpNrmOrBnd;
			return ret;
		}
	}
	/// <summary>
	/// This property is write-only, so the stored distance can only be read through the
	/// _clpBndsDist field.
	/// </summary>
	public double clpBndsDist
	{ 
		set  { 
			 _clpBndsDist = value;
		}
	}
	public bool displayCenterPnts
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get { 
			bool ret = _displayCenterPnts;
			return ret;
		}
		set {
			_displayCenterPnts = value;
		}
	}
	/// <summary>
	/// SetPath toggles this flag, and GPrsVisu.UpdatePnts passes it to UpdatePath.
	/// </summary>
	public bool measSeqOn {
		set { _measSeqOn = value; }
		[return: MarshalAs(UnmanagedType.U1)]
		get{
		 return _measSeqOn;
		}
	}
	public int pType
	{
		get { 
			int ret = _PntType;
			return ret;
		}
		set { 
			_PntType = value;
		}
	}
	unsafe public K3DP * cPoint 
	{
		get {
			K3DP * ret = _centerPoint; 
			return ret;
		}
		set {
			_centerPoint = value;
		}
	}
	public bool useDir
	{
		get{
			bool ret = _useDir;
			return ret;
		}
		set { 
			_useDir = value;
		}
	}
	public bool selectMode 
	{
	 	get {
			bool ret = _selectMode;
			return ret;
		}
	  	set {
			_selectMode = value;
		}
	}
	public void SetPath()
	{
		// Inverts the flag, so calling it twice restores the original value.
		this.measSeqOn = !(this.measSeqOn == true);
	}
}
}
