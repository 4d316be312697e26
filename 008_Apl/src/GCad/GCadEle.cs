/*
 * Wraps one Apl.GQVisuPtsEle element and forwards point access to it: the point count, the
 * UniqueKey indexer, visu and act/nom points, and point updates. Alongside the element it keeps a
 * line number and an active flag. The parameterless constructor stores no element, so check
 * VisuEleOk before using any forwarding member, because each of them dereferences the element.
 */
using System.Windows.Forms;
using Microsoft.VisualC;
using GSys;

namespace GCad
{
public class GCadEle
{
	private Apl.GQVisuPtsEle   _ele;	
	
	private int _line;
	
	private bool _active;
	
	private uint _magnification;
	
	private uint _mode;
	unsafe private KString* _elenam;
	
unsafe public GCadEle(Apl.GQVisuPtsEle iele)
{	_line = 0;
	
	_active = false;
	_mode = 1;

	_magnification=100;
	_elenam=null;
	_ele = iele;
}

unsafe public GCadEle()
{	_ele = null;

	_line = 0;
	_active=false;
	_mode = 1;

	_magnification=100;

	_elenam=null;
}
    public  int Line{get{return _line;} set{_line=value;}}
    public bool isActive{get{return _active;}set{_active = value;}}

    /// <summary>
    /// True exactly when an element is wrapped.
    /// </summary>
    public bool VisuEleOk{get{int valid; if(_ele==null){valid=0;}else{valid=1;} return valid!=0;}}
    public Apl.GQVisuPtsEle VisuEle{get{return _ele;}}
    public GVisuPoint get_NewVisuPoint(uint n){	return  _ele.get_NewVisuPoint(n);}
    public Apl.GQActNomPoint get_ActNomPoint(uint n){	return  _ele.get_PointAtn(n);}
    
    
    [System.Runtime.CompilerServices.IndexerName("UniqueKey")]
    public GSys.IUniqueKey this[uint n]
    {
        get{return  _ele[n];}
    }
    public uint CountPoints{get{return _ele.CountPoints;}}
    /// <summary>
    /// Only the point's VisuPnt is passed on, and the result is whatever the element returns.
    /// </summary>
    public bool UpdatePointAtn(  uint n, GCadPnt p)
    {	GVisuPoint pnt = p.VisuPnt;
    	return _ele.UpdatePointAtn(n,pnt);
    }
   
    unsafe private void InitInst()
    {
	_ele = null;
	_line = 0;
	
	_active = false;
	_mode = 1;

	_magnification=100;
	_elenam=null;	
}
}
}
