using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Apl;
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

        // J008A-1, J008A-2: the start opens the main window with its pages and then the start page;
        // its Enter button lets the user in with the focus on the command buffer, a line entered there
        // shows in it and reaches the kernel stand-in (which shows it in the info box), and closing
        // the window quits the interpreter and ends the start with 0.
        [Fact]
        public void StartShowsMainWindowAndClosingEndsIt()
        {
            int rc = -1;
            Thread k = new Thread(() => rc = KernelStart.Run("Apl"));
            k.Start();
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
