// Stand-in for the native kernel functions of 008's Module1 for the command buffers and statements:
// a statement block as GKQStatement reads it (descriptor part at +4, base part at +12, type at +16, symbol at
// +20, text at +276); a statement is NAME or NAME(arg,...), a line that is blank or starts with '!' is a
// comment, an argument with '=' makes it a statement with keywords; field 1 is the name, field n+1 the n-th
// argument, found from the text each time. DB string buffers keep their lines in memory. Interpreter event
// flags are kept per interpreter state until its wait takes them. The addresses of the lines a buffer holds
// (first, last, this) lie in its block, set by the kernel. Of the interpreter hand-over: a copied
// record block, the command-line range each interpreter hands over, and the command lines queued for an auxiliary
// interpreter; with no interpreter here, running them writes each line to the info text.
using System.Collections.Generic;
using DBs;

internal unsafe partial class Module1
{
    const int StmSize = 336, StmType = 16, StmText = 276;

    static KString* StmKText(byte* stm) => (KString*)(stm + StmText);

    /// <summary>Begin (0-based) and end (1-based, inclusive) columns of the fields of a statement line.</summary>
    static List<(int b, int e)> StmFields(string s)
    {
        var f = new List<(int, int)>();
        int i = 0;
        while (i < s.Length && s[i] == ' ') i++;
        int b = i;
        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
        if (i == b) return f;
        f.Add((b, i));
        if (i >= s.Length || s[i] != '(') return f;
        for (int a = ++i; i < s.Length; i++)
            if (s[i] == ',' || s[i] == ')')
            {
                f.Add((a, i));
                a = i + 1;
                if (s[i] == ')') break;
            }
        return f;
    }

    static KBaseStatement.StatemntType StmParse(string s)
    {
        string t = s.Trim();
        if (t.Length == 0 || t[0] == '!') return KBaseStatement.StatemntType.kTsComment;
        var f = StmFields(s);
        bool args = f.Count > 0 && f[0].e < s.Length && s[f[0].e] == '(';
        if (f.Count == 0 || (args ? !t.EndsWith(")") : t.Length != f[0].e - f[0].b)) return KBaseStatement.StatemntType.kTsUnknown;
        return s.IndexOf('=') >= 0 ? KBaseStatement.StatemntType.kTsKwkOParm : KBaseStatement.StatemntType.kTsKwkOData;
    }

    /// <summary>Constructs a statement in its block, with the given text or empty, and parses it.</summary>
    internal static KQDscStatement* StatementConstruct(KQDscStatement* a, KString* s, int f)
    {
        StatementConstruct(a, f);
        KStrings.Assign(StmKText((byte*)a), s);
        StatementParse(a, 0);
        return a;
    }

    internal static KQDscStatement* StatementConstruct(KQDscStatement* a, int f)
    {
        NativeHeap.Zero((byte*)a, StmSize);
        *(int*)((byte*)a + StmType) = (int)KBaseStatement.StatemntType.kTsComment;
        return a;
    }

    /// <summary>Parses the statement's text: sets its type; false for a line that is no statement.</summary>
    internal static bool StatementParse(KQDscStatement* a, int f)
    {
        var t = StmParse(KStrings.Text(StmKText((byte*)a)));
        *(int*)((byte*)a + StmType) = (int)t;
        return t != KBaseStatement.StatemntType.kTsUnknown;
    }

    static (int b, int e) StmField(byte* stm, uint n)
    {
        var f = StmFields(KStrings.Text(StmKText(stm)));
        return n >= 1 && n <= f.Count ? f[(int)n - 1] : (0, 0);
    }

    /// <summary>Column before field n's first; its last column (0 when there is no field n); its length.</summary>
    internal static int StatementFieldBegin(KBaseStatement* h, uint n) => StmField((byte*)h - 12, n).b;
    internal static int StatementFieldEnd(KBaseStatement* h, uint n) => StmField((byte*)h - 12, n).e;
    internal static uint StatementFieldLength(KBaseStatement* h, uint n) { var f = StmField((byte*)h - 12, n); return (uint)(f.e - f.b); }

    /// <summary>The text of field n; false when there is none.</summary>
    internal static bool StatementFieldText(KDscStatement* d, uint n, KString* s)
    {
        byte* stm = (byte*)d - 4;
        var f = StmField(stm, n);
        if (f.e == 0) return false;
        KStrings.Set(s, (byte*)StmKText(stm)->c_Text + f.b, (uint)(f.e - f.b));
        return true;
    }

    internal static bool StatementFieldText(KDscStatement* d, int n, KString* s) => StatementFieldText(d, (uint)n, s);

    /// <summary>Removes the character left or right of cursor position p (0-based); returns the new position.</summary>
    internal static uint StatementDeleteChar(KDscStatement* d, uint p, bool left)
    {
        KString* k = StmKText((byte*)d - 4);
        uint c = left ? p : p + 1;
        if (c < 1 || c > k->c_CurSize) return p;
        KStrings.Splice(k, c, c, null, 0);
        return left ? p - 1 : p;
    }

    /// <summary>The lines of the DB string buffers (the command buffers) by buffer and DB address.</summary>
    static readonly Dictionary<(long, uint), string> DBStrLines = new Dictionary<(long, uint), string>();

    /// <summary>A buffer's record addresses (RAB) start at +92: access index +8 (-1 before the first), first +12, last +16, this +20.</summary>
    const int StrRAB = 92, RABIdx = 2, RABFrs = 3, RABLst = 4, RABThs = 5;

    /// <summary>Writes line s at address adr of buffer b.</summary>
    internal static void DBStrWriteLine(KQDBStr* b, uint adr, KString* s, bool bs)
    {
        lock (DBStrLines) DBStrLines[((long)b, adr)] = KStrings.Text(s);
    }

    /// <summary>Sets the addresses of the lines buffer b holds: first to last, this one current, before the first to read.</summary>
    internal static void DBStrSetAddresses(KQDBSqO* b, KQDataBase* dbs, uint frs, uint lst, uint ths)
    {
        int* r = (int*)((byte*)b + StrRAB);
        r[RABIdx] = -1;
        r[RABFrs] = (int)frs;
        r[RABLst] = (int)lst;
        r[RABThs] = (int)ths;
    }

    /// <summary>Steps the RAB to its next address (the first after AccFirst); false past the last or when empty.</summary>
    internal static bool RabNext(KQRAB* rab)
    {
        int* r = (int*)rab;
        int i = r[RABIdx] + 1;
        if (r[RABFrs] <= 0 || r[RABFrs] + i > r[RABLst]) return false;
        r[RABIdx] = i;
        r[RABThs] = r[RABFrs] + i;
        return true;
    }

    /// <summary>Reads the line at the buffer's current address into s (empty where none was written).</summary>
    internal static void DBStrReadLine(KQDBStr* b, KString* s, bool bs)
    {
        string t;
        lock (DBStrLines) DBStrLines.TryGetValue(((long)b, (uint)((int*)((byte*)b + StrRAB))[RABThs]), out t);
        KStrings.Set(s, t);
    }

    /// <summary>Constructs a RAB in block a as a copy of rab (empty for none).</summary>
    internal static KQRAB* RabConstruct(KQRAB* a, KQRAB* rab, int f)
    {
        if (rab == null) NativeHeap.Zero((byte*)a, (uint)sizeof(KQRAB));
        else *a = *rab;
        return a;
    }

    /// <summary>The command-line range (first, last, this) each interpreter last handed over, by its record block and unit.</summary>
    internal static readonly Dictionary<long, (DBsU u, int frs, int lst, int ths)> IpCmdRanges = new Dictionary<long, (DBsU, int, int, int)>();

    /// <summary>Takes over the interpreter's command-line range (first, last, this at rab) for unit u.</summary>
    internal static void IpSetCmdRange(Cq_rab* rab, DBsU u)
    {
        int* r = (int*)rab;
        lock (IpCmdRanges) IpCmdRanges[(long)rab] = (u, r[0], r[1], r[2]);
    }

    /// <summary>The command lines queued for an auxiliary interpreter and not yet run, by interpreter state.</summary>
    internal static readonly Dictionary<long, List<string>> IpCmdLines = new Dictionary<long, List<string>>();

    /// <summary>Queues command line s for the interpreter whose state is ips; 0 (no error).</summary>
    internal static int IpStrp(KQBaseIpState* ips, KString* s)
    {
        lock (IpCmdLines)
        {
            List<string> l;
            if (!IpCmdLines.TryGetValue((long)ips, out l)) IpCmdLines[(long)ips] = l = new List<string>();
            l.Add(KStrings.Text(s));
        }
        return 0;
    }

    /// <summary>
    /// Runs the lines queued for ips: there is no interpreter, so each line taken goes to the info text, as the main
    /// loop's stand-in does with an entered line; the final state is 0.
    /// </summary>
    internal static int IpRunAux(KQBaseIpState* ips)
    {
        List<string> l;
        lock (IpCmdLines) { if (IpCmdLines.TryGetValue((long)ips, out l)) IpCmdLines.Remove((long)ips); }
        if (l != null && Apl.GQ6Static.UIs != null && GetMainUI() != null)
            foreach (string t in l)
            {
                KString k = default(KString);
                KStrings.Set(&k, t);
                ApnToKInfoText(&k);
                KStrings.Clear(&k);
            }
        return 0;
    }

    /// <summary>The event flags set and not yet taken, by interpreter state.</summary>
    static readonly HashSet<(long, int)> IpEventFlags = new HashSet<(long, int)>();

    /// <summary>Sets event flag evf of the interpreter whose state is ips (timers and file watchers signal it).</summary>
    internal static void IpSetEventFlag(KQBaseIpState* ips, int evf)
    {
        lock (IpEventFlags) { IpEventFlags.Add(((long)ips, evf)); System.Threading.Monitor.PulseAll(IpEventFlags); }
    }

    /// <summary>The interpreter's wait for event flag evf: takes the flag once set; false when ms pass first.</summary>
    internal static bool IpWaitEventFlag(KQBaseIpState* ips, int evf, int ms)
    {
        var end = System.DateTime.UtcNow.AddMilliseconds(ms);
        lock (IpEventFlags)
        {
            while (!IpEventFlags.Remove(((long)ips, evf)))
            {
                int left = (int)(end - System.DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0 || !System.Threading.Monitor.Wait(IpEventFlags, left)) return IpEventFlags.Remove(((long)ips, evf));
            }
            return true;
        }
    }
}
