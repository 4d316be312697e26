using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Apl;
using Microsoft.Win32;
using ValteTec;
using Xunit;

namespace Start.Tests
{
    public class StartTests
    {
        static bool Shows(Control c, string s)
        {
            if (c is TextBoxBase && c.Text.Contains(s)) return true;
            foreach (Control k in c.Controls) if (Shows(k, s)) return true;
            return false;
        }

        /// <summary>Chooses the environment name in the open environment chooser, as a double-click does.</summary>
        static void Choose(string name)
        {
            StartForm sf = null;
            for (int i = 0; i < 300 && sf == null; i++)
            {
                Thread.Sleep(100);
                foreach (Form f in Application.OpenForms) if (f is StartForm && f.Visible) sf = (StartForm)f;
            }
            Assert.NotNull(sf);
            sf.Invoke(new MethodInvoker(() =>
            {
                ListView lv = (ListView)sf.Controls.Find("lvEnv", true)[0];
                foreach (ListViewItem item in lv.Items) item.Selected = item.Text == name;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lv, new object[] { EventArgs.Empty });
            }));
        }

        // The program's Main (on its STA thread) shows the environment
        // chooser, then the start opens the main window with its pages and the start page, which checks
        // the machine state while it is up; its Enter button lets the user in with the focus on the
        // command buffer, a line entered there shows in it and reaches the kernel stand-in (which shows
        // it in the info box), and closing the window quits the interpreter and ends Main with 0.
        [Fact]
        public void StartShowsMainWindowAndClosingEndsIt()
        {
            string env = "T" + Guid.NewGuid().ToString("N");
            string regPath = new EnvCollection().RegPathEnv;
            new QDSEnvironment(regPath, env).MachineType = "RMT";
            try { Start(env); }
            finally { Registry.CurrentUser.DeleteSubKeyTree(regPath + "\\" + env, false); }
        }

        static void Start(string env)
        {
            int rc = -1;
            Thread k = new Thread(() => rc = (int)typeof(KernelStart).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            k.SetApartmentState(ApartmentState.STA);
            k.Start();
            Choose(env);
            Assert.True(KernelStart.Started.WaitOne(60000));
            GMW mw = Module1.GetMainWnd();
            Assert.NotNull(mw.MainLSE);
            Assert.NotNull(mw.MainCmdTree);
            Assert.NotNull(mw.MainDBsSearch);
            Assert.NotNull(mw.MainInfoBox);
            Assert.NotNull(mw.DrareNoLogoBox);
            Assert.NotNull(mw.MainNPtMeas);
            Assert.NotNull(mw.MainEvaEval);
            for (int i = 0; i < 100 && (mw.StartPage == null || !mw.StartPage.WaitingForUser); i++) Thread.Sleep(100);
            Control zeroed = mw.StartPage.FindNamedControl("AutZer");
            for (int i = 0; i < 50 && zeroed.BackColor != Color.Yellow; i++) Thread.Sleep(100);
            Assert.Equal(Color.Yellow, zeroed.BackColor);
            mw.Invoke(new MethodInvoker(() => ((Button)mw.StartPage.FindNamedControl("EnterQuindos")).PerformClick()));
            for (int i = 0; i < 100 && !mw.MainLSE.WaitingForUser; i++) Thread.Sleep(100);
            Assert.True(mw.MainLSE.WaitingForUser);
            Assert.True(mw.MainLSE.Focused);
            MethodInfo kp = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            mw.Invoke(new MethodInvoker(() =>
            {
                foreach (char ch in "MEAS(P1)") kp.Invoke(mw.MainLSE, new object[] { new KeyPressEventArgs(ch) });
                mw.MainLSE.HandleOnKeyDown(new KeyEventArgs(Keys.Enter));
            }));
            for (int i = 0; i < 100 && !Shows(mw.MainInfoBox, "MEAS(P1)"); i++) Thread.Sleep(100);
            Assert.True(Shows(mw.MainInfoBox, "MEAS(P1)"));
            Assert.Equal("MEAS(P1)", mw.MainLSE.NthLine(1));
            Assert.True(mw.MainLSE.VisibleLines > 0);
            mw.Invoke(new MethodInvoker(() => mw.Close()));
            Assert.True(k.Join(60000));
            Assert.Equal(0, rc);
        }
    }
}
