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
    public class DeviceMessageTests
    {
        static unsafe IppDME.KDMEMsg* Msg(string s)
        {
            IppDME.KDMEMsg* m = (IppDME.KDMEMsg*)Module1.@new((uint)sizeof(IppDME.KDMEMsg));
            Module1.GToKString(s, (KString*)m);
            return m;
        }

        // J008A-23: two unsolicited device messages in a row, raised on a device-side thread and
        // handled by the main command buffer, both reach the main window's error log with their
        // text, without the device thread waiting on the window.
        [Fact]
        public unsafe void TwoDeviceMessagesReachErrorLog()
        {
            AplStatics.Start();
            GUIs uis = GQ6Static.UIs;
            GMainUI oldUi = uis.MainUI;
            GSysMainWindow oldForm = uis.MainUIForm;
            int errId = GQErrorLogItm.LogId, infoId = GQInfoLogItm.LogId;
            GMainUI ui = null;
            GQMainLSEPage lse = null;
            string f = Path.GetTempFileName();
            bool done = false;
            try
            {
                // As at the start, no main window is published while the main UI makes its logs.
                uis.MainUIForm = null;
                ui = new GMainUI();
                // A window left blocked by a failure does not keep the test process alive.
                ((Thread)typeof(GSysUI).GetField("_Thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui)).IsBackground = true;
                uis.MainUI = ui;
                ui.StateFromXmlString(new GSysString(GSysDllStatic.Static.DBsMgr.LoadSysStr("MainUIState")));
                GQDMEIdle idle = new GQDMEIdle(Module1.DME());
                lse = new GQMainLSEPage(null);
                idle.UnsolMsgFromDME += lse.OnUnsolMsgFromDME;
                for (int i = 1; i <= 2; i++)
                {
                    UnsolMsgFromDMEEventArgs ea = new UnsolMsgFromDMEEventArgs(Msg("Probe hit " + i), default(IppDME.KDMETaskTbl.TaskId));
                    Thread dev = new Thread(() => idle.OnUnsolMsgFromDME(ea)) { IsBackground = true };
                    dev.Start();
                    Assert.True(dev.Join(5000));
                    Assert.True(ea._handled);
                }
                ui.MainWnd.Invoke(new MethodInvoker(() => { }));
                ui[GQErrorLogItm.LogId].SaveAsText(f);
                string[] l = File.ReadAllLines(f);
                Assert.Equal(2, l.Length);
                Assert.EndsWith("Probe hit 1", l[0]);
                Assert.EndsWith("Probe hit 2", l[1]);
                done = true;
            }
            finally
            {
                File.Delete(f);
                // The buffer's timer goes with the test: it would tick into later tests.
                lse?.BeforeDeletePage();
                if (done)
                {
                    ui.ResetCancelClose();
                    ui.CloseMainWindow();
                }
                typeof(GUIs).GetField("_MainUI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(uis, oldUi);
                uis.MainUIForm = oldForm;
                GQErrorLogItm.LogId = errId;
                GQInfoLogItm.LogId = infoId;
            }
        }
    }

    public class RelDBsStateTests
    {
        // J008A-24: a connection to a server that cannot be reached reads as an error, and the
        // program's driver then reports "not connected" in the interpreter state as an error of the
        // data base; the state's own reset clears it.
        [Fact]
        public unsafe void UnreachableServerNotConnectedInState()
        {
            KState* st = (KState*)Module1.@new((uint)sizeof(KState));
            Module1.InitState(st);
            GQ6Static.RDB = new GQSql();
            try
            {
                Assert.False(GQ6Static.RDB.OpenConnection("Data Source=localhost,1;Connect Timeout=2;User ID=u;Password=p"));
                Assert.False(GQ6Static.RDB.RelDBsOk);
                Assert.False(Module1.GetRelDBs(st).CheckRelDBsOk(st));
            }
            finally
            {
                GQ6Static.CloseRDB();
            }
            Assert.False(Module1.StateIsOk(st));
            Assert.Equal(1u, Module1.azce(st));
            byte* e = (byte*)*(uint*)((byte*)st + 8);
            Assert.Equal(1, *(int*)(e + 4));
            Assert.Equal((int)ErrSevCode.Error, *(int*)(e + 12));
            Assert.Equal((int)Facility.DATABASE, *(int*)(e + 20));
            Module1.ResetState(st);
            Assert.True(Module1.StateIsOk(st));
            Assert.Equal(0u, Module1.azce(st));
        }
    }

    public class PrintPagesTests
    {
        /// <summary>Prints the next page of d with room for the rows given; which rows got ink.</summary>
        static bool[] Rows(PrintDoc d, int rows, out bool more)
        {
            using (Bitmap b = new Bitmap(500, 400))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                more = d.Page(g, rows);
                int h = (int)Math.Ceiling(new Font(FontFamily.GenericMonospace, 9f).GetHeight(g));
                return Enumerable.Range(0, rows).Select(r =>
                    Enumerable.Range(r * h, h).Any(y => Enumerable.Range(0, 100).Any(x => b.GetPixel(x, y).R < 128))).ToArray();
            }
        }

        // J008A-27: a line wrapped across a page end goes on at the top of the next page, a page
        // that ends with a line asks for another while lines are left, and a page that ends with the
        // last row of the text ends the document.
        [Fact]
        public unsafe void WrappedLineGoesOnAndFullPageEnds()
        {
            string f = MiscData.Put("AplTestWrap", ".txt", "ab\ncdefghijkl\nm");
            try
            {
                GKQDBTxt txt = new GKQDBTxt(MiscData.QName("AplTestWrap"));
                Assert.True(txt.Load());
                PrintDoc d = new PrintDoc(txt, 4);
                bool more;
                Assert.Equal(new[] { true, true }, Rows(d, 2, out more));
                Assert.True(more);
                Assert.Equal(new[] { true, true }, Rows(d, 2, out more));
                Assert.True(more);
                Assert.Equal(new[] { true, false }, Rows(d, 2, out more));
                Assert.False(more);
                Assert.Equal(new[] { true, true, true }, Rows(new PrintDoc(txt, 0), 3, out more));
                Assert.False(more);
            }
            finally
            {
                File.Delete(f);
            }
        }
    }
}
