/*
 * Exposes a document pointer and a grouped-shape pointer as read-only properties, and forwards
 * group operations on a set of shapes to Module routines along with the grouped shape's _myHd.
 * IsSame casts the grouped shape to the base shape type and compares it through Module.grd.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GSys;
using GOCAF;


namespace GCad
{
/// <summary>
/// Summary description for GPrsGroupedShape.
/// </summary>
public class GPrsGroupedShape : GPrsObj
{
	unsafe private OCAS.KOCXDEDoc * _myDoc;
	unsafe private OCAS.KOCAISGroupedShape * _myShape;

	// Methods
	unsafe public OCAS.KOCXDEDoc * Doc
	{
		get{ 
			OCAS.KOCXDEDoc * ret = _myDoc;
			return ret;
		}
	}
	unsafe public OCAS.KOCAISGroupedShape * Shape
	{
		get { 
			OCAS.KOCAISGroupedShape * ret = _myShape;
			return ret;
		}
	}
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public bool IsSame(OCAS.KOCTDSShape * shp)
	{
		bool ret = Module.grd((OCAS.KOCAISShape *)_myShape, shp);
		return ret;
	}
	unsafe public void AddGroup(OCAS.KOCGroup * shapes)
	{
	    // Every group call dereferences _myShape, so it must be set before any of these calls.
	    Module.jdp(_myShape->_myHd, shapes);
	}
	unsafe public void MergeGroup(OCAS.KOCGroup * shapes)
	{
	    Module.jdq(_myShape->_myHd, shapes);
	}
	unsafe public void SplitGroup(OCAS.KOCGroup * shapes)
	{
	    Module.jdr(_myShape->_myHd, shapes);
	}
	unsafe public void RemoveGroup(OCAS.KOCGroup * shapes)
	{
	    Module.jds(_myShape->_myHd, shapes);
	}
	unsafe public void DestroyGroup(OCAS.KOCGroup * shapes)
	{
	    Module.jdt(_myShape->_myHd, shapes);
	}
}
}
