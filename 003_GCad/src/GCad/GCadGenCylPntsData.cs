/*
 * Holds the settings for generating points on a cylinder: a GenPntsCylType choice, three unsigned
 * counts (_PoCNbrOfCir, _PoCNbrOfLin, _PoCNbrOfPnts) and an angle. The constructor fills in
 * defaults through InitInst. After that, callers can change the public fields directly or through
 * their pass-through properties, and no value is range-checked.
 */
namespace GCad {
public class GCadGenCylPntsData {

#region Members

public  GenPntsCylType _genPntsOnCylType;
public  uint _PoCNbrOfCir;
public  uint _PoCNbrOfLin;
public  uint _PoCNbrOfPnts;
public  double   _PoCAngle;
#endregion

#region Constructors and destructor
public GCadGenCylPntsData() {
	InitInst();
}

#endregion

#region Properties and indexer
public GenPntsCylType genPntsOnCylType {
	get {
		return _genPntsOnCylType;
	}
	set {
		_genPntsOnCylType = value;
	}
}

public uint PoCNbrOfPnts {
	get {
		return _PoCNbrOfPnts;
	}
	set {
		_PoCNbrOfPnts = value;
	}
}

public uint PoCNbrOfCir {
	get {
		return _PoCNbrOfCir;
	}
	set {
		_PoCNbrOfCir = value;
	}
}

public uint PoCNbrOfLin {
	get {
		return _PoCNbrOfLin;
	}
	set {
		_PoCNbrOfLin = value;
	}
}

public double PoCAngle {
	get {
		return _PoCAngle;
	}
	set {
		_PoCAngle = value;
	}
}
#endregion

#region Methods
private void InitInst() {
	// The defaults are PntsCirdist, counts of 3, 4 and 5, and an angle of 360.
	_genPntsOnCylType = GenPntsCylType.PntsCirdist;
	_PoCNbrOfCir = 3;
	_PoCNbrOfLin = 4; 
	_PoCNbrOfPnts = 5;
	_PoCAngle = 360;
}

#endregion

#region Embedded Classes
/// <summary>
/// The values start at 1, so default(GenPntsCylType), which is 0, matches no named member. InitInst
/// therefore sets one explicitly.
/// </summary>
public enum GenPntsCylType{
	PntsCirdist = 1,
	PntsLindist = 2,
	PntsHelix = 3
}
#endregion
}

}
