using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GDef;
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

        /// <summary>
        /// Dark pixels on the screen in the log's first row (the rows are drawn by the list view's own
        /// child windows, which DrawToBitmap leaves out under Mono); waits at most five seconds for the
        /// window to draw them.
        /// </summary>
        static int FirstRowInk(GLogView lv)
        {
            Func<int> ink = () =>
            {
                Rectangle r = lv.RectangleToScreen(Rectangle.Intersect(lv.Items[0].Bounds, lv.ClientRectangle));
                int n = 0;
                using (Bitmap b = new Bitmap(r.Width, r.Height))
                {
                    using (Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                    for (int y = 0; y < b.Height; y++)
                        for (int x = 0; x < b.Width; x++)
                            if (b.GetPixel(x, y).GetBrightness() < 0.4f) n++;
                }
                return n;
            };
            int got = 0;
            for (int i = 0; i < 50 && got < 50; i++)
            {
                Thread.Sleep(100);
                got = (int)lv.Invoke(ink);
            }
            return got;
        }

        // Two unsolicited device messages in a row, raised on a device-side thread
        // and handled by the main command buffer, both reach the main window's error log with their
        // text, without the device thread waiting on the window; with the layouts the logs name (as
        // the kernel applies them) they and an info line show as drawn rows.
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
            bool done = false;
            try
            {
                // As at the start, no main window is published while the main UI makes its logs.
                uis.MainUIForm = null;
                ui = new GMainUI();
                // A window left blocked by a failure does not keep the test process alive.
                ((Thread)typeof(GSysUI).GetField("_Thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui)).IsBackground = true;
                uis.MainUI = ui;
                KernelStart.ApplyLogLayouts(ui);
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
                Assert.True(GQInfoLogItm.TraceInfo(LogEnums.INFO_, new GSysString("Start"), new GSysString("Probe calibrated")));
                GLogView err = ui[GQErrorLogItm.LogId], info = ui[GQInfoLogItm.LogId];
                ui.MainWnd.Invoke(new MethodInvoker(() =>
                {
                    Assert.Equal(new[] { "Probe hit 1", "Probe hit 2" },
                        err.Items.Cast<ListViewItem>().Select(r => r.SubItems[4].Text).OrderBy(t => t));
                    Assert.Equal("Probe calibrated", info.Items[0].SubItems[2].Text);
                    ui.MainWnd.Activate();
                }));
                Assert.True(FirstRowInk(err) >= 50);
                done = true;
            }
            finally
            {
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
        // A connection to a server that cannot be reached reads as an error, and the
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

        // A line wrapped across a page end goes on at the top of the next page, a page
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
