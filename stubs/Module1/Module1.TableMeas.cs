// Stand-in for the native kernel: its part for the table and measuring pages (evaluation and nominal-point
// records): records in low-heap blocks, their evaluation-symbol names (set, compared, read) and their descriptor lists
// kept in memory.
using System;
using System.Collections.Generic;
using DBs;

internal unsafe partial class Module1
{
    /// <summary>The real descriptors of each record kind: evaluation nominal, actual, tolerance; point x, y, z and direction.</summary>
    static readonly int[] EvaReals = Dscs("N", "A", "T"), NPtReals = Dscs("X", "Y", "Z", "I", "J", "K");
    static readonly Dictionary<long, int[]> RecReals = new Dictionary<long, int[]>();
    static readonly Dictionary<long, string> EsyNames = new Dictionary<long, string>();

    static int[] Dscs(params string[] codes) => Array.ConvertAll(codes, c => c[0] * 256 + '$');

    static T* NewRec<T>(T* a, T* from, int[] reals) where T : unmanaged
    {
        NativeHeap.Zero((byte*)a, (uint)sizeof(T));
        lock (RecReals) RecReals[(long)a] = reals;
        if (from != null)
        {
            lock (DscValues)
                foreach (var kv in new List<KeyValuePair<(long, int), double>>(DscValues))
                    if (kv.Key.Item1 == (long)from) DscValues[((long)a, kv.Key.Item2)] = kv.Value;
            lock (EsyNames) if (EsyNames.TryGetValue((long)from, out string n)) EsyNames[(long)a] = n;
        }
        return a;
    }

    /// <summary>Constructs an evaluation record: empty, or a copy of another one.</summary>
    internal static KQDBEva* KQDBEva_Construct(KQDBEva* a, KQRAB* rab, int f) => NewRec(a, (KQDBEva*)null, EvaReals);
    internal static KQDBEva* KQDBEva_Construct(KQDBEva* a, KQDBEva* b, int f) => NewRec(a, b, EvaReals);

    /// <summary>Constructs a nominal-point record: empty, or a copy of another one.</summary>
    internal static KQDBNPt* KQDBNPt_Construct(KQDBNPt* a, KQDataBase* dbs, int f) => NewRec(a, (KQDBNPt*)null, NPtReals);
    internal static KQDBNPt* KQDBNPt_Construct(KQDBNPt* a, KQDBNPt* b, int f)
    {
        NewRec(a, b, NPtReals);
        foreach (int dsc in NPtReals) *NPtField(a, dsc) = *NPtField(b, dsc);
        return a;
    }

    /// <summary>Where a point record keeps field dsc (X, Y, Z, I, J, K): its position and direction, at the offsets the pages read them; null for other fields.</summary>
    static double* NPtField(KQDBNPt* p, int dsc)
    {
        int i = Array.IndexOf(NPtReals, dsc);
        byte* px = (byte*)&p->Px;
        return i < 0 ? null : i < 3 ? &((KV3*)px)->x + i : &((KD3*)(px + sizeof(KV3)))->I + i - 3;
    }

    /// <summary>The field dsc of record d when it is a point's position or direction, else null (kept in DscValues).</summary>
    static double* RecField(KADscData* d, int dsc)
    {
        int[] l;
        lock (RecReals) RecReals.TryGetValue((long)d, out l);
        return l == NPtReals ? NPtField((KQDBNPt*)d, dsc) : null;
    }

    /// <summary>Sets and compares the evaluation symbol name of a record.</summary>
    internal static void EvaSetEsyName(KQBaseEva* e, KString* s) { lock (EsyNames) EsyNames[(long)e] = KStrings.Text(s); }
    internal static bool EvaEsyNameEquals(KQBaseEva* e, KString* s) { lock (EsyNames) return EsyNames.TryGetValue((long)e, out string n) && n == KStrings.Text(s); }

    /// <summary>The evaluation symbol name of a record into s (empty when it has none).</summary>
    internal static void EvaEsyName(KQBaseEva* e, KString* s) { string n; lock (EsyNames) EsyNames.TryGetValue((long)e, out n); KStrings.Set(s, n); }

    /// <summary>Number of descriptors of field type t in the record d, and the n-th of them (from 1).</summary>
    internal static uint DscCount(KADscData* d, FldType t) => (uint)DscList(d, t).Length;
    internal static int NthDsc(KADscData* d, FldType t, uint n) { int[] l = DscList(d, t); return n >= 1 && n <= l.Length ? l[n - 1] : 0; }

    static int[] DscList(KADscData* d, FldType t)
    {
        int[] l = null;
        if (t == FldType.RVal) lock (RecReals) RecReals.TryGetValue((long)d, out l);
        return l ?? RecordDscs(d, t);
    }
}
