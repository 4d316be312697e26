using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBs;
using GDef;
using GSys;
using Xunit;

namespace Apl.Tests
{
    /// <summary>Plays the user at a modal box: one step each time the box is shown; a showing with no step left cancels.</summary>
    static class User
    {
        public static int Showings;

        public static T At<T>(Form box, Func<T> show, params Action<Form>[] steps)
        {
            int shown = 0, done = 0;
            EventHandler vc = (s, e) => { if (box.Visible) shown++; };
            box.VisibleChanged += vc;
            Timer t = new Timer { Interval = 20 };
            t.Tick += (s, e) =>
            {
                if (shown <= done || !box.Visible) return;
                if (done < steps.Length) steps[done](box); else box.DialogResult = DialogResult.Cancel;
                done++;
            };
            t.Start();
            try { return show(); }
            finally { t.Stop(); t.Dispose(); box.VisibleChanged -= vc; Showings = shown; }
        }

        public static void Press(Form box, DialogResult which)
        {
            box.Controls.OfType<Button>().First(b => b.DialogResult == which).PerformClick();
        }

        /// <summary>A click on a control, as its window delivers it.</summary>
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(c, new object[] { EventArgs.Empty });
        }

        public static void Type(Form box, string text)
        {
            box.Controls.OfType<TextBox>().First().Text = text;
        }

        /// <summary>The main window object as the kernel's calls reach it, without building the window.</summary>
        public static GMW BareMainWnd()
        {
            GMW mw = (GMW)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GMW));
            GC.SuppressFinalize(mw);
            return mw;
        }
    }

    public class PassWordDialogTests
    {
        static string Hash(string s) { return new GSysByteArray().ToHashedHexString(s); }

        internal static Action<Form> Enter(params string[] pwds)
        {
            return box =>
            {
                MaskedTextBox[] t = box.Controls.OfType<MaskedTextBox>().ToArray();
                for (int i = 0; i < pwds.Length; i++) if (pwds[i] != null) t[i].Text = pwds[i];
                User.Press(box, DialogResult.OK);
            };
        }

        // Asked for the current password, a wrong one is refused (the dialog comes back)
        // and the right one is accepted.
        [Fact]
        public void WrongPasswordRefusedRightAccepted()
        {
            using (GQPassWordDialog d = new GQPassWordDialog())
            {
                d.CurrentHexPwd = Hash("Gate7");
                DialogResult r = User.At(d, () => d.ShowPwdDialog(GQPassWordDialog.PwdAction.GetOldPwd),
                    Enter("gate7"), Enter("Gate7"));
                Assert.Equal(DialogResult.OK, r);
                Assert.Equal(2, User.Showings);
            }
        }

        // Changing the password needs the old one and a matching confirmation; the new hash is
        // handed back. No stored password: an empty entry does not match; Cancel ends the loop.
        [Fact]
        public unsafe void ChangeNeedsOldAndConfirmation()
        {
            using (GQPassWordDialog d = new GQPassWordDialog())
            {
                d.CurrentHexPwd = Hash("old");
                DialogResult r = User.At(d, () => d.ShowPwdDialog(GQPassWordDialog.PwdAction.CheckAndModPwd),
                    Enter("bad", "new1", "new1"), Enter("old", "new1", "new2"), Enter("old", "new1", "new1"));
                Assert.Equal(DialogResult.OK, r);
                Assert.Equal(3, User.Showings);
                KString k = default(KString);
                d.GetNewPwdHex(&k);
                Assert.Equal(Hash("new1"), new string(k.pc));

                d.CurrentHexPwd = "";
                r = User.At(d, () => d.ShowPwdDialog(GQPassWordDialog.PwdAction.GetOldPwd), Enter(""));
                Assert.Equal(DialogResult.Cancel, r);
                Assert.Equal(2, User.Showings);
            }
        }
    }

    public class KernelDialogTests
    {
        static unsafe KString* K(string s)
        {
            KString* k = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
            Module1.GToKString(s, k);
            return k;
        }

        static unsafe string Text(KString* k) { return new string(k->pc); }

        const TypeId.QDaTy Txt = TypeId.QDaTy.QDaTy_String;

        // The kernel's yes/no question is true only for Yes; its text request hands back
        // the typed text, and a number request takes only a number.
        [Fact]
        public unsafe void KernelRequestsGetUsersAnswer()
        {
            KString* n = K("Probe"), t = K("Calibrate"), s = K(""), d = K("P1");
            using (GMsgBoxYesNo yn = new GMsgBoxYesNo())
            {
                Assert.True(User.At(yn, () => yn.ShowYes(DBsU.BBasDBs, Txt, n, 0, t, ErrSevCode.INFORM),
                    b => User.Press(b, DialogResult.Yes)));
                Assert.False(User.At(yn, () => yn.ShowYes(DBsU.BBasDBs, Txt, n, 0, t, ErrSevCode.INFORM),
                    b => User.Press(b, DialogResult.No)));
            }
            GMW mw = User.BareMainWnd();
            using (GQTextInputBox tb = new GQTextInputBox())
            {
                mw.MainTextInputBox = tb;
                string preset = null;
                Assert.True(User.At(tb, () => mw.ReqString(s, d, DBsU.BBasDBs, Txt, n, 0),
                    b => { preset = tb.IOText; User.Type(b, "P2"); User.Press(b, DialogResult.OK); }));
                Assert.Equal("P1", preset);
                Assert.Equal("P2", Text(s));

                double* v = (double*)NativeHeap.Alloc(8);
                *v = 1.0;
                Assert.True(User.At(tb, () => mw.ReqR8Value(v, 2.5, DBsU.BBasDBs, Txt, n, 0),
                    b => { preset = tb.IOText; User.Type(b, "-0.125"); User.Press(b, DialogResult.OK); }));
                Assert.Equal("2.5", preset);
                Assert.Equal(-0.125, *v);
                Assert.False(User.At(tb, () => mw.ReqR8Value(v, 2.5, DBsU.BBasDBs, Txt, n, 0),
                    b => { User.Type(b, "abc"); User.Press(b, DialogResult.OK); }));
                Assert.False(User.At(tb, () => mw.ReqR8Value(v, 2.5, DBsU.BBasDBs, Txt, n, 0),
                    b => { User.Type(b, "7"); User.Press(b, DialogResult.Cancel); }));
                Assert.Equal(-0.125, *v);
            }
        }

        // The kernel's name request replaces the name part of the qualified name on OK only.
        [Fact]
        public unsafe void NameRequestReplacesNameOnOk()
        {
            KQName* q = Module1.ConstructKQName((KQName*)NativeHeap.Alloc(100), 1);
            KString* kn = (KString*)((byte*)q + 12);
            Module1.GToKString("CIR1", kn);
            GMW mw = User.BareMainWnd();
            using (GQNameInputBox nb = new GQNameInputBox())
            {
                mw.MainNameInputBox = nb;
                Assert.False(User.At(nb, () => mw.GetNameFromUser(q, 0), b => { User.Type(b, "CIR2"); User.Press(b, DialogResult.Cancel); }));
                Assert.Equal("CIR1", new string(kn->pc));
                Assert.True(User.At(nb, () => mw.GetNameFromUser(q, 0), b => { User.Type(b, "CIR2"); User.Press(b, DialogResult.OK); }));
                Assert.Equal("CIR2", new string(kn->pc));
            }
        }
    }

    public class BugReportPageTests
    {
        const string Xml = "<Root><Dialog><TabLabel>BugReport</TabLabel>" +
            "<Button DsgName=\"Send\"><Text>Send</Text><BindTo Name=\"SendMail\"><ToExecute>REPORT/MAIL</ToExecute></BindTo></Button>" +
            "</Dialog></Root>";

        // A button of the bug-report page named after an action ends the page: the
        // waiting caller gets that action and the command to execute.
        [Fact]
        public unsafe void ButtonEndsPageWithActionAndCommand()
        {
            AplStatics.Start();
            GQBugReportPage page = new GQBugReportPage(Xml);
            using (GSysTabPage tab = new GSysTabPage(page))
            {
                page.UseDialogInfo("<DialogInfo/>");
                page.DisableExit = true;
                tab.Suspend();
                User.Click((Control)page.FindNamedControl("Send"));
                Assert.Same(page, page.WaitForContinue());
                Assert.Equal(GQBugReportPage.BugReportAction.SendMail, page.TerminatingAction);
                Assert.False(page.DisableExit);
                KString* k = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
                Assert.True(page.CommandToExecute(k));
                Assert.Equal("REPORT/MAIL", new string(k->pc));
            }
        }
    }

    public class StatusStripTests
    {
        // The main window's status strip carries the coordinate-system and tool
        // selectors under their panel names; enabling them switches both, the CSY switch only its box.
        [Fact]
        public void StripSelectorsFollowEnableSwitches()
        {
            AplStatics.Start();
            using (GStatusStrip st = new GStatusStrip())
            {
                ToolStripComboBox csy = (GCSYToolStripComboBox)st.Items["Csy"];
                ToolStripComboBox tool = (GPRBToolStripComboBox)st.Items["Tool"];
                Assert.Equal("No Tool Is Active", tool.Text);
                st.EnableCsyAndPrbBox = true;
                Assert.True(csy.ComboBox.Enabled && tool.ComboBox.Enabled);
                st.EnableCsyBox = false;
                Assert.False(csy.ComboBox.Enabled);
                Assert.True(tool.ComboBox.Enabled);
                st.EnableCsyAndPrbBox = false;
                Assert.False(st.EnableCsyAndPrbBox || csy.ComboBox.Enabled || tool.ComboBox.Enabled);
            }
        }

        // The strip's stop button: the stop is passed on as an abort and interrupts the interpreter
        // only while the kernel allows stopping; the interrupt button queues a click for the kernel.
        [Fact]
        public unsafe void StopAndInterruptReachKernel()
        {
            KSys* sys = Module1.Sys();
            GMW mw = User.BareMainWnd();
            try
            {
                *((byte*)sys + 110) = 1;
                sys->enaUsrStop = 0;
                mw.StopIpExecution();
                Assert.Equal(0, sys->enaUsrAbort);
                Assert.False(GQIpXE.UsrInteruptFlagSet());
                sys->enaUsrStop = 1;
                mw.StopIpExecution();
                Assert.Equal(1, sys->enaUsrAbort);
                Assert.True(GQIpXE.UsrInteruptFlagSet());
                mw.QueueIrpButtonClickEvent();
                Assert.Equal(1, sys->IrpButtonClick);
            }
            finally
            {
                GQIpXE.ClearUsrInteruptFlag();
                sys->enaUsrStop = sys->enaUsrAbort = sys->IrpButtonClick = 0;
                *((byte*)sys + 110) = 0;
            }
        }
    }

    /// <summary>A bare GSys main window that keeps its layouts through the layout helper, as GMW does.</summary>
    public class LyoWnd : GMainWindow
    {
        public GQMainFormLyo Lyo;
        public LyoWnd()
        {
            InitInst();
            MainStatusStrip = new GStatusStrip();
            Lyo = new GQMainFormLyo(this);
        }
        public override GSysMainWindow SysMainWnd { get { return this; } }
        public override void SetContextTlB() { }
        public override void StopIpExecution() { }
        public override void QueueIrpButtonClickEvent() { }
        protected override bool SaveLayout(int tosave) { return Lyo.SaveLayout(tosave); }
        protected override int RestoreLayout(int which) { return Lyo.RestoreLayout(which); }
    }

    public class LayoutTests
    {
        static string State(bool right, bool dialog)
        {
            return "<Form><PPXplorer Visible=\"No\"/><MainW Visible=\"Yes\"/><DBXplorer Visible=\"Yes\"/>" +
                "<LeftW Visible=\"Yes\"/><RightW Visible=\"" + (right ? "Yes" : "No") + "\"/><PropsW Visible=\"No\"/>" +
                "<DialogW Visible=\"" + (dialog ? "Yes" : "No") + "\"/></Form>";
        }

        // A standard layout saved from the window comes back when it is restored; a named
        // configuration copied to a standard layout restores the same way.
        [Fact]
        public unsafe void SavedLayoutComesBack()
        {
            AplStatics.Start();
            using (LyoWnd w = new LyoWnd())
            {
                w.CreateControl();
                w.StateFromXmlString(new GSysString(State(false, true)));
                int saved = w.GetVisibility();
                Assert.True(w.Lyo.SaveLayout(71));
                w.StateFromXmlString(new GSysString(State(true, false)));
                Assert.NotEqual(saved, w.GetVisibility());
                Assert.Equal(saved, w.Lyo.RestoreLayout(71));
                Assert.Equal(saved, w.GetVisibility());
            }
            File.Delete(Path.Combine(GDBsMgr.DataDir, "Layout71.txt"));
        }

        // A named configuration saved from the window can be made a standard layout; an unknown
        // name cannot. A layout with nothing stored gives its modified bits, else the standard ones.
        [Fact]
        public unsafe void ConfigurationBecomesStandardLayout()
        {
            AplStatics.Start();
            KQName* name = Module1.ConstructKQName((KQName*)NativeHeap.Alloc(100), 1);
            using (LyoWnd w = new LyoWnd())
            {
                w.CreateControl();
                w.StateFromXmlString(new GSysString(State(true, true)));
                int saved = w.GetVisibility();
                Assert.False(w.Lyo.CopyToStandardLayout(name, 72));
                Module1.GToKString("AplTestCnf", (KString*)((byte*)name + 12));
                Assert.True(w.Lyo.SaveConfigInDB(name));
                Assert.True(w.Lyo.CopyToStandardLayout(name, 72));
                w.StateFromXmlString(new GSysString(State(false, false)));
                Assert.Equal(saved, w.Lyo.RestoreLayout(72));
                Assert.Equal(GQMainFormLyo.StandardBits, w.Lyo.RestoreLayout(73));
                w.Lyo.ModifyStandardLayout(73, 6);
                Assert.Equal(6, w.Lyo.RestoreLayout(73));
            }
            File.Delete(Path.Combine(GDBsMgr.DataDir, "Layout72.txt"));
            File.Delete(Path.Combine(GDBsMgr.DataDir, "AplTestCnf.txt"));
        }
    }

    public class LogTests
    {
        static unsafe KErro* Report(int sev, int code)
        {
            KErro* e = (KErro*)NativeHeap.Alloc((uint)sizeof(KErro));
            e->evr = sev;
            e->errcd = code;
            return e;
        }

        // A kernel error report becomes an error-log entry naming the report and its
        // facility; the error log view, typed as the main UI sets it up, saves it as a text line.
        [Fact]
        public unsafe void KernelErrorReachesErrorLogText()
        {
            AplStatics.Start();
            KString* nam = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
            Module1.GToKString("PRB_NOT_FOUND", nam);
            GQErrorLogItm itm = new GQErrorLogItm(Facility.USER, nam, Report(3, 0));
            Assert.Equal("PRB_NOT_FOUND - User error 3", itm.Emsg);
            string fna = Path.Combine(Path.GetTempPath(), "apl-errorlog.txt");
            using (GLogView log = new GLogView(null))
            {
                log.TypeOfItems = typeof(GErrorLogItem);
                log.AddItem(itm, true);
                log.SaveAsText(fna);
            }
            Assert.Contains("PRB_NOT_FOUND - User error 3", File.ReadAllLines(fna).Last());
            File.Delete(fna);
        }

        // An application report is the application's own only with the facility's code, else a
        // state report under its name; device reports carry no name. Before the main UI has its
        // logs, trace entries and interpreter trace lines are dropped.
        [Fact]
        public unsafe void ReportsByFacilityAndTraceBeforeLogs()
        {
            KString* nam = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
            Module1.GToKString("IP_STATE", nam);
            Assert.Equal("Application error 4", new GQErrorLogItm(Facility.APPLICATION, nam, Report(4, (int)Facility.APPLICATION)).Emsg);
            Assert.Equal("IP_STATE - State error 4", new GQErrorLogItm(Facility.APPLICATION, nam, Report(4, 1)).Emsg);
            Assert.Equal("Device error 2", new GQErrorLogItm(Facility.DATABASE, nam, Report(2, 0)).Emsg);
            Assert.False(GQInfoLogItm.TraceInfo(LogEnums.INFO_, new GSysString("Start"), new GSysString("ready")));
            Assert.False(new GQMainIpXE().AddKTraceLine(nam));
        }
    }
}
