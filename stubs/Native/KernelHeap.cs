// Stand-in for the native kernel's heap and its string and name records (KString, KStr, KName, KErro and the
// fields of DBs.KQName): memory comes from a heap below 4 GB, because the code keeps pointers in 32-bit ints;
// strings keep the kernel's layout (length at +4, NUL-terminated bytes at +16 as a 32-bit pointer).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

public unsafe partial struct KString
{
    private int _vt;
    public uint c_CurSize;
    public uint c_Capacity;
    private int _res;
    public uint c_Text;
    public uint _len => c_CurSize;
    public sbyte* c_pString => (sbyte*)c_Text;
    public sbyte* _string => (sbyte*)c_Text;
    public sbyte* Buf => (sbyte*)c_Text;
    public uint MxCell => c_Capacity;
    public int field_4 { get => (int)c_CurSize; set => c_CurSize = (uint)value; }
    public uint Len => c_CurSize;
    public uint len => c_CurSize;
    public sbyte* pc => (sbyte*)c_Text;
    public sbyte* Data => (sbyte*)c_Text;
    public sbyte* str => (sbyte*)c_Text;
    public static sbyte* Str(KString* s) => (sbyte*)s->c_Text;
    public byte* aS => (byte*)c_Text;

    /// <summary>Deletes n characters from the 0-based position pos.</summary>
    public void DelChar(int pos, int n)
    {
        fixed (KString* s = &this) KStrings.Splice(s, (uint)pos + 1, (uint)(pos + n), null, 0);
    }

    /// <summary>Deletes the character left (dir &lt; 0) or right of the 0-based caret pos; returns the new length.</summary>
    public uint DelChar(uint pos, int dir)
    {
        uint at = dir < 0 ? pos : pos + 1;
        fixed (KString* s = &this) if (at >= 1 && at <= c_CurSize) KStrings.Splice(s, at, at, null, 0);
        return c_CurSize;
    }

    /// <summary>Inserts ch (8-bit) at the 0-based position pos.</summary>
    public void InsertChar(uint pos, char ch)
    {
        byte b = (byte)ch;
        fixed (KString* s = &this) KStrings.Splice(s, pos + 1, pos, &b, 1);
    }

    [ThreadStatic] private static char* _wide;
    [ThreadStatic] private static uint _wideCap;

    /// <summary>The text as NUL-terminated UTF-16, in a per-thread buffer valid until the next call on the thread.</summary>
    public char* A
    {
        get
        {
            if (_wide == null || _wideCap < c_CurSize + 1)
            {
                NativeHeap.Free(_wide);
                _wideCap = c_CurSize + 1;
                _wide = (char*)NativeHeap.Alloc(_wideCap * 2);
            }
            byte* b = (byte*)c_Text;
            for (uint i = 0; i < c_CurSize; i++) _wide[i] = (char)b[i];
            _wide[c_CurSize] = '\0';
            return _wide;
        }
    }
}

/// <summary>A KString (same layout to +20) with a read position at +24; blocks of 60 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 60)]
public unsafe struct KStr
{
    [FieldOffset(4)] public int sbytes;
    [FieldOffset(16)] public uint mtext;
    [FieldOffset(24)] public int i4Pos;
    public byte* mbytes => (byte*)mtext;
    public int scls { get => i4Pos; set => i4Pos = value; }
    public int Len => sbytes;
    public sbyte* CharBuff => (sbyte*)mtext;
    /// <summary>The text is consistent: empty, or held in a buffer.</summary>
    public bool Ok => sbytes == 0 || mtext != 0;

    public static KStr* Construct(KStr* a, int flag)
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(KStr));
        return a;
    }

    public void KCopyTo(KString* s)
    {
        fixed (KStr* p = &this) KStrings.Assign(s, (KString*)p);
    }
}

/// <summary>A name: a KString followed by its two indices.</summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public unsafe struct KName
{
    public KString s;
    public int idx1, idx2;
    public byte* nam => (byte*)s.c_Text;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct KErro
{
    public int evr;
    public U15_t U15;
    public U17_t U17;
    public int errcd;
    public struct U15_t { public int ClId; }
    public struct U17_t { public int Cnd; }
}

namespace DBs
{
    /// <summary>Header to +12, the name at +12, usage (U22) at +44.</summary>
    public unsafe partial struct KQName
    {
        private fixed byte _head[12];
        public KName Name;
        public U22_t U22;
        private int _type, _flags;
        public h_t h;
        public struct U22_t { public int DsCe; }
        public struct h_t { public int qdbseg; }
    }
}

/// <summary>Three vectors and a label.</summary>
public partial struct KP3D3
{
    public KV3 a, b, c;
    public KString g;
}

/// <summary>Zeroed blocks from anonymous mappings placed below 4 GB; freed blocks are reused by size.</summary>
public static unsafe class NativeHeap
{
    [DllImport("libc", EntryPoint = "mmap", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr len, int prot, int flags, int fd, IntPtr off);

    [DllImport("libc", EntryPoint = "munmap")]
    private static extern int munmap(IntPtr addr, UIntPtr len);

    private const uint Chunk = 64u << 20;
    private static readonly object _lock = new object();
    private static readonly Dictionary<uint, Stack<ulong>> _free = new Dictionary<uint, Stack<ulong>>();
    private static ulong _next, _end, _hint = 0x10000000;

    public static void* Alloc(uint size)
    {
        uint n = (size + 15u) & ~15u;
        if (n == 0) n = 16;
        ulong p;
        lock (_lock)
        {
            if (_free.TryGetValue(n, out var st) && st.Count > 0) p = st.Pop();
            else
            {
                if (_next + 16 + n > _end) Grow(n + 16);
                p = _next + 16;
                _next = p + n;
            }
        }
        *(uint*)(p - 16) = n;
        Zero((byte*)p, n);
        return (void*)p;
    }

    public static void Free(void* ptr)
    {
        if (ptr == null) return;
        ulong p = (ulong)ptr;
        uint n = *(uint*)(p - 16);
        lock (_lock)
        {
            if (!_free.TryGetValue(n, out var st)) _free[n] = st = new Stack<ulong>();
            st.Push(p);
        }
    }

    public static void Zero(byte* p, uint n)
    {
        for (uint i = 0; i < n; i++) p[i] = 0;
    }

    private static void Grow(uint need)
    {
        ulong len = Math.Max(Chunk, (need + 0xFFFFu) & ~0xFFFFu);
        while (_hint + len < 0x100000000UL)
        {
            // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_NORESERVE; the address is only a hint.
            IntPtr r = mmap((IntPtr)(long)_hint, (UIntPtr)len, 3, 0x02 | 0x20 | 0x4000, -1, IntPtr.Zero);
            ulong a = (ulong)(long)r;
            if (r != (IntPtr)(-1) && a + len <= 0x100000000UL && a != 0) { _next = a; _end = a + len; _hint = a + len; return; }
            if (r != (IntPtr)(-1)) munmap(r, (UIntPtr)len);
            _hint += len;
        }
        throw new OutOfMemoryException("no native memory below 4 GB");
    }
}

/// <summary>The kernel's string and name operations on the layouts above.</summary>
public static unsafe class KStrings
{
    public static readonly Encoding Enc = Encoding.GetEncoding(28591);

    public static void Set(KString* s, byte* src, uint n)
    {
        byte* buf = (byte*)NativeHeap.Alloc(n + 1);
        if (n != 0) System.Buffer.MemoryCopy(src, buf, n, n);
        if (s->c_Text != 0) NativeHeap.Free((void*)s->c_Text);
        s->c_Text = (uint)buf;
        s->c_CurSize = n;
        s->c_Capacity = n;
    }

    public static void Set(KString* s, string t)
    {
        byte[] b = Enc.GetBytes(t ?? "");
        fixed (byte* p = b) Set(s, p, (uint)b.Length);
    }

    public static KString* Assign(KString* a, KString* b)
    {
        if (a != b) Set(a, b == null ? null : (byte*)b->c_Text, b == null ? 0 : b->c_CurSize);
        return a;
    }

    public static void Clear(KString* s)
    {
        if (s->c_Text != 0) NativeHeap.Free((void*)s->c_Text);
        s->c_Text = 0;
        s->c_CurSize = 0;
        s->c_Capacity = 0;
    }

    public static string Text(KString* s) => s == null || s->c_CurSize == 0 ? "" : Enc.GetString((byte*)s->c_Text, (int)s->c_CurSize);

    /// <summary>Ordinal comparison of the bytes; a null name sorts first.</summary>
    public static int Compare(KString* a, KString* b)
    {
        if (a == null || b == null) return a == b ? 0 : a == null ? -1 : 1;
        uint n = Math.Min(a->c_CurSize, b->c_CurSize);
        byte* p = (byte*)a->c_Text, q = (byte*)b->c_Text;
        for (uint i = 0; i < n; i++) if (p[i] != q[i]) return p[i] < q[i] ? -1 : 1;
        return a->c_CurSize.CompareTo(b->c_CurSize);
    }

    /// <summary>KQName: header to +12, its KName at +12, usage at +44, data type at +48, modified flag at +52.</summary>
    public static DBs.KQName* ConstructQName(DBs.KQName* a)
    {
        NativeHeap.Zero((byte*)a, 100);
        return a;
    }

    public static DBs.KQName* CopyQName(DBs.KQName* a, DBs.KQName* b)
    {
        ConstructQName(a);
        if (b == null) return a;
        System.Buffer.MemoryCopy((byte*)b + 44, (byte*)a + 44, 56, 56);
        Assign((KString*)((byte*)a + 12), (KString*)((byte*)b + 12));
        return a;
    }

    public static void DestroyQName(DBs.KQName* a) => Clear((KString*)((byte*)a + 12));

    public static DBs.KQName* AssignQName(DBs.KQName* a, DBs.KQName* b)
    {
        System.Buffer.MemoryCopy((byte*)b + 44, (byte*)a + 44, 56, 56);
        Assign((KString*)((byte*)a + 12), (KString*)((byte*)b + 12));
        return a;
    }

    /// <summary>Replaces the characters from..to (1-based, inclusive) of s by the given bytes.</summary>
    public static void Splice(KString* s, uint from, uint to, byte* ins, uint n)
    {
        uint len = s->c_CurSize;
        if (from < 1) from = 1;
        if (from > len + 1) from = len + 1;
        if (to > len) to = len;
        uint del = to >= from ? to - from + 1 : 0;
        uint nl = len - del + n;
        byte* buf = (byte*)NativeHeap.Alloc(nl + 1), old = (byte*)s->c_Text;
        for (uint i = 0; i < from - 1; i++) buf[i] = old[i];
        for (uint i = 0; i < n; i++) buf[from - 1 + i] = ins[i];
        for (uint i = from - 1 + del; i < len; i++) buf[i - del + n] = old[i];
        if (old != null) NativeHeap.Free(old);
        s->c_Text = (uint)buf;
        s->c_CurSize = nl;
        s->c_Capacity = nl;
    }
}

internal static unsafe class Module1
{
    internal static KString* StringConstructCopy(KString* a, KString* b) => KStrings.Assign(a, b);
    internal static DBs.KQName* QNameConstruct(DBs.KQName* a, DBs.KQName* b, int flag) => KStrings.CopyQName(a, b);
    internal static void QNameDestroy(DBs.KQName* a) => KStrings.DestroyQName(a);
    internal static void P3D3ConstructCopy(KP3D3* a, KP3D3* b, int flag) => System.Buffer.MemoryCopy(b, a, sizeof(KP3D3), sizeof(KP3D3));
    internal static void P3D3Destroy(KP3D3* a) { }
}
