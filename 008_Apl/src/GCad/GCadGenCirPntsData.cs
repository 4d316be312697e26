/*
 * Holds the settings for placing points along lines at angles around a circle, each backed by an
 * _Active* field. Most setters update the field and then pass the value to SetRVal under a fixed
 * numeric key. Several distances depend on ClpTop: they are either measured from the far end of
 * _LengthCyl or swapped between top and bottom. Point count and angular spacing are kept
 * consistent with each other by GetDeltaFromPnts and GetPntsFromDelta, and UpdatePntsDelta picks
 * between them according to PntType.
 */
using Apl;
using DBs;
using GSys;

namespace GCad{
public partial class GCadGenCirPntsData : GCadGenSnglPtData{
	public virtual string EleName {
		get {
			return _ActiveElenam;
		}
	}
	public virtual int NbrOfLin {
		get {
			return _ActiveNbrOfLin;

		}
		set {
			_ActiveNbrOfLin=value;
			SetRVal(29220,value);
		}
	}
	public virtual int NbrOfPnts {
		get {
			return _ActiveNbrOfPnts;
		}
		set {
			_ActiveNbrOfPnts=value;
			// GetDeltaFromPnts may raise the stored count to 2 and recomputes the spacing before
			// SetRVal gets the value as the caller passed it.
			GetDeltaFromPnts();
			SetRVal(28196,value);
		}
	}
	public virtual double LineBtmDist {
		get {
			double r;
			// When ClpTop is false, the bottom and top fields trade places, so LineBtmDist reads
			// and writes the top field and LineTopDist reads and writes the bottom one.
			if(ClpTop)
				r=_ActiveLineBtmDist;
			else
				r=_ActiveLineTopDist;
			return r;
		}
		set {
			if(ClpTop)
				SetLineBtm(value);
			else
				SetLineTop(value);
		}
	}
	public virtual double LineTopDist {
		get {
			double r;
			if(ClpTop)
				r=_ActiveLineTopDist;
			else
				r=_ActiveLineBtmDist;
			return r;
		}
		set {
			if(ClpTop)
				SetLineTop(value);
			else
				SetLineBtm(value);
		}
	}
	public void SetLineBtm(double x){
		_ActiveLineBtmDist=x;
		SetRVal(28452,(double)x);
	}
	public void SetLineTop(double x){
		_ActiveLineTopDist=x;
		SetRVal(27940,(double)x);
	}
	public virtual double BtmDist {
		get {
			double r;
			// With ClpTop set, the field counts from the opposite end. For _LengthCyl 100, setting
			// 30 stores 70 and reading returns 100-70=30. Without ClpTop the value is stored as
			// given.
			if(ClpTop)
				r=_LengthCyl-_ActiveLineBtmDist;
			else
				r=_ActiveLineBtmDist;
			return r;
		}
		set {
			if(ClpTop)
				_ActiveLineBtmDist=_LengthCyl-value;
			else
				_ActiveLineBtmDist=value;
			SetRVal(28452,_ActiveLineBtmDist);
		}
	}
	public virtual double ZHeight {
		get {
			double r;
			if(ClpTop)
				r=_LengthCyl-_ActiveZHeight;
			else
				r=_ActiveZHeight;
			return r;
		}
		set {
			double nz,nv;
			if(ClpTop)
				nv=_LengthCyl-value;
			else
				nv=value;
			// nv is the stored form of the value and is kept only when positive; otherwise 0 is
			// stored. With ClpTop and length 100, setting 30 stores 70, while setting 120 gives
			// nv=-20 and stores 0, so the getter then returns 100.
			if(nv>0)
				if(ClpTop)
					nz=_LengthCyl-value;
				else
					nz=value;
			else
				nz=0;
			_ActiveZHeight=nz;
			SetRVal(29732,nz);
		}
	}
	public virtual double LineAngle {
		get {
			return _ActiveLineAngle;
		}
		set {
			_ActiveLineAngle=value;
			SetRVal(27172,value);
		}
	}
	public virtual double AngleS {
		get {
			return _ActiveAngleS;
		}
		set {
			_ActiveAngleS=value;
			// The span must be recomputed from the new start angle before SetRVal runs.
			GetDeltaFromSE();
			SetRVal(24868,_ActiveAngleS);
		}
	}
	public virtual double AngleE {
		get {
			// The getter refreshes _UseAngleE first and returns that value, so a read can differ
			// from the value last written to _ActiveAngleE.
			UpdateUseAngleE();
			return _UseAngleE;
		}
		set {
			_ActiveAngleE=value;
			GetDeltaFromSE();
			SetRVal(25124,_ActiveAngleE);
		}
	}
	public virtual double TransStep {
		get {
			return _ActiveTransStep;
		}
	}
	public virtual double AngleStep {
		get {
			return _ActiveAngleStep;
		}
	}
	public virtual double DistClpSE {
		get {
			double r;
			// With ClpTop the field holds the offset past _LengthCyl: for length 100, a value of
			// 105 stores 5. Without ClpTop the field holds the negated value. The getter reverses
			// whichever mapping applies.
			if(ClpTop)
				r=_LengthCyl+_ActiveDistClpSE;
			else
				r=-_ActiveDistClpSE;
			return r;
		}
		set {
			if(ClpTop)
				_ActiveDistClpSE=value-_LengthCyl;
			else
				_ActiveDistClpSE=-value;
			SetRVal(25892,_ActiveDistClpSE);
		}
	}
	public virtual double DiaSafCyl {
		get {
			// The field holds twice the shown value: setting 10 stores 20 and passes 20 to
			// SetRVal, and reading returns 20*0.5=10.
			return _ActiveDiaSafCyl*0.5;
		}
		set {
			double dr=value*2;
			_ActiveDiaSafCyl=dr;
			SetRVal(26148,dr);
		}
	}
	public virtual bool CClockwise {
		get {
			return _ActiveCClockwise;
		}
	}
	public virtual bool Meander {
		get {
			return _ActiveMeander;
		}
	}
	public virtual bool ClpFrsLst {
		get {
			return _ActiveClpFrsLst;
		}
	}
	public virtual bool ClpSafCyl {
		get {
			return _ActiveClpSafCyl;
		}
	}
	public virtual bool ClpTop {
		get {
			return _ActiveClpTop;
		}
	}
	public virtual ActiveGenTypes GenType {
		get {
			return _ActiveGenType;
		}
	}
	public virtual ActiveParTypes PntType {
		get {
			return _ActivePntType;
		}
	}
	public virtual ActiveParTypes AngType {
		get {
			return _ActiveAngType;
		}
	}
	public virtual bool ShowSafPla {
		get {
			return _ActiveShowSafPla;
		}
	}
	public virtual bool ShowSafCyl {
		get {
			return _ActiveShowSafCyl;
		}
	}
	public virtual bool CalcRtp {
		get {
			return _ActiveCalcRtp;

		}
	}
	public virtual double Abmass {
		get {
			return _Abmass;
		}
		set {
			_Abmass=value;
			SetRVal(26404,value);
		}
	}
	private bool GenBrd {
		get {
			return _ActiveGenBrd;
		}
	}
	public virtual bool GenImmediately {
		get {
			return _ActiveGenImmediately;
		}
	}
	/// <summary>
	/// Converts a GSysString to ActiveGenTypes through the "LGT" table built in InitStatic, hiding
	/// the inherited member of the same name.
	/// </summary>
	private static new ActiveGenTypes ActiveGenType(GSysString s){
		return(ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
	}
	private void GetDeltaFromPnts(){
		// A span below 0.001 is treated as a full 360.
		if(_ActiveDeltaSE<0.001)_ActiveDeltaSE=360;
		int i=_ActiveNbrOfPnts;
		// The point count never drops below 2, which keeps the divisor i-1 at 1 or more.
		if(i<=2)i=2;else i=_ActiveNbrOfPnts;_ActiveNbrOfPnts=i;
		// A full 360 span is divided by the count, and any other span by the count minus 1. For
		// example, 360 with 4 points gives a spacing of 90, and 90 with 4 points gives 30.
		if(System.Math.Abs(_ActiveDeltaSE-360)<0.001)
		_ActiveDeltaPnts=_ActiveDeltaSE/i;
		else _ActiveDeltaPnts=_ActiveDeltaSE/(i-1);
		SetRVal(27684,_ActiveDeltaPnts);
		_UseAngleE=_ActiveAngleE;
	}
	private void GetPntsFromDelta(){
		UpdateUseAngleE();
		double d=_UseAngleE-_ActiveAngleS;
		if(d<0.001)
			d=360;
		// This is the inverse of GetDeltaFromPnts, with the quotient truncated. A 360 span at 90
		// gives 4, and 90 at 30 gives 3+1=4.
		if(System.Math.Abs(d-360)<0.001)
			_ActiveNbrOfPnts=(int)(d/_ActiveDeltaPnts);
		else
			_ActiveNbrOfPnts=(int)(d/_ActiveDeltaPnts)+1;
		SetRVal(28196,_ActiveNbrOfPnts);
	}
	/// <summary>
	/// The end angle is set to the start angle plus the span.
	/// </summary>
	private void GetSEFromDelta(){
		double d=_ActiveDeltaSE+_ActiveAngleS;
		_ActiveAngleE=d;
		SetRVal(25124,d);
	}
	/// <summary>
	/// LPTCNT derives the spacing from the count and LPTDLT derives the count from the spacing; any
	/// other PntType changes nothing.
	/// </summary>
	private void UpdatePntsDelta(){
		ActiveParTypes z=_ActivePntType;
		if(z==ActiveParTypes.LPTCNT)
			GetDeltaFromPnts();
		else if(z==ActiveParTypes.LPTDLT)
			GetPntsFromDelta();
	}
	/// <summary>
	/// Builds the enum-name table with prefix "LGT". It runs once, from the static constructor.
	/// </summary>
	private static void InitStatic(){
		_ActiveGenTypes=new GEnumProp();
		_ActiveGenTypes.Prefix="LGT";
		_ActiveGenTypes.Props=System.Enum.GetNames(typeof(ActiveGenTypes));
	}
	static GCadGenCirPntsData(){
		InitStatic();
	}
	unsafe public GCadGenCirPntsData(KQName* n):base(n){
		// b stays false if InitInst throws, so the finally block disposes the base before the
		// exception leaves the constructor.
		bool b=false;
		try{
			InitInst();
			b=true;
		}finally{
			if(b==false){
				base.Dispose(true);
			}
		}
	}
	protected override void Dispose(bool a){
		if(a){
			// The empty try guarantees that base.Dispose(true) runs through finally.
			try{
			}finally{
				base.Dispose(true);
			}
		}else
			base.Dispose(false);
	}
}
}
