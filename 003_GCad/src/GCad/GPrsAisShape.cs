/*
 * Wraps a constructed shape and the CAD element it shows, tagged as geometry, evaluation or
 * neither. Setting Shape passes any previous shape to Module.gsg and Module.delete before storing
 * the new pointer. The element tests need both the matching tag and the same IVisuEle reference.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GSys;
using GOCAF;

namespace GCad
{
/// <summary>
/// Summary description for GPrsAisShape.
/// </summary>
public class GPrsAisShape : GPrsObj
{
	unsafe public OCAS.KOCAISConstructShape * _myShape;	
	public GCadEle _CadEle;
	unsafe public K3DP * _Pxyz;
	public enum VisuEleTypeID {
		NoVisuEleType = 0,
		GeoEleType = 1,
		EvaEleType = 2,
	} 
	public VisuEleTypeID _eleType;

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public bool IsSame(OCAS.KOCTDSShape * shp)
	{
		bool ret = Module.grd((OCAS.KOCAISShape *) Shape, shp);
		return ret;
	}
	unsafe public OCAS.KOCAISConstructShape * Shape
	{
		set
		{ 
			if (_myShape != null){
				Module.gsg(_myShape);
				Module.delete(_myShape);
			}
			_myShape = value;
		}
		get{ 
			OCAS.KOCAISConstructShape * P = _myShape;
			return P;
		}
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public bool isGeoEle(IVisuEle ele)
	{
		// IVisuEle is an interface, so == here compares references.
		bool ret = 
			((_eleType == VisuEleTypeID.GeoEleType)&&
			(_CadEle != null)&&
			(_CadEle.VisuEle == ele)) ?  true : false;
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public bool SetEvaEle(IVisuEle ele)
	{
		bool ret = false;
		// Once an element is attached, whatever its tag, this returns false and changes nothing.
		if (_CadEle == null){
			_CadEle = new GCadEle(ele);
			_eleType = VisuEleTypeID.EvaEleType;
			ret = true;
		}
		return ret;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public bool isEvaEle(IVisuEle ele)
	{
		bool ret = 
			((_eleType == VisuEleTypeID.EvaEleType)&&
			(_CadEle != null)&&
			(_CadEle.VisuEle == ele)) ?  true : false;
		return ret;
	}
	#region Methods
	unsafe private void Init()
	{
		this._CadEle = null;
		_myShape = null;
		_eleType = VisuEleTypeID.NoVisuEleType;
	}
	#endregion
}
}
