// Stand-in for the native kernel: its part for the device engine, the DB XML texts and the string arrays
// (relational-DB export, statistics, prescripts). A string array keeps its count at +12, its capacity at +16
// and its 32-bit pointer to the 32-bit KString pointers at +24. An interpreter state keeps its errors in a
// list at +8 (32-bit pointer to the records, their count at +12) and its highest severity at +28.
using System;

internal unsafe partial class Module1
{
    /// <summary>Appends a copy of s to the string array a.</summary>
    internal static void StringArrayAdd(ay* a, KString* s)
    {
        byte* p = (byte*)a;
        uint n = *(uint*)(p + 12), cap = *(uint*)(p + 16);
        int* d = (int*)*(uint*)(p + 24);
        if (n == cap)
        {
            cap = cap == 0 ? 8 : cap * 2;
            int* nd = (int*)@new(cap * 4);
            for (uint i = 0; i < n; i++) nd[i] = d[i];
            delete(d);
            d = nd;
            *(uint*)(p + 24) = (uint)d;
            *(uint*)(p + 16) = cap;
        }
        KString* k = (KString*)@new((uint)sizeof(KString));
        KStrings.Assign(k, s);
        d[n] = (int)k;
        *(uint*)(p + 12) = n + 1;
    }

    /// <summary>Cuts the string array a down to n strings; returns the count.</summary>
    internal static uint StringArrayTruncate(ay* a, int n)
    {
        byte* p = (byte*)a;
        uint c = *(uint*)(p + 12);
        int* d = (int*)*(uint*)(p + 24);
        for (; c > (uint)n; c--)
        {
            KStrings.Clear((KString*)(uint)d[c - 1]);
            delete((void*)(uint)d[c - 1]);
        }
        *(uint*)(p + 12) = c;
        return c;
    }

    /// <summary>The XML text the DB keeps under the name's text ("" when there is none).</summary>
    internal static GSys.GSysString DBsXmlText(DBs.KQName* n)
    {
        GSys.GXmlElement x = GSys.GSysDllStatic.Static.DBsMgr.GetXml(KStrings.Text((KString*)((byte*)n + 12)), null);
        return new GSys.GSysString(x == null ? "" : x.XmlEle.OuterXml);
    }

    /// <summary>Clears the device engine's errors: nothing is left to redo.</summary>
    internal static void DmeClearErrors(KQDMEXeEng* e) => e->_Redo = false;

    /// <summary>
    /// Records an error in the state: a record (laid out by InitError) appended to the state's error
    /// list, and the state's severity raised to sv.
    /// </summary>
    internal static void StateAddError(KState* s, int ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac)
    {
        byte* p = (byte*)s;
        uint n = *(uint*)(p + 12);
        byte* d = (byte*)*(uint*)(p + 8);
        byte* nd = (byte*)@new((n + 1) * (uint)sizeof(KErro));
        System.Buffer.MemoryCopy(d, nd, n * sizeof(KErro), n * sizeof(KErro));
        delete(d);
        InitError((KErro*)(nd + n * sizeof(KErro)), ec, ep, sv, cl, fac);
        *(uint*)(p + 8) = (uint)nd;
        *(uint*)(p + 12) = n + 1;
        RaiseSeverity(s, sv);
    }

    internal static void StateAddError(KState* s, uint ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac) => StateAddError(s, (int)ec, ep, sv, cl, fac);

    /// <summary>Cuts the list a (records at +0, count at +4) down to n records; returns the count.</summary>
    internal static uint ListTruncate(be* a, uint n)
    {
        uint* c = (uint*)((byte*)a + 4);
        if (*c > n) *c = n;
        return *c;
    }

    internal static void ListTruncate(be* a, int n) => ListTruncate(a, (uint)n);
}
