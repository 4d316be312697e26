using System.IO;
using System.Windows.Forms;
using GDef;
using GSys;
using Xunit;

namespace GSys.Tests
{
    [Collection("UI")]
    public class MainWindowTests
    {
        private readonly UiFixture _f;
        public MainWindowTests(UiFixture f) { _f = f; }

        private static T OnUi<T>(Control c, System.Func<T> f) { return (T)c.Invoke(f); }

        // The window thread runs the main window; the layout XML shows the standard
        // four views (mask 30) in a normal, visible window; the start pages sit in container 4.
        [Fact]
        public void WindowShowsLayoutAndContainers()
        {
            DemoMW mw = _f.UI.MW;
            Assert.Equal(30, mw.GetVisibility());
            Assert.True(OnUi(mw, () => mw.Visible && mw.WindowState == FormWindowState.Normal));
            Assert.Same(mw.View(4), mw.FindContainer(_f.UI.InfoLog.HostTabPage.PageId));
            Assert.Same(_f.UI.InfoLog, _f.UI[_f.UI.InfoLogId]);
        }

        // Help on the main window, which has no parent and no help file or keyword of its own,
        // finds no help file (none installed) and no keyword.
        [Fact]
        public void MainWindowHelpWithoutParent()
        {
            GSysControl sc = _f.UI.MW.GSysCtrl;
            Assert.Null(OnUi(_f.UI.MW, () => sc.FindHelpFileUrl()));
            Assert.Null(OnUi(_f.UI.MW, () => sc.FindHelpKwd()));
        }

        // A log page takes entries from any thread and saves them as text lines.
        [Fact]
        public unsafe void LogPageSavesEntriesAsText()
        {
            GLogView log = _f.UI.InfoLog;
            log.AddItem(new GInfoLogItem("Start", "first entry"), true);
            log.AddItem(new GInfoLogItem("Run", "second entry"), true);
            string fna = Path.Combine(Services.InstDir, "info.log");
            File.WriteAllText(fna, "old\n");
            log.SaveAsText(fna);
            string[] lines = File.ReadAllLines(fna);
            Assert.Equal("old", lines[0]);
            Assert.Contains("second entry", lines[lines.Length - 1]);
            Assert.Contains("first entry", lines[lines.Length - 2]);
        }

        // An IO trace page, found by its log id, takes lines from any thread with their side.
        [Fact]
        public void TracePageTakesLinesFromAnyThread()
        {
            GSysIOTraceLog log = _f.UI.MW.AddGSysIOTraceLog("Trace", null, ContainerIndex.LeftWIdx);
            int id = _f.UI.TraceLogs.OpenIOTraceLog(log);
            _f.UI.get_NthTraceLog(id).AddKTraceLine("SEND X", true);
            log.AddKTraceLine("RECV Y", false);
            Assert.Equal(2u, OnUi(log, () => log.Lines));
            Assert.Equal("RECV Y", log.NthLine(false, 2, 1, 0));
            Assert.True(log.LineIsLeft(1) && !log.LineIsLeft(2));
        }
    }
}
