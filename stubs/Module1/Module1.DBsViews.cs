// Kernel stand-in's part for the DB trees, the wildcard search and the DB objects: each unit's
// objects are kept in memory by data type and name, listed in name order; a DB object record holds its qualified
// name at +4 (as GKQDBDscObj reads it) and is loaded when that name is held (with the field values saved with it),
// saved by holding it with the record's field values.
using System.Collections.Generic;
using DBs;

internal unsafe partial class Module1
{
    static readonly SortedDictionary<(DBsU, TypeId.QDaTy), SortedSet<string>> DBsObjects =
        new SortedDictionary<(DBsU, TypeId.QDaTy), SortedSet<string>>();

    /// <summary>Holds an object named name of type t in unit u; false when it was held already.</summary>
    internal static bool DBsAddObject(DBsU u, TypeId.QDaTy t, string name)
    {
        lock (DBsObjects)
        {
            SortedSet<string> s;
            if (!DBsObjects.TryGetValue((u, t), out s)) DBsObjects[(u, t)] = s = new SortedSet<string>(System.StringComparer.Ordinal);
            return s.Add(name);
        }
    }

    /// <summary>Deletes the object; a type without objects is no longer listed.</summary>
    internal static bool DBsDeleteObject(DBsU u, TypeId.QDaTy t, string name)
    {
        lock (DBsObjects)
        {
            SortedSet<string> s;
            if (!DBsObjects.TryGetValue((u, t), out s) || !s.Remove(name)) return false;
            if (s.Count == 0) DBsObjects.Remove((u, t));
            lock (DBsFields) DBsFields.Remove((u, t, name));
            return true;
        }
    }

    static List<string> DBsNames(DBsU u, TypeId.QDaTy t)
    {
        lock (DBsObjects)
        {
            SortedSet<string> s;
            return DBsObjects.TryGetValue((u, t), out s) ? new List<string>(s) : new List<string>();
        }
    }

    /// <summary>The idx-th (from 0) data type that has objects in unit u, into t; false past the last.</summary>
    internal static bool DBsTypeAt(DBsU u, int idx, TypeId.QDaTy* t)
    {
        lock (DBsObjects)
            foreach (var k in DBsObjects.Keys)
                if (k.Item1 == u && idx-- == 0) { *t = k.Item2; return true; }
        return false;
    }

    /// <summary>The idx-th (from 0) name of type t in unit u, into name; false past the last.</summary>
    internal static bool DBsNameAt(DBsU u, TypeId.QDaTy t, int idx, KName* name)
    {
        List<string> l = DBsNames(u, t);
        if (idx < 0 || idx >= l.Count) return false;
        KStrings.Set((KString*)name, l[idx]);
        return true;
    }
}

internal unsafe partial class Module1
{
    /// <summary>Constructs a statement-set object record for the qualified name n: the name is kept at +4.</summary>
    internal static KQDBSta* KQDBSta_Construct(KQDBSta* a, KQName* n, int f) => (KQDBSta*)NewDBRec(a, 236u, 0u, n);

    static string QNameText(KQName* n) => KStrings.Text((KString*)((byte*)n + 12));

    /// <summary>Reads the DB object's data from its data base; false when the unit holds no object of its name.</summary>
    internal static bool DBObjLoad(KQDBObj* obj)
    {
        KQName* n = (KQName*)obj;
        if (!DBsNames(GetUsage(n), GetDataType(n)).Contains(QNameText(n))) return false;
        CopyFields(n, false);
        return true;
    }

    /// <summary>Writes the DB object into its data base: the unit holds it from now on.</summary>
    internal static bool DBObjSave(KQDBObj* obj)
    {
        KQName* n = (KQName*)obj;
        DBsAddObject(GetUsage(n), GetDataType(n), QNameText(n));
        CopyFields(n, true);
        return true;
    }
}
