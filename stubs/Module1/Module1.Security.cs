// Stand-in for the native kernel's security state and its password handling (the kernel is not here): the
// licence flag (the first int of the KQSecurity block: "not licensed" unless a test's own call sets it), the
// stored hash of the global password (kept by the DB manager under "GlobalPwd", so it holds from one start to
// the next; none is stored at first, there is no default password), and whether the password was given in
// this session. The start page's password buttons reach it through the page's actions: it sets the password
// dialog's current hash, shows the dialog on the window's thread and stores the new hash.
using Apl;
using GSys;

internal unsafe partial class Module1
{
    static string _GlobPwdHex;
    static bool _GlobPwdOk;

    /// <summary>The stored hash of the global password; empty when none is set.</summary>
    internal static string GlobPwdHex
    {
        get
        {
            if (_GlobPwdHex == null)
                _GlobPwdHex = GSysDllStatic.Static != null ? GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs("GlobalPwd") ?? "" : "";
            return _GlobPwdHex;
        }
        set
        {
            _GlobPwdHex = value ?? "";
            GSysDllStatic.Static.DBsMgr.SaveSysStringToDBs("GlobalPwd", _GlobPwdHex);
        }
    }

    internal static bool QuindosPrg(KQSecurity* s) => ((int*)s)[0] != 0;
    /// <summary>A global password is set.</summary>
    internal static bool GlobPwdLocked(KQSecurity* s) => GlobPwdHex.Length != 0;
    /// <summary>The global password was given (or set) in this session.</summary>
    internal static bool GlobPwdOk(KQSecurity* s) => _GlobPwdOk;

    /// <summary>
    /// Runs a password action the start page ended with: CreGblPwd sets the global password (the old
    /// one is asked for when one is set), EnaGblPwd switches the password protection: off only with
    /// the password, on at once. False when act is no password action. The page re-checks the
    /// passwords when it shows again.
    /// </summary>
    internal static bool StartPagePwdAction(GQStartPage.StartAction act)
    {
        GMW mw = GetMainWnd();
        string cur = GlobPwdHex;
        switch (act)
        {
            case GQStartPage.StartAction.CreGblPwd:
                if (AskPwd(mw, cur, cur.Length != 0 ? GQPassWordDialog.PwdAction.CheckAndModPwd : GQPassWordDialog.PwdAction.ModPwd))
                {
                    KString k = default(KString);
                    mw.PassWordDialog.GetNewPwdHex(&k);
                    GlobPwdHex = new string(k.pc);
                    _GlobPwdOk = true;
                }
                break;
            case GQStartPage.StartAction.EnaGblPwd:
                if (!GQStartPage.GlobalPwdProtEnabled)
                {
                    GQStartPage.GlobalPwdProtEnabled = true;
                    _GlobPwdOk = false;
                }
                else if (AskPwd(mw, cur, GQPassWordDialog.PwdAction.GetOldPwd))
                {
                    GQStartPage.GlobalPwdProtEnabled = false;
                    _GlobPwdOk = true;
                }
                break;
            default:
                return false;
        }
        mw.StartPage.VerifyPwds = true;
        return true;
    }

    /// <summary>Shows the password dialog for todo with the current hash cur; true when it ended with OK.</summary>
    static bool AskPwd(GMW mw, string cur, GQPassWordDialog.PwdAction todo)
    {
        mw.PassWordDialog.CurrentHexPwd = cur;
        return (System.Windows.Forms.DialogResult)mw.Invoke(new System.Func<System.Windows.Forms.DialogResult>(() => mw.ExecShowPwdDialog(todo)))
            == System.Windows.Forms.DialogResult.OK;
    }
}
