// Stand-in for the native kernel functions of 008's Module1 that the start and the program's pages reach: the kernel heap,
// the singletons, strings and names and two more names of getters (forwarders to Module1's own
// readable getters). Plain working bodies on the kernel layouts (see stubs/Native/KernelHeap.cs).
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // Kernel singletons: zeroed blocks, allocated once.
    internal static KSys* _System = (KSys*)@new(Block(sizeof(KSys)));
    internal static KEnv* _Environment = (KEnv*)@new(Block(sizeof(KEnv)));
    internal static KQDMEXeEng* _DME = (KQDMEXeEng*)@new(Block(sizeof(KQDMEXeEng)));
    internal static KQSecurity* _Security = (KQSecurity*)@new(Block(sizeof(KQSecurity)));
    internal static KQDevTbl* _QDeviceTable = (KQDevTbl*)@new(Block(sizeof(KQDevTbl)));
    // (Each block gets at least 64 KB: the kernel objects are larger than the offsets the code shows.)

    internal static KString* aqly = (KString*)@new((uint)sizeof(KString));

    private static uint Block(int size) => (uint)Math.Max(size, 65536);
    internal static void* @new(uint size) => NativeHeap.Alloc(size);
    /// <summary>Frees a raw block whose construction failed.</summary>
    internal static void DeleteBlock(void* p) => NativeHeap.Free(p);
    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p) => dtor(p);
    internal static void delete(void* p) => NativeHeap.Free(p);
    internal static void LogFatalError(DrareNoClassId cid, long fep, long s = 0) => LogFatalError(cid, (int)fep, (byte*)s);
    internal static void LogFatalError(DrareNoClassId cid, ErrSevCode sev, Facility fac) => LogFatalError(cid, (int)sev, null);
    internal static bool Wait(KEvent* self, uint timeout) => Wait(self, (int)timeout);
    internal static void Wait(uint ms) => System.Threading.Thread.Sleep((int)ms);
    internal static void* memmove(int dst, int src, uint n) => memmove((void*)(uint)dst, (void*)(uint)src, n);

    internal static DBs.KQDataBaseTable* GetDataBaseTable() => DataBaseTable();

    // Strings and names (KString at +0 of a KName; a KQName holds its KName at +12).
    internal static KString* StringConstructCopy(KString* a, KString* b) => KStrings.Assign(a, b);
    internal static KString* StringAssign(KString* a, KStr* b) => KStrings.Assign(a, (KString*)b);
    internal static KString* StringAssign(KString* a, KString* b) => KStrings.Assign(a, b);
    internal static KString* StringAssign(KString* a, byte* s) { AssignCString((KName*)a, s); return a; }
    internal static KName* NameAssign(KName* a, KString* b) { KStrings.Assign((KString*)a, b); return a; }
    internal static KString* StringAssignBytes(KString* a, byte* s, uint n) { KStrings.Set(a, s, n); return a; }
    internal static uint StringLength(KString* a) => a->c_CurSize;
    internal static void StringSetCString(KString* a, byte* s, uint f) => AssignCString((KName*)a, s);
    internal static void NameDestroy(KName* a) => KStrings.Clear((KString*)a);
    internal static KName* NameConstruct(KName* a, int f) { NativeHeap.Zero((byte*)a, (uint)sizeof(KName)); return a; }
    internal static KName* NameConstruct(KName* a, KName* b, int f) { NameConstruct(a, f); KStrings.Assign((KString*)a, (KString*)b); return a; }
    internal static KName* NameConstruct(KName* a, byte* b, int f) { NameConstruct(a, f); return AssignCString(a, b); }
    internal static KName* NameAssign(KName* a, KName* b) { KStrings.Assign((KString*)a, (KString*)b); return a; }
    internal static int NameCompare(KName* a, KName* b) => KStrings.Compare((KString*)a, (KString*)b);
    internal static DBs.KQName* QNameConstruct(DBs.KQName* a, int f) => KStrings.ConstructQName(a);
    internal static DBs.KQName* QNameConstruct(DBs.KQName* a, DBs.KQName* b, int f) => KStrings.CopyQName(a, b);
    internal static DBs.KQName* ConstructKQName(DBs.KQName* a, int f) => KStrings.ConstructQName(a);
    internal static void QNameDestroy(DBs.KQName* a) => KStrings.DestroyQName(a);
    /// <summary>Takes over the name block of another KQName (the part from +44: usage, type, flags).</summary>
    internal static void QNameAssignBlock(DBs.KQName* a, DBs.KIQNamBlk* b) { if (b != null) System.Buffer.MemoryCopy((byte*)b + 44, (byte*)a + 44, 56, 56); }
    /// <summary>Position (1-based) of the first character other than c; 0 when there is none.</summary>
    internal static uint StringFindFirstNot(KString* s, uint c)
    {
        for (uint i = 0; i < s->c_CurSize; i++) if (((byte*)s->c_Text)[i] != c) return i + 1;
        return 0;
    }
    /// <summary>Position (1-based) of character c at or after ofs; 0 when it is not found.</summary>
    internal static uint StringFindChar(KString* s, uint c, uint ofs)
    {
        for (uint i = ofs < 1 ? 1 : ofs; i <= s->c_CurSize; i++) if (((byte*)s->c_Text)[i - 1] == c) return i;
        return 0;
    }
    internal static void StringDelete(KString* s, uint from, uint to) => KStrings.Splice(s, from, to, null, 0);
    /// <summary>Inserts the characters from..to of b (to 0: up to its end) into a before position bgn.</summary>
    internal static KString* StringInsert(KString* a, uint bgn, int z, KString* b, uint from, uint to)
    {
        if (to == 0 || to > b->c_CurSize) to = b->c_CurSize;
        if (from < 1) from = 1;
        uint n = to >= from ? to - from + 1 : 0;
        byte* tmp = (byte*)NativeHeap.Alloc(n + 1);
        System.Buffer.MemoryCopy((byte*)b->c_Text + from - 1, tmp, n, n);
        KStrings.Splice(a, bgn < 1 ? 1 : bgn, 0, tmp, n);
        NativeHeap.Free(tmp);
        return a;
    }
    internal static KString* ayks(KString* a, uint bgn, int z, KString* b, uint from, uint to) => StringInsert(a, bgn, z, b, from, to);
    internal static void StringToUpper(KString* s) { for (uint i = 1; i <= s->c_CurSize; i++) StringCharToUpper(s, i); }
    internal static void StringCharToUpper(KString* s, uint i)
    {
        if (i < 1 || i > s->c_CurSize) return;
        byte* c = (byte*)s->c_Text + i - 1;
        *c = (byte)char.ToUpperInvariant((char)*c);
    }
    internal static uint GToKString(string s, KString* k) { KStrings.Set(k, s); return k->c_CurSize; }
    internal static int RoundToInt(double x) => (int)Math.Round(x, MidpointRounding.AwayFromZero);
    internal static void P3D3ConstructCopy(KP3D3* a, KP3D3* b, int f) => System.Buffer.MemoryCopy(b, a, sizeof(KP3D3), sizeof(KP3D3));
    internal static void P3D3Destroy(KP3D3* a) { }

    // Host.
    internal static bool DeferredLinkUsage, EditableTableUsage;
    internal static void Sleep(uint ms) => System.Threading.Thread.Sleep((int)ms);
    internal static void SetForegroundWindow(HWND__* w) { }
    internal static void SendFocusOutToX() { }
    internal static void EnableDeferredLinkUsage(KEnv* e, bool on) => DeferredLinkUsage = on;
    internal static void ResetDeferredLinkUsage() => DeferredLinkUsage = false;
    internal static void EnableEditableTableUsage(KEnv* e, bool on) => EditableTableUsage = on;

    // Colours: a CAD colour holds red, green and blue as floats.
    internal static double QuantityColorRed(Quantity_Color* c) => ((float*)c)[0];
    internal static double QuantityColorGreen(Quantity_Color* c) => ((float*)c)[1];
    internal static double QuantityColorBlue(Quantity_Color* c) => ((float*)c)[2];

    /// <summary>Bit n of a status or configuration word.</summary>
    internal static bool GetBit(long v, int n) => n < 64 && ((v >> n) & 1) != 0;

    // Other names the code uses for two getters of Module1.AppGetters.cs.
    internal static GSys.GColors GetColorGetter() => GetClrs();
    internal static GSys.GIconsList GetIconStore() => GetIcons();
}
