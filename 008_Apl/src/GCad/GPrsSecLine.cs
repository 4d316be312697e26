/*
 * Holds a native wire shape and turns its ends into two GCadPnt entries. CalcStartEnd has the
 * shape fill the start and end points and directions through bhza. SetStartEnd then pushes these
 * values into _start, _end and _cpAry. ChangeStartEndDir reverses both directions and toggles the
 * flag that Forward reports. Write-only properties fill a native intersection record, and Dispose
 * calls birv on both paths before calling the base.
 */
using System.Windows.Forms;
using Microsoft.VisualC;
using GSys;
using Apl;

namespace GCad
{
public partial class GPrsSecLine : GPrsObj
{
	private GShapeGroup _mySecShape;
	private GCadPnt _start;
	private GCadPnt _end;
	private GCadPntAry _cpAry;
	private bool _StartToEnd;
	unsafe private OCAS.KOCTDSShape* _myWire;
	unsafe private DBs.KV7NPt* _intersec;
	unsafe private K3DP* _startpt;
	unsafe private KD3* _startdi;
	unsafe private K3DP* _endpt;
	unsafe private KD3* _enddi;
	unsafe private K3DP* _centerpt;
	private bool _use2d;
	unsafe private OCAS.KOCOriTbl* _oriTable;

unsafe public GPrsSecLine(OCAS.KOCTDSShape* shp, GShapeGroup mnShp, OCAS.KOCOriTbl* ori)
//invoked without intersection
//copies the shape
{
		OCAS.KOCTDSShape* wire = (OCAS.KOCTDSShape*)Module1.@new(44u);
		_myWire  = wire!=null ? wire->avme(shp) : null;
		_mySecShape= mnShp;
		CalcStartEnd();
		_oriTable = ori;

		InitIntersec();
		_centerpt=null;
		_use2d=false;
}
unsafe public GPrsSecLine()
//invoked without intersection and without shape
{
		OCAS.KOCTDSShape* wire = (OCAS.KOCTDSShape*)Module1.@new(44u);
		_myWire  = wire!=null ? wire->avme() : null;
		InitStartEnd();
		_oriTable = null;

		InitIntersec();
		_centerpt=null;
		_use2d=false;
}

private void ReleaseNative()
{	birv();}


//--------------
unsafe private void InitIntersec()
{
		DBs.KV7NPt* mem = (DBs.KV7NPt*)Module1.@new(200u);
		_intersec = mem!=null ? mem->attx(3u,1) : null;
}

unsafe private bool GetOffsetCount(	int ianz, bool isClosed, double wirelen, 
				 						double* mmstartoffset, double* mmendoffset, 
				 						double* mmstep)
{	*mmstep = 0;
	// Example: a closed wire of length 100 with 4 points gives a step of 25; an open wire carries
	// points at both ends, so 100/3, about 33.33.
	if(ianz>0){	*mmstep = wirelen/ianz;}
	
	*mmstartoffset = 0;
	*mmendoffset = 0;
				
	if(ianz>1 && !isClosed)//StartOffset and EndOffset
		{*mmstep = (wirelen-*mmstartoffset-0)/(ianz-1);}
				
	// Both offsets stay zero. The result is true only when the length and the step both exceed
	// 0.00001, so an ianz of zero or less fails.
	if(wirelen>0.00001 && *mmstep>0.00001){ return true;}
	return false;
}
unsafe private bool GetOffsetDist(	double dens, bool isClosed, double wirelen, 
				 				double* mmstartoffset, double* mmendoffset, 
				 				double* mmstep)
{	*mmstep = 0;
	*mmstartoffset=0.0;
	*mmendoffset =0.0;

	// The step is the density itself; a density below 0.00001 leaves the step at 0 and the result
	// false.
	if(dens >=0.00001) {*mmstep = dens;}
	
	if(wirelen>0.00001 && *mmstep>0.00001){ return true;}
	return false;
}
unsafe public void CalcStartEnd() 
{	InitStartEnd();	
	// bhza writes into the four native buffers, which SetStartEnd then reads.
	Shape->bhza( _startpt, _startdi, _endpt,_enddi);
	SetStartEnd();
}
public GCadPntAry UseStartEnd()
{
	// SetStartEnd dereferences _start and _end, so both are initialised again when either is
	// missing.
	if(_start==null || _end==null) {InitStartEnd();}
		
	SetStartEnd();
	return _cpAry;}
public GCadPntAry GetStartEndPnt()
{	return _cpAry;
}
public GCadPnt GetStartPnt()
{	return _start;
}
public GCadPnt GetEndPnt()
{	return _end;
}
unsafe public GCadPntAry ChangeStartEndDir()
{
	// Each direction is negated component by component, then aunk is applied to it.
	_startdi->awjc(-_startdi->I,-_startdi->J,-_startdi->K);	
	_startdi->aunk(_startdi);	

	_enddi->awjc(-_enddi->I,-_enddi->J,-_enddi->K);	
	_enddi->aunk(_enddi);	

	_StartToEnd = !_StartToEnd;
	SetStartEnd();
	return _cpAry;
	
}
public GCadPntAry RemoveStartEnd()
{
	// After clearing, the next SetStartEnd sees a count of 0 and adds both points again.
	_cpAry.ClearPnts();
	return _cpAry;
	
}
unsafe public void GetCenterPoint(K3DP* P)
{
	Shape->bhzb( P);	
}
unsafe public void GetCenterPlane(OCAS.KGeomPla* aPlane)
{
	Shape->bhzc( aPlane);	
}
public bool Forward()
{	return _StartToEnd;}
unsafe public bool IsSame(OCAS.KOCTDSShape* shp){	return Shape->bhyt(shp);}
public void Use2d()
{	_use2d = true;}

public static double GetStepFromLen(	double seclen, int ianz, double mmstartoffset, 
									double mmendoffset)
{	double mmstep = 0;
	// Example: length 100, 5 points and offsets of 10 and 10 give first 100/5=20, which is then
	// replaced by (100-10-10)/4=20. One point gives the whole length; zero points give 0.
	if(ianz>0){	mmstep= seclen/ianz;}
	if(ianz>1)//StartOffset and EndOffset
		{	mmstep = (seclen-mmstartoffset-mmendoffset)/(ianz-1);}
	return mmstep;
}
unsafe public virtual OCAS.KOCTDSShape* Shape{get{return _myWire;}}
public GShapeGroup mnShp{	get{return _mySecShape;}}
unsafe public virtual uint intersecTyp
{	set{
		// Types above 4 are stored as 0.
		if( 	value<=4)
				{_intersec->typ = value;}else{_intersec->typ = 0;}
	}
}
unsafe public virtual K3DP* intersecPnt{set{   _intersec->P.X=value->X;
							   					_intersec->P.Y=value->Y;
							   					_intersec->P.Z=value->Z;}}
unsafe public virtual KD3* intersecDir{set{	_intersec->L.Construct(value->I, value->J,value->K);}}
/// <summary>
/// Radii of zero or less are ignored, so the previous value is kept.
/// </summary>
unsafe public virtual double intersecRad{set{	if(value>0){_intersec->rad = value;}}}

unsafe public virtual K3DP* StartPnt{get{return _startpt;}}
unsafe public virtual K3DP* EndPnt{get{return _endpt;}}

unsafe public OCAS.KOCOriTbl* OriTable
{	get{return _oriTable;}
	set{_oriTable = value;}
}

unsafe private void SetStartEnd()
{	
	_start.CreateObjStartData(_startpt,  _startdi);
	_end.CreateObjEndData(_endpt,  _enddi);
	// A count of 0 adds start then end, a count of 2 overwrites them in place, and any other count
	// leaves the array unchanged.
	if(_cpAry!=null)
	{	if(_cpAry.Count==0)
		{	_cpAry.AddCadPnt(_start);
			_cpAry.AddCadPnt(_end);
		}
		else if(_cpAry.Count==2)
		{
			_cpAry.UpdateCadPnt( 0,_start);
			_cpAry.UpdateCadPnt( 1,_end);
		}
	}
}
protected  override void Dispose(bool disposing)
{	if(disposing)
	{	try{birv(); }
		finally{base.Dispose(true);}
	}
	else
	{	try{birv();}
		finally{base.Dispose(false);}
	}
}
}
}
