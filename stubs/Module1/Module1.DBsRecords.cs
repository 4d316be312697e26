// Stand-in for the native kernel: the DB object records of the kinds the object editor, the attribute page
// and the object browser open (element, workpiece, statement set, name queue, print, protocol, xpas and
// hierarchy records). A record is a zeroed block (low-heap; a hierarchy record's its wrapper allocates) holding
// its qualified name at +4 of its descriptor part (as GKQDBDscObj reads it); the descriptors of each kind are
// chosen here (not recovered from the kernel), their values are kept per record (DscValues) and, when the
// record is saved, per object in the unit, from where a load copies them back. The mask of a record lays out
// its fields one per line, each line headed by the field's code.
using System.Collections.Generic;
using DBs;

internal unsafe partial class Module1
{
    /// <summary>The int and real descriptors of each record kind.</summary>
    static readonly Dictionary<TypeId.QDaTy, int[][]> KindDscs = new Dictionary<TypeId.QDaTy, int[][]>
    {
        { TypeId.QDaTy.kuiQVEle, new[] { RecDscs(), RecDscs("X", "Y", "Z", "I", "J", "K", "R") } },
        { TypeId.QDaTy.kuiQVWkP, new[] { RecDscs(), RecDscs("T", "E") } },
        { TypeId.QDaTy.QDaTy_KQDBSta, new[] { RecDscs("N"), RecDscs() } },
        { TypeId.QDaTy.QDaTy_KQDBQue, new[] { RecDscs("N"), RecDscs() } },
        { TypeId.QDaTy.pris, new[] { RecDscs("N"), RecDscs("V") } },
        { TypeId.QDaTy.prots, new[] { RecDscs("N"), RecDscs() } },
        { TypeId.QDaTy.xpas, new[] { RecDscs("N"), RecDscs("V") } },
        { TypeId.QDaTy.kuiQVHrc, new[] { RecDscs("N"), RecDscs("V") } },
    };

    static int[] RecDscs(params string[] codes) => System.Array.ConvertAll(codes, c => c[0] * 256 + '$');

    /// <summary>The kind of each record, by the address of its descriptor part.</summary>
    static readonly Dictionary<long, TypeId.QDaTy> RecKinds = new Dictionary<long, TypeId.QDaTy>();

    /// <summary>The field values of the objects saved in the units, by unit, type and name.</summary>
    static readonly Dictionary<(DBsU, TypeId.QDaTy, string), Dictionary<int, double>> DBsFields =
        new Dictionary<(DBsU, TypeId.QDaTy, string), Dictionary<int, double>>();

    /// <summary>Constructs a record in its block of size bytes: its descriptor part at dsc, the name at dsc+4.</summary>
    static byte* NewDBRec(void* a, uint size, uint dsc, KQName* n)
    {
        NativeHeap.Zero((byte*)a, size);
        KStrings.CopyQName((KQName*)((byte*)a + dsc + 4), n);
        lock (RecKinds) RecKinds[(long)((byte*)a + dsc)] = GetDataType(n);
        return (byte*)a;
    }

    internal static KQDBEle* KQDBEle_Construct(KQDBEle* a, KIQNamBlk* n, int f) => (KQDBEle*)NewDBRec(a, 1128u, 712u, (KQName*)n);
    internal static KQDBWkP* KQDBWkP_Construct(KQDBWkP* a, KQName* n, int f) => (KQDBWkP*)NewDBRec(a, 292u, 12u, n);
    internal static KQDBQue* KQDBQue_Construct(KQDBQue* a, KIQNamBlk* n, int f) => (KQDBQue*)NewDBRec(a, 400u, 12u, (KQName*)n);
    internal static KQDBPri* KQDBPri_Construct(KQDBPri* a, KQName* n, int f) => (KQDBPri*)NewDBRec(a, 236u, 0u, n);
    internal static KQDBPrt* KQDBPrt_Construct(KQDBPrt* a, KQName* n, int f) => (KQDBPrt*)NewDBRec(a, 236u, 0u, n);
    internal static KQDBXPa* KQDBXPa_Construct(KQDBXPa* a, KQName* n, int f) => (KQDBXPa*)NewDBRec(a, 236u, 0u, n);

    /// <summary>The hierarchy record's constructor (a struct method of the Native assembly, which calls it
    /// through KQDBHrc.Make): set with the statics, so before any object is added and opened.</summary>
    static readonly KQDBHrc.Maker HrcMaker = KQDBHrc.Make = (a, n) => (KQDBHrc*)NewDBRec(a, 224u, 12u, (KQName*)n);

    /// <summary>The dialog page name of a DB object: "Dialog" and its data type (its unit and type kept).</summary>
    internal static void DBObjDialogName(KIQNamBlk* a, KQName* b)
    {
        KStrings.AssignQName(b, (KQName*)a);
        KStrings.Set((KString*)((byte*)b + 12), "Dialog" + GetDataType(b));
    }

    /// <summary>The descriptors of field type t of a DB object record; none for other records.</summary>
    static int[] RecordDscs(KADscData* d, FldType t)
    {
        TypeId.QDaTy k;
        int[][] l;
        lock (RecKinds) if (!RecKinds.TryGetValue((long)d, out k)) return new int[0];
        if (!KindDscs.TryGetValue(k, out l)) return new int[0];
        return t == FldType.UVal ? l[0] : t == FldType.RVal ? l[1] : new int[0];
    }

    /// <summary>Lays out the mask of the record d: its int fields, then its real fields, one per line.</summary>
    internal static void LoadRecordMask(KQDBMsk* m, KADscData* d)
    {
        var l = new List<int>(RecordDscs(d, FldType.UVal));
        l.AddRange(RecordDscs(d, FldType.RVal));
        KQDBMsk.Lay(m, l.ToArray());
    }

    /// <summary>The text of mask line l (from 1) into s: the code of the field on it; false past the last line.</summary>
    internal static bool MaskLineText(KQDBMsk* m, int l, KString* s)
    {
        int dsc = m->LoadCellDsc(l);
        if (dsc == 0) return false;
        KStrings.Set(s, (char)(dsc >> 8) + ":");
        return true;
    }

    /// <summary>Copies the record's field values into the unit's object (save) or the object's into the record (load).</summary>
    static void CopyFields(KQName* n, bool save)
    {
        long rec = (long)((byte*)n - 4);
        var key = (GetUsage(n), GetDataType(n), QNameText(n));
        lock (DscValues) lock (DBsFields)
        {
            Dictionary<int, double> f;
            if (save)
            {
                DBsFields[key] = f = new Dictionary<int, double>();
                foreach (var kv in DscValues)
                    if (kv.Key.Item1 == rec) f[kv.Key.Item2] = kv.Value;
            }
            else if (DBsFields.TryGetValue(key, out f))
                foreach (var kv in f) DscValues[(rec, kv.Key)] = kv.Value;
        }
    }
}
