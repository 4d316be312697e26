// Stand-in for the native kernel's types that part 004 (GSys) names and shares with 008: the K*
// structs, the kernel enums and the Win32/CRT opaque structs, all of which lived in the measuring
// kernel's native headers and are not in the repo. Plain declarations: struct sizes from the offsets
// the code reads, enums with the members the code names (values chosen, not recovered).
// KString, KStr, KName and KErro are declared by the kernel stand-in (008 uses their fields); this
// file only adds the KString member 004 reads (p).
using System.Runtime.InteropServices;

/// <summary>Length units and angle units; the order is that of GSys Module1.UnitNames.</summary>
public enum AllUnits
{
    NoneUn = 0,
    MetUn = 1,
    Millimeter = MetUn,
    InchUn = 2,
    Inch = InchUn,
    NumberUn = 3,
    MMnT = 4,
    Pph = 5,
    DegOfSexagUn = 6,
    RadUn = 7,
    Degree = 8,
    Gon = 9,
    DegOfDecUn = 10,
}

/// <summary>Error severity, growing with the value; 0 = no error.</summary>
public enum ErrSevCode
{
    Success = 0,
    INFORM = 1,
    ErrSevCode_c = 2,
    Error = 3,
    ec_Error = Error,
    ErrSevCode_error = Error,
    Severe = 4,
    Fatal = 5,
}

public enum Facility
{
    Facility_Root = 0,
    Object = 1,
    IoDevice = 2,
    Facility_Win32 = 3,
    APPLICATION = 4,
    USER = 5,
    EMBEDDED = 6,
    DATABASE = 7,
    ACP = 8,
    fac_MWz = 9,
    FacilityQcommon = 10,
}

/// <summary>Field types in the order of GSysDscData's type names (Boolean ... Double), then angles.</summary>
public enum FldType
{
    BVal = 0,
    DtVal = 1,
    TsVal = 2,
    LString = 3,
    NVal = 4,
    UVal = 5,
    RVal = 6,
    AVal = 7,
}

/// <summary>Key codes that end an input.</summary>
public enum IpKeyCode
{
    KC_Null = 0,
    IpQuit = 3,
    keyCR = 13,
    KC_Escape = 27,
    IpEscape = KC_Escape,
}

/// <summary>Class ids reported with errors.</summary>
public enum DrareNoClassId
{
    None = 0,
    MTWZCLASSID_GSYS, mtwzidGSysString, clsid_GStr, clsid_GLockedCounter, ClsGEvent, ClsGIdxString,
    GXmlDsgData, GSysTabPage, KStr, KVarTable, MathKernel_Base, KQDBByteAryDC, DrareNoClassId_KQDBData,
    DrareNoClassId_KEvent, QIPapiClt, KQDBFAryDC, KP3BAS32, IoError, QDBTqd, KQDBMDFaryDC, KP3NAM32,
    KP3DFN32, DrareNoClassId_KQDBSqO, DrareNoClassId_KQDBName_Module, DrareNoClassId_KPtrList,
    CID_KOCCM_ARRAY, KQWzPolyLineSlotDC, KQDBNameList, KQDBLdbDC, FileSysInterface, FileSysDX,
    DrareNoClassId_KWinState, DrareNoClassId_KQDBsDsc, DrareNoClassId_KQDBName, DrareNoClassId_KPtNS,
    DrareNoClassId_KFileName, DrareNoClassId_KByteArray, CID_KOCCL_LIST,
}

/// <summary>Length unit (HL) and angle unit (AL) of the kernel.</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct KAllUnits
{
    [FieldOffset(0)] public AllUnits HL;
    [FieldOffset(0)] public int Unit;
    [FieldOffset(4)] public AllUnits AL;
}

/// <summary>x0, y0, width, height, rotation.</summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
public struct KSimpleBox
{
    public double x0;
    public double y0;
    public double xl;
    public double yl;
    public double phi;
}

/// <summary>Growing text buffer: used length at 4, capacity at 8, chunk at 12, data at 16.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct KDStr { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct KStringAry { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct KR8Intrvals { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct Expression { }

/// <summary>Growing array of doubles.</summary>
public unsafe struct DoubleArray
{
    public uint Count;
    public uint Capacity;
    public uint GrowBy;
    public double* Items;
}

/// <summary>Growing byte buffer: used count at 4, capacity at 8, chunk at 12, data pointer at 16.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct Buffer { }

// Win32 / CRT opaque handles and structs.
public struct HWND__ { public int unused; }
public struct HINSTANCE__ { public int unused; }
public struct HBITMAP__ { public int unused; }
public struct WindowHandle { public int unused; }
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct _SECURITY_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 696)]
public struct _SHFILEINFOW { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _EXCEPTION_POINTERS { }

namespace aa.Progress
{
    public struct State { public int value; }
}

/// <summary>The text pointer 004 (GSys) reads from a KString (same as c_Text).</summary>
public unsafe partial struct KString
{
    public byte* p => (byte*)c_Text;
}
