/*
 * Abstract base for records whose fields are addressed by descriptor numbers. Subclasses report
 * how many int, real and string fields they have, map the nth field of each kind to a descriptor,
 * and get or set values by descriptor and type number. The base adds marking helpers built on the
 * abstract Marked property and a ValueToFld that routes a double by field type. It also has static
 * lookups between type names and type numbers, drawn from one name table that the static
 * constructor builds on first use.
 */
using System.Runtime.CompilerServices; using Microsoft.VisualC; using System.Runtime.InteropServices;
namespace GSys {
using System;
using System.Xml;

public abstract class GSysDscData {
	private static GIdxString _Types;

	static GSysDscData() {
		// Note that this is not called until the first time a member or
		// static variable is accessed.
		InitStatic();
	}

	public GSysDscData() {
	}
	
	[IndexerName("CellMarked")]
	public virtual bool this [uint n] {
		get {return false;}
	}
	
	public abstract uint DBA{ get;}

	public abstract bool SaveDataEnabled{ get;}

	public abstract bool Marked {get; set;}

	public abstract GSysDscData Clone();
	
	public bool Mark()	{
		// Returns true only when the record was unmarked before, that is, when the call changed
		// it; UnMark likewise returns the previous state.
		bool chg = !Marked;
		Marked = true;
		return chg;
	}
	
	public bool UnMark() {
		bool m = Marked;
		Marked = false;
		return m;
	}
	
	public uint NumOfDscs(){
		uint n = (NumOfReal() + NumOfInt());
		return (NumOfString() + n);
	}

	public abstract bool StringOk(int dsc, string s);

	public abstract GSysString ToString(int dsc);

	public abstract GSysString ToString(int dsc, NumberFormat fmt);

	public abstract GSysString ToNameId(int dsc, NumberFormat fmt);

	public abstract bool ShowInCell(int dsc);

	public abstract bool StringToAnyFld(int dsc, NumberFormat fmt, string s);

	public abstract bool ValueToAnyFld(int dsc, NumberFormat fmt, double val);

	public abstract unsafe bool AnyFldToValue(int dsc, double* val);

	public abstract uint NumOfInt();

	public abstract int GetNthIDsc(uint n);
	
	public abstract bool SetIVal(int dsc, int v);

	public abstract unsafe bool GetIVal(int dsc, int* v);
	
	/// <summary>
	/// Only int and real fields take a double; an int field gets the value passed through
	/// Module1.RoundToInt, and any other type returns false.
	/// </summary>
	public bool ValueToFld(int dsc, double val) {
		bool ok;
		// i4FldType yields the table position used by TypeIdOf: 6 is Int32 and 7 is Double in the
		// _Types names.
		switch (i4FldType(dsc))
		{
			case 6: // 6 _IntT:
				ok = SetIVal(dsc, Module1.RoundToInt(val)); break;
			case 7: // 7 _RealT:
				ok = SetRVal(dsc, val); break;
			default: ok = false; break;
		}
		return ok;
	}

	public abstract uint NumOfReal();

	public abstract int GetNthRDsc(uint n);

	public abstract bool SetRVal(int dsc, double  v);

	public abstract unsafe bool GetRVal(int dsc, double* v);
	
	public abstract uint NumOfString();

	public abstract int GetNthSDsc(uint n);
	
	public abstract bool SetGSVal(int dsc, GSysString s);

	public abstract GSysString GetGSVal(int dsc);
	
	public abstract int GetNthNDsc(uint n);
	
	public abstract bool SetNVal(int dsc, GSysName n);

	public abstract GSysName GetNVal(int dsc);

	public static string TypeToString(FldType t) { 
		return _Types.NameSAt((int)t);
	}
	
	public static string i4TypeToString(int t) { 
		return _Types.NameSAt(t);
	}
	
	public virtual int DscObjectType() {
		return 0;}
	
	public virtual AllUnits DscUnits(int dsc) { 
		return AllUnits.MMnT;
	}

	public abstract System.Type SysType(int dsc);
	
	public static System.Type SysTypeOf(XmlElement xml) {
		 return SysTypeOf( new GSysString(xml.InnerText, true));
	}

	public static System.Type SysTypeOf(GSysString s) {
		// The switch treats Index as 1-based: Boolean at position 1 gives case 0, and Int32 at
		// position 6 gives case 5 and int. String and Name both map to string, as does any
		// unmatched case.
		switch ((int)_Types.Index(s)-1) {
			case 0 :    return typeof(bool);
			case 1 :    return typeof(DateTime);
			case 2 :    return typeof(System.TimeSpan);
			case 3 :	return typeof(string);
			case 4 :    return typeof(string);
			case 5 :    return typeof(int);
			case 6 :    return typeof(double);
			default:    return typeof(string);
		}
	}
	
	public static FldType TypeIdOf(XmlElement xml) {
		GSysString s = new GSysString(xml.InnerText, true);
		int i = (int)_Types.Index(s);
		// No offset is applied here, so a FldType value equals the 1-based table position, for
		// example 7 for Double.
		return (FldType) i;
	}

	public static FldType TypeIdOf(GSysString s) {
		int i = (int)_Types.Index(s);
		return (FldType) i;
	}
	

	public abstract GSysString TypeIconName();

	public abstract int i4FldType(int dsc);

	public abstract int i4XtdFldType(int dsc);

	static void InitStatic() {
		// The names sit in equal nine-character slots, and their order fixes every type number
		// above; inserting or reordering names shifts them all.
		_Types = new GIdxString("Boolean  DateTime TimeSpan String   Name     Int32    Double   ");
	}
}
}
