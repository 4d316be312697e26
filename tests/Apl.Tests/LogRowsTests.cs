using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GDef;
using GSys;
using Xunit;

namespace Apl.Tests
{
    public class LogRowsTests
    {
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

        // The main UI's logs get their columns from the layouts they name, as the kernel applies them:
        // an error from the device (an unsolicited message on the device idle thread) and an info line
        // then show as rows with their text in the error and info log views.
        [Fact]
        public unsafe void DeviceErrorAndInfoLineShowAsRows()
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
                uis.MainUIForm = null;
                ui = new GMainUI();
                ((Thread)typeof(GSysUI).GetField("_Thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui)).IsBackground = true;
                uis.MainUI = ui;
                KernelStart.ApplyLogLayouts(ui);
                ui.StateFromXmlString(new GSysString(GSysDllStatic.Static.DBsMgr.LoadSysStr("MainUIState")));
                GQDMEIdle idle = new GQDMEIdle(Module1.DME());
                lse = new GQMainLSEPage(null);
                idle.UnsolMsgFromDME += lse.OnUnsolMsgFromDME;
                IppDME.KDMEMsg* m = (IppDME.KDMEMsg*)Module1.@new((uint)sizeof(IppDME.KDMEMsg));
                Module1.GToKString("Probe hit", (KString*)m);
                UnsolMsgFromDMEEventArgs ea = new UnsolMsgFromDMEEventArgs(m, default(IppDME.KDMETaskTbl.TaskId));
                Thread dev = new Thread(() => idle.OnUnsolMsgFromDME(ea)) { IsBackground = true };
                dev.Start();
                Assert.True(dev.Join(5000));
                Assert.True(GQInfoLogItm.TraceInfo(LogEnums.INFO_, new GSysString("Start"), new GSysString("Probe calibrated")));
                GLogView err = ui[GQErrorLogItm.LogId], info = ui[GQInfoLogItm.LogId];
                ui.MainWnd.Invoke(new MethodInvoker(() =>
                {
                    Assert.Equal(1, err.Items.Count);
                    Assert.Equal("Probe hit", err.Items[0].SubItems[4].Text);
                    Assert.Equal(1, info.Items.Count);
                    Assert.Equal("Probe calibrated", info.Items[0].SubItems[2].Text);
                    ui.MainWnd.Activate();
                }));
                Assert.True(FirstRowInk(err) >= 50);
                info.Invoke(new MethodInvoker(info.MakeTopPage));
                Assert.True(FirstRowInk(info) >= 50);
                done = true;
            }
            finally
            {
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
}
