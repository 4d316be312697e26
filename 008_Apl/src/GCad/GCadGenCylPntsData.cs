/*
 * Holds the settings for placing points on circles or a helix around a cylinder of length
 * _LengthCyl, with each property backed by an _Active* field and mirrored to SetRVal. The bottom
 * distance, top distance, usable height DeltaTB and Lead depend on one another. SetBtm and SetTop
 * validate the new value and then recompute the others in an order chosen by DisType. On the
 * angular side, UpdSE derives the span from the start and end angles, the number of turns from the
 * span, and finally the point count or spacing. ClpTop decides whether BtmDist and TopDist map to
 * their own fields or to each other's.
 */
using Apl;
using DBs;
using GSys;

namespace GCad{
public partial class GCadGenCylPntsData : GCadGenSnglPtData{
	static GCadGenCylPntsData(){
		InitStatic();
	}
	unsafe public GCadGenCylPntsData(KQName* n):base(n){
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
	public virtual string EleName {
		get {
			return _ActiveElenam;;
		}
	}
	public virtual int NbrOfCir {
		get {
			return _ActiveNbrOfCir;

		}
	}
	public virtual int NbrOfLin {
		get {
			// This reads the circle-count field, so NbrOfLin and NbrOfCir return the same value.
			return _ActiveNbrOfCir;

		}
	}
	public virtual int NbrOfPnts {
		get {
			return _ActiveNbrOfPnts;
		}
	}
	public virtual double NbrOfHlx {
		get {
			return _ActiveNbrOfHlx;
		}
	}
	public virtual double BtmDist {
		get {
			// When ClpTop is false, BtmDist and TopDist swap fields both when reading and when
			// writing through SetBtm or SetTop.
			if(ClpTop)
				return _ActiveBtmDist;
			else
				return _ActiveTopDist;
		}
		set {
			if(ClpTop)
				SetBtm(value);
			else
				SetTop(value);
		}
	}
	public virtual double TopDist {
		get {
			if(ClpTop)
				return _ActiveTopDist;
			else
				return _ActiveBtmDist;
		}
		set {
			if(ClpTop)
				SetTop(value);
			else
				SetBtm(value);
		}
	}
	public virtual double DeltaTB {
		get {
			return _ActiveDeltaTB;
		}
	}
	public virtual double Lead {
		get {
			return _ActiveLead;
		}
	}
	public virtual double AngleS {
		get {
			return _ActiveAngleS;
		}
		set {
			_ActiveAngleS=value;
			SetRVal(24868,value);
		}
	}
	public virtual double AngleE {
		get {
			UpdateUseAngleE();
			return _UseAngleE;
		}
		set {
			_ActiveAngleE=value;
			SetRVal(25124,value);
		}
	}
	public void UpdSE(){
		// The order matters: GetRotFromDelta reads the _ActiveDeltaSE that GetDeltaFromSE has just
		// set.
		GetDeltaFromSE();
		GetRotFromDelta();
		UpdatePntsDelta();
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
	public virtual double RelDistClpSE {
		get {
			// Returns the raw stored offset, unlike DistClpSE, which converts it according to
			// ClpTop.
			return _ActiveDistClpSE;
		}
	}
	public virtual double DiaSafCyl {
		get {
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
	public virtual bool LinAll {
		get {
			// _ActiveLinAll set to 1 means LinAll and 2 means LinSgl; any other value makes both
			// false.
			return _ActiveLinAll==1?true:false;
		}
	}
	public virtual bool Meander {
		get {
			return _ActiveMeander;
		}
	}
	public virtual bool LinSgl {
		get {
			return _ActiveLinAll==2?true:false;
		}
	}
	public virtual bool ClpFrsLst {
		get {
			return _ActiveClpFrsLst;
		}
	}
	public virtual bool GenDir {
		get {
			// True when exactly one of ClpTop and GenBrd is true.
			return (byte)(((!ClpTop && GenBrd)||(ClpTop && !GenBrd))?1:0)!=0?true:false;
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
	public virtual ActiveParTypes DisType {
		get {
			return _ActiveDisType;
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
	public virtual bool HlxLst {
		get {
			return _ActiveHlxLst;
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
	private static new ActiveGenTypes ActiveGenType(GSysString s){
		return(ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
	}
	private static new ActiveParTypes ActiveParType(GSysString s){
		return(ActiveParTypes)_ActiveParTypes.GetPropA(s);
	}
	private void SetBtm(double x){
		// A value is accepted only if it is positive and leaves room for the top. With length 100
		// and top 20, x must lie in (0,80); otherwise nothing changes.
		if(x>0 && x<_LengthCyl-_ActiveTopDist){
			_ActiveBtmDist=x;
			SetRVal(28452,x);
			GetDeltaFromTB();
			GetLeadFromTB();
		}
	}
	private void SetTop(double x){
		if(x>0 && x<_LengthCyl-_ActiveBtmDist){
			_ActiveTopDist=x;
			SetRVal(27940,x);
			ActiveParTypes z=_ActiveDisType;
			// LPTDCE recomputes the height and lead from the distances. LPTHGT keeps the height
			// and moves the bottom, and LPTLED keeps the lead and moves the bottom. Any other
			// DisType stores only the top.
			if(z==ActiveParTypes.LPTDCE){
				GetDeltaFromTB();
				GetLeadFromTB();
			}else if(z==ActiveParTypes.LPTHGT){
				GetTBFromDelta(true);
				GetLeadFromTB();
			}else if(z==ActiveParTypes.LPTLED){
				GetTBFromLead(true);
				GetDeltaFromTB();
			}
		}
	}
	private void TestTopBtm(){
		double x=_ActiveBtmDist;
		double y=_ActiveTopDist;
		double s;
		// The fallback margin is 2, or a fifth of the length when the length is under 10.
		if(_LengthCyl>=10)
			s=2;
		else
			s=_LengthCyl/5;
		// The fields are set before SetBtm and SetTop run, so the guards test against the new
		// margin. For length 8 and s=1.6, SetBtm checks 1.6<8-1.6.
		if((y+x)>=_LengthCyl){
			_ActiveBtmDist=s;
			_ActiveTopDist=s;
			SetBtm(s);
			SetTop(s);
		}
	}
	private void GetDeltaFromSE(){
		double mx,mn;
		// The span is the absolute difference of the two angles: 30 and 300 give 270. Equal angles
		// give 360.
		if(_ActiveAngleS<_ActiveAngleE)
			mn=_ActiveAngleS;
		else
			mn=_ActiveAngleE;
		if(_ActiveAngleS>_ActiveAngleE)
			mx=_ActiveAngleS;
		else
			mx=_ActiveAngleE;
		double r=mx-mn;
		_ActiveDeltaSE=r;
		if(r<0.001)
			_ActiveDeltaSE=360;
		SetRVal(27428,_ActiveDeltaSE);
	}
	private void GetSEFromDelta(){
		double d=_ActiveDeltaSE+_ActiveAngleS;
		_ActiveAngleE=d;
		SetRVal(25124,d);
	}
	private void GetDeltaFromTB(){
		// Length 100, bottom 10 and top 20 give a height of 70. The result never goes below 0.001.
		double r=_LengthCyl-_ActiveBtmDist-_ActiveTopDist;
		if(r>0.001)
			;
		else
			r=0.001;
		_ActiveDeltaTB=r;
		SetRVal(29220,r);
	}
	private void GetTBFromDelta(bool useT){
		double r;
		// The bottom becomes L-(top+height), capped at L. With L=100, top 20 and height 90, this
		// gives -10, so the bottom becomes 0 and either the top (useT) or the height absorbs the
		// difference.
		double dr=_LengthCyl-(_ActiveTopDist+_ActiveDeltaTB);
		if(dr<_LengthCyl)
			r=dr;
		else
			r=_LengthCyl;
		_ActiveBtmDist=r;
		if(r>=0){
			SetRVal(28452,r);
		}else{
			_ActiveBtmDist=0;
			if(useT){
				double t=_LengthCyl-_ActiveDeltaTB;
				_ActiveTopDist=t;
				SetRVal(27940,t);
				SetRVal(28452,_ActiveBtmDist);
			}else{
				double t=_LengthCyl-_ActiveTopDist;
				_ActiveDeltaTB=t;
				SetRVal(29220,t);
				SetRVal(28452,_ActiveBtmDist);
			}
		}
	}
	private void GetLeadFromTB(){
		double d;
		// The divisor is the number of helix turns, or 1 if there are none. Otherwise it is the
		// circle count minus 1, or 1 if the count is not positive. A single circle gives a divisor
		// of 0 and therefore a lead of 0.
		if(_ActiveGenType==ActiveGenTypes.LGTHLX){
			if(_ActiveNbrOfHlx>0)
				d=_ActiveNbrOfHlx;
			else
				d=1;
		}else{int i=_ActiveNbrOfCir;
			if(i>0)d=i-1;else d=1;
		}
		if(d>0.001)
			_ActiveLead=_ActiveDeltaTB/d;
		else
			_ActiveLead=0;
		SetRVal(29476,_ActiveLead);
	}
	private void GetTBFromLead(bool useT){
		double r;
		double c;
		double d;
		if(_ActiveGenType==ActiveGenTypes.LGTHLX){
			if(_ActiveNbrOfHlx>0)
				d=_ActiveNbrOfHlx;
			else
				d=1;
		}else{int i=_ActiveNbrOfCir;
			if(i>0)d=i-1;else d=1;
		}
		// The bottom is what remains after the top and lead times the divisor. With length 100,
		// lead 10, divisor 7 and top 20, the bottom is 10.
		c=_LengthCyl-(_ActiveLead*d+_ActiveTopDist);

		if(c<_LengthCyl)
			r=c;
		else
			r=_LengthCyl;
		_ActiveBtmDist=r;
		if(r>=0){
			SetRVal(28452,r);
		}else{
			_ActiveBtmDist=0;
			if(useT){
				double t=_LengthCyl-_ActiveDeltaTB;
				_ActiveTopDist=t;
				SetRVal(27940,t);
				SetRVal(28452,_ActiveBtmDist);
			}else{
				GetLeadFromTB();
				SetRVal(28452,_ActiveBtmDist);
			}
		}
	}
	private void GetRotFromDelta(){
		// A span of 900 gives 2.5 turns, and GetDeltaFromRot reverses this.
		double dr=_ActiveDeltaSE/360.0;
		_ActiveNbrOfHlx=dr;
		SetRVal(29732,dr);
	}
	private void GetDeltaFromRot(){
		double DeltaSE=_ActiveNbrOfHlx*360.0;
		_ActiveDeltaSE=DeltaSE;
		SetRVal(27428,DeltaSE);
	}
	private void UpdateLeadTB(){
		ActiveParTypes d=_ActiveDisType;
		// Height- and distance-driven types recompute the lead, and lead-driven types recompute
		// the bottom.
		if(d==ActiveParTypes.LPTHGT || d==ActiveParTypes.LPTDCE){
			GetLeadFromTB();
		}else if(d ==ActiveParTypes.LPTLED){
			GetTBFromLead(true);
		}
	}
	private void UpdatePntsDelta(){
		// _UseAngleE is refreshed before the count or spacing is derived.
		UpdateUseAngleE();
		ActiveParTypes z=_ActivePntType;
		if(z==ActiveParTypes.LPTCNT)
			GetDeltaFromPnts();
		else if(z==ActiveParTypes.LPTDLT)
			GetPntsFromDelta();
	}
	/// <summary>
	/// Builds both enum-name tables, with the prefixes "LGT" and "LPT".
	/// </summary>
	private static void InitStatic(){
		_ActiveGenTypes=new GEnumProp();
		_ActiveGenTypes.Prefix="LGT";
		_ActiveGenTypes.Props=System.Enum.GetNames(typeof(ActiveGenTypes));
		_ActiveParTypes=new GEnumProp();
		_ActiveParTypes.Prefix="LPT";
		_ActiveParTypes.Props=System.Enum.GetNames(typeof(ActiveParTypes));
	}
}
}
