/*
 * Exposes read access to point, line and distance settings held in _Active* fields. DistClpSE
 * writes its value through SetRVal, and RadOfCor reads its value back through GetRVal. The static
 * constructor builds the generation-type name table with the prefix "LIN" before any instance
 * exists. The constructor disposes the base if InitInst throws.
 */
using Apl;
using DBs;
using GSys;

namespace GCad{
public partial class GCadGenPlaPntsData : GCadGenSnglPtData{
	public virtual string EleName {
		get {
			return _ActiveElenam;;
		}
	}
	public virtual int NbrOfLin {
		get {
			return _ActiveNbrOfLin;

		}
	}
	public virtual int NbrOfPnts {
		get {
			return _ActiveNbrOfPnts;
		}
	}
	public virtual double BtmDist {
		get {
			return _ActiveBtmDist;
		}
	}
	public virtual double TopDist {
		get {
			return _ActiveTopDist;
		}
	}
	public virtual double BOFDist {
		get {
			return _ActiveBOFDist;
		}
	}
	public virtual bool LinEql {
		get {
			return _ActiveLinEql;
		}
	}
	public virtual double TransStep {
		get {
			return _ActiveTransStep;
		}
	}
	public virtual bool Meander {
		get {
			return _ActiveMeander;

		}
	}
	public virtual bool CClockwise {
		get {
			return _ActiveCClockwise;

		}
	}
	public virtual bool ClpFrsLst {
		get {
			return _ActiveClpFrsLst;

		}
	}
	public virtual bool ShowSafPla {
		get {
			return _ActiveShowSafPla;

		}
	}
	public virtual double RadOfCor {
		get {
			// Each read fetches the value through GetRVal and caches it in _ActiveRadOfCor, so the
			// field is current only after a read.
			double adr=GetRVal(24868);
			_ActiveRadOfCor=adr;
			return adr;

		}
	}
	public virtual bool GenImmediately {
		get {
			return _ActiveGenImmediately;

		}
		// Only the field is updated; unlike DistClpSE, there is no SetRVal call. GenType's setter
		// behaves the same way.
		set { _ActiveGenImmediately = value; }
	}
	public virtual bool GenLines {
		get {
			return _ActiveGenLins;

		}
	}
	public virtual bool ShwQdsPnts {
		get {
			return _ActiveShwQdsPnts;

		}
	}
	public virtual double DistClpSE {
		get {
			return _ActiveDistClpSE;
		}
		set {
			_ActiveDistClpSE=value;
			SetRVal(25892,value);
		}
	}
	public virtual ActiveGenTypes GenType {
		get {
			return _ActiveGenType;

		}
		set { _ActiveGenType = value; }
	}	
	/// <summary>
	/// Converts a GSysString to ActiveGenTypes through the "LIN" table built in InitStatic.
	/// </summary>
	private static new ActiveGenTypes ActiveGenType(GSysString s){
		return(ActiveGenTypes)_ActiveGenTypes.GetPropA(s);
	}
	private static void InitStatic(){
		_ActiveGenTypes=new GEnumProp();
		_ActiveGenTypes.Prefix="LIN";
		_ActiveGenTypes.Props=System.Enum.GetNames(typeof(ActiveGenTypes));
	}
	static GCadGenPlaPntsData(){
		InitStatic();
	}
	unsafe public GCadGenPlaPntsData(KQName* n):base(n){
		bool b=false;
		try{
			InitInst();
			b=true;
		}finally{
			// If InitInst threw, b is still false and the base is disposed before the exception
			// propagates.
			if(b==false){
				base.Dispose(true);
			}
		}
	}
}
}
