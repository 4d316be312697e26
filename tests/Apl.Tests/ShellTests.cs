using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    /// <summary>
    /// A main window of its own (not shown) that Module1 reaches while a shell test runs, so the
    /// test's layouts and pages leave the window the other tests share as it was.
    /// </summary>
    internal class OwnWnd : GMainUI, IDisposable
    {
        GMW _mw;
        GMainUI _ui;
        GCad.GCadEventDispatcher _cad;
        public override GMW MainWnd { get { return _mw; } }

        public static OwnWnd Use()
        {
            AplWnd.Get();
            OwnWnd o = (OwnWnd)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(OwnWnd));
            o._ui = GQ6Static.UIs.MainUI;
            o._cad = GCad.GCadStatic.CadEvntDispatcher;
            o._mw = new GMW();
            o._mw.CreateControl();
            GQ6Static.UIs.MainUI = o;
            GQ6Static.UIs.MainUIForm = o._mw;
            return o;
        }

        public void Dispose()
        {
            GQ6Static.UIs.MainUI = _ui;
            GQ6Static.UIs.MainUIForm = _ui.MainWnd;
            GCad.GCadStatic.CadEvntDispatcher = _cad;
            _mw.Dispose();
        }
    }

    [Collection("AplWnd")]
    public class ShellTests
    {
        static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
        }


        // The kernel's bug-report page comes with its action buttons from the shipped page data.
        [Fact]
        public void BugReportPageShowsItsButtons()
        {
            using (OwnWnd ui = OwnWnd.Use())
            {
                ui.ShowBugReportPage();
                foreach (string act in new[] { "EditComment", "AttachFile", "SendMail", "EnterQuindos" })
                    Assert.IsAssignableFrom<Button>(ui.MainWnd.BugReportPage.FindNamedControl(act));
            }
        }

        // Clicks on the status strip's stop and interrupt labels reach the kernel; a
        // click on its wait label ends the kernel's any-key wait.
        [Fact]
        public unsafe void StripLabelsReachKernel()
        {
            OwnWnd ui = OwnWnd.Use();
            GMW mw = ui.MainWnd;
            GSysStatusStrip st = mw.MainStatusStrip;
            KSys* sys = Module1.Sys();
            try
            {
                sys->enaUsrStop = 1;
                st.Items["StopIcon"].PerformClick();
                Assert.Equal(1, sys->enaUsrAbort);
                st.Items["IrpIcon"].PerformClick();
                Assert.Equal(1, sys->IrpButtonClick);
                DialogResult r = DialogResult.None;
                Thread k = new Thread(() => r = mw.ShowPressKeyForm()) { IsBackground = true };
                k.Start();
                for (int i = 0; i < 1000 && !st.Waiting(); i++) Pump(10);
                st.Items["Wait"].PerformClick();
                for (int i = 0; i < 1000 && !k.Join(10); i++) Application.DoEvents();
                Assert.False(k.IsAlive);
                Assert.Equal(DialogResult.Yes, r);
            }
            finally
            {
                GQIpXE.ClearUsrInteruptFlag();
                sys->enaUsrStop = sys->enaUsrAbort = sys->IrpButtonClick = 0;
                ui.Dispose();
            }
        }

        // A menu of the layout XML keeps all its items.
        [Fact]
        public void LayoutMenuKeepsEveryItem()
        {
            AplStatics.Start();
            using (LyoWnd w = new LyoWnd())
            {
                w.StateFromXmlString(new GSysString("<Form><MainMenu><MenuItem DsgName=\"Edit\"><Text>Edit</Text>" +
                    "<MenuItem DsgName=\"Cut\" Action=\"Cut\"><Text>Cut</Text></MenuItem>" +
                    "<MenuItem DsgName=\"Copy\" Action=\"Copy\"><Text>Copy</Text></MenuItem></MenuItem></MainMenu></Form>"));
                Menu edit = w.MainMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Edit");
                Assert.Equal(new[] { "Cut", "Copy" }, edit.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            }
        }

        // The saved main-window state restores the containers shown when it was saved.
        [Fact]
        public void SavedMainStateRestoresContainers()
        {
            GDBsMgr db = (GDBsMgr)GSysDllStatic.Static.DBsMgr;
            string stored = db.LoadSysStringFromDBs("MainUIState");
            using (OwnWnd ui = OwnWnd.Use())
            {
                GMW mw = ui.MainWnd;
                try
                {
                    mw.StateFromXmlString(new GSysString(stored));
                    int shown = mw.GetVisibility();
                    ui.SaveMainUIState();
                    mw.StateFromXmlString(new GSysString("<Form><PPXplorer Visible=\"No\"/><RightW Visible=\"No\"/></Form>"));
                    Assert.NotEqual(shown, mw.GetVisibility());
                    mw.StateFromXmlString(new GSysString(db.LoadSysStringFromDBs("MainUIState")));
                    Assert.Equal(shown, mw.GetVisibility());
                }
                finally { db.SaveSysStringToDBs("MainUIState", stored); }
            }
        }

        /// <summary>
        /// A click on a start-page button, then the kernel's part: the page's action (answering the
        /// password dialog with steps) and the page shown again.
        /// </summary>
        static bool Press(GMW mw, string button, params Action<Form>[] steps)
        {
            User.Click(mw.StartPage.FindNamedControl(button));
            bool done = User.At(mw.PassWordDialog, () => Module1.StartPagePwdAction(mw.StartPage.TerminatingAction), steps);
            Module1.GetMainUI().ShowStartPage();
            return done;
        }

        // A password set through the start page's button is stored; with
        // the protection switched on, the page shows it while it is up and the gate refuses; the
        // protection goes off only with the right password, then the gate lets the user in.
        [Fact]
        public void StartPagePasswordGuardsEnter()
        {
            OwnWnd ui = OwnWnd.Use();
            GMW mw = ui.MainWnd;
            bool prot = GQStartPage.GlobalPwdProtEnabled;
            try
            {
                ui.ShowStartPage();
                Control lck = mw.StartPage.FindNamedControl("EnaGblPwd");
                Assert.True(Press(mw, "CreGblPwd", PassWordDialogTests.Enter(null, "pw7", "pw7")));
                Assert.Equal(new GSysByteArray().ToHashedHexString("pw7"), Module1.GlobPwdHex);
                GQStartPage.GlobalPwdProtEnabled = false;
                Assert.True(Press(mw, "EnaGblPwd"));
                Assert.Equal(0, User.Showings);
                Pump(700);
                Assert.Equal(Color.Yellow, lck.BackColor);
                Assert.True(GQStartPage.EnterPage());
                Assert.True(Press(mw, "EnaGblPwd", PassWordDialogTests.Enter("pw8"), PassWordDialogTests.Enter("pw7")));
                Assert.Equal(2, User.Showings);
                Pump(700);
                Assert.Equal(Color.LimeGreen, lck.BackColor);
                Assert.False(GQStartPage.EnterPage());
            }
            finally
            {
                Module1.GlobPwdHex = "";
                File.Delete(Path.Combine(GDBsMgr.DataDir, "GlobalPwd.txt"));
                GQStartPage.GlobalPwdProtEnabled = prot;
                ui.Dispose();
            }
        }
    }
}
