/*
 * Holds string conversion helpers and attribute wrappers. GCadString copies managed text into
 * KString buffers through ANSI marshalling and reads whole files. Each GAttribData subclass shown
 * returns a fixed label for an attribute. GAttribContainer keeps one shared instance of each
 * wrapper in a static list and returns the first whose identifier matches a given id.
 * GEvPtsToTriangFace keeps a list of sections that only a private indexer reads.
 */
using System;
using System.Runtime.InteropServices;
using GSys;

namespace GCad {

public class GCadString: GSysString {
	public GCadString(string b, [MarshalAs(UnmanagedType.U1)] bool xml) : base(b, xml) {
	}
	public GCadString(string b) : base(b) {
	}
	public GCadString(GCadString b) : base(b) {
	}
	public GCadString(GSysString b)  {
		S = b.S;
	}
	public GCadString() {
	}

/// <summary>
/// Copies gs into unmanaged ANSI memory, lets Ptr.Init fill ks from that memory, frees the memory,
/// then returns Ptr.GetInt(ks, 1). Whatever ks keeps after Init has to be independent of the freed
/// buffer.
/// </summary>
unsafe public static uint ToKString(string gs, KString *ks) {
	byte *cs; 
	IntPtr cPtr;
	int kl;

	cPtr = Marshal.StringToHGlobalAnsi(gs);
	cs = (byte *)(void *)cPtr;
	Ptr.Init(ks,cs);	
	// Holds the same address that StringToHGlobalAnsi returned, so FreeHGlobal releases that
	// allocation.
	cPtr = new IntPtr(cs);
	Marshal.FreeHGlobal(cPtr);
	kl = Ptr.GetInt(ks, 1);
	return ((uint)kl);

}

unsafe public uint ToAscii(KString  *ks) {
uint kl;
	kl = GCadString.ToKString(S,ks);
	return kl;
}		

/// <summary>
/// Replaces S with the whole file text. StreamReader detects the encoding from a byte order mark
/// and otherwise reads UTF-8.
/// </summary>
public void ReadFromFile(string fna) {
System.IO.StreamReader sr = null;
	sr = new System.IO.StreamReader(fna);
	S = sr.ReadToEnd();
	sr.Close(); 
}
}

public class GEvPrjRawPnts {
}

public class GEvPtsToTriangFace {
private class SectionStruct {
public int _secnbr; public double _zval; public double _actrad;
public SectionStruct() {}
/// <summary>
/// Copies the pointed-to values, so z and rad must point to readable doubles.
/// </summary>
unsafe public SectionStruct(int snbr, double *z, double *rad) {
	this._secnbr = snbr;
	this._zval = *z;
	this._actrad = *rad;
}
}
	public GEvPtsToTriangFace() {
		_mySecAry = new System.Collections.ArrayList();
	}
	private System.Collections.ArrayList _mySecAry;
	[System.Runtime.CompilerServices.IndexerName("Sec")]
	private SectionStruct this[uint n] {
		get {
		// The as cast returns null for an entry that is not a SectionStruct. An n beyond Count
		// throws from ArrayList.
		SectionStruct val = _mySecAry[(int)(n)] as SectionStruct;
			return val;
		}
	}
}

public partial class GAttribData {
	unsafe byte *_id ;

	unsafe public GAttribData(byte *id) {
		_id = id;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe public bool Matches( byte* arg)
	{
		byte *i;
		bool match;

		match = true;
		i = _id;
		while (((*(arg) != 0x0) && (*(i) != 0x0) && (match)))
		{
			match = ( (*(arg++) == (*(i++))) ? true : false );
		}
		return match;
	}

	/// <summary>
	/// The base hooks leave their out parameters untouched; subclasses override them to fill them
	/// in.
	/// </summary>
	unsafe virtual public void GetTreeNode(TDF_Attribute * attrib , Handle_TDataStd_TreeNode* node ) 
		{
		}
		
	unsafe virtual public void GetGraphNode(TDF_Attribute * attrib , Handle_XCAFDoc_GraphNode* node ) 
		{ 
		}
		
	unsafe virtual public void GetShape(TDF_Attribute * attrib , TopoDS_Shape* result ) 
		{ 
		}
}

public partial class NameAttrib: GAttribData  {

override unsafe public Object GetAttribute( TDF_Attribute* attrib)
	{
		return (Object)null;
	}
}

public class TreeNodeAttribBase: GAttribData {
	unsafe public TreeNodeAttribBase(byte *id): base(id) {}
	}

public partial class ShapeRefAttrib: TreeNodeAttribBase {
	/// <summary>
	/// Ignores attrib and always returns the same label; the sibling overrides below follow the
	/// same pattern with their own text.
	/// </summary>
	override unsafe public Object GetAttribute(TDF_Attribute * attrib)
	{
		Object result;

		result = "Shape Reference";
		return result;
	}
}

public partial class ColorRefAttrib: TreeNodeAttribBase {
	override unsafe public Object GetAttribute( TDF_Attribute* attrib)
	{
		Object result;

		result = "Color";
		return result;
	}
}

public partial class SurfColorRefAttrib: TreeNodeAttribBase {
	override unsafe public Object GetAttribute( TDF_Attribute* attrib)
	{
		Object result;

		result = "Surface Color";
		return result;
	}
}

public partial class CrvColorRefAttrib: TreeNodeAttribBase {
	override unsafe public Object GetAttribute( TDF_Attribute* attrib)
	{
		Object result;

		result = "Curve Color";
		return result;
	}
}

public partial class InvisibilityAttrib: GAttribData {
	override unsafe public Object GetAttribute(TDF_Attribute * attrib)
	{
		Object result;

		result = "Invisible";
		return result;
	}
}

public partial class AssemblyAttrib: GAttribData {
	override unsafe public Object GetAttribute(TDF_Attribute * attrib)
	{
		Object result;

		result = "Is Assembly";
		return result;
	}
}

public class GraphNodeAttribBase: GAttribData {
	unsafe public GraphNodeAttribBase(byte *id): base(id) {}
	override unsafe public Object GetAttribute(TDF_Attribute * attrib)
	{
		Object result;

		result = "[GraphNode]";
		return result;
	}
}

public class GAttribContainer {
/// <summary>
/// The order matters, because Lookup returns the first wrapper whose id matches.
/// </summary>
private static System.Collections.ArrayList Init() {
	System.Collections.ArrayList al = null;
	al = new System.Collections.ArrayList();
	al.Add(new NameAttrib());
	al.Add(new NamedShapeAttrib());
	al.Add(new LocationAttrib());
	al.Add(new ShapeRefAttrib());
	al.Add(new ColorRefAttrib());
	al.Add(new SurfColorRefAttrib());
	al.Add(new CrvColorRefAttrib());
	al.Add(new TreeNodeAttrib());
	al.Add(new InvisibilityAttrib());
	al.Add(new AssemblyAttrib());
	al.Add(new GraphNodeAttrib());
	al.Add(new LayerRefAttrib());
	return al;
}

/// <summary>
/// Built once when the type is first used, and shared by every Lookup call.
/// </summary>
static private System.Collections.ArrayList _wrappers = Init();
/// <summary>
/// Scans linearly in Init order and returns the shared wrapper instance itself, or null when none
/// matches.
/// </summary>
unsafe public static GAttribData Lookup(OCAS.KOCTDFLabel* label, byte* id, TDF_Attribute * attrib)
	{
		int i;
		GAttribData attdata = null;
		
		i = 0;
		while (i < _wrappers.Count) {
			attdata = _wrappers[i] as GAttribData;
			if (attdata != null) {
				if (attdata.Matches(id)) {
					return attdata;
				}
			}
			++i;
		}
		
		return null;
	}
/// <summary>
/// The private constructor means the class is used only through its static members.
/// </summary>
private GAttribContainer() {}
}
}
