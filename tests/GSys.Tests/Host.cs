// Test host for GSys as 008 uses it: the global services (GSysStatic, GuiHost, GDBsMgr), a GDef.GUI
// subclass whose window thread creates a GMainWindow subclass, and the layout from state XML.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GDef;
using GSys;
using Microsoft.Win32;
using Xunit;

namespace GSys.Tests
{
    public unsafe class DemoStatic : GSysStatic
    {
        public int FatalErrors;
        public override void LogFatalError(int cid, int fep, byte* s) { Interlocked.Increment(ref FatalErrors); }
    }

    public class DemoGuis : GuiHost
    {
        public override IWin32Window Win32FocusWnd() { return MainUIForm; }
    }

    public class DemoDBs : GDBsMgr { }

    public class DemoStatusStrip : GSysStatusStrip
    {
        public override bool EnableCsyAndPrbBox { get; set; }
        public override bool EnableCsyBox { set { } }
        public override void AddCsyBox() { }
        public override void AddToolBox() { }
    }

    public class DemoMW : GMainWindow
    {
        public DemoMW()
        {
            InitInst();
            MainStatusStrip = new DemoStatusStrip();
        }
        public override GSysMainWindow SysMainWnd { get { return this; } }
        public override void SetContextTlB() { }
        public override void StopIpExecution() { }
        public override void QueueIrpButtonClickEvent() { }
        protected override bool SaveLayout(int tosave) { return false; }
        protected override int RestoreLayout(int which) { return 30; }
    }

    public class DemoUI : GUI
    {
        private GSysMainWindow _mw;
        public GLogView InfoLog, ErrorLog;
        public int InfoLogId, ErrorLogId;

        /// <summary>Like 008's host: the two log pages go into container 4 at start.</summary>
        public DemoUI()
        {
            InfoLog = MW.AddGLogView("InfoLog", null, ContainerIndex.LeftWIdx);
            InfoLogId = ErrorLogs.OpenLogView(InfoLog);
            InfoLog.TypeOfItems = typeof(GInfoLogItem);
            ErrorLog = MW.AddGLogView("ErrorLog", null, ContainerIndex.LeftWIdx);
            ErrorLogId = ErrorLogs.OpenLogView(ErrorLog);
            ErrorLog.TypeOfItems = typeof(GErrorLogItem);
        }
        protected override GSysMainWindow MainWindow { get { return _mw; } set { _mw = value; } }
        protected override GSysMainWindow CreateMainWindow() { return new DemoMW(); }
        public DemoMW MW { get { return _mw as DemoMW; } }
    }

    /// <summary>Starts the window once for all UI tests and closes it at the end.</summary>
    public class UiFixture : IDisposable
    {
        public const string Layout =
            "<Form><PPXplorer Visible=\"No\"/><MainW Visible=\"Yes\"/><DBXplorer Visible=\"Yes\"/>" +
            "<LeftW Visible=\"Yes\"/><RightW Visible=\"Yes\"/><PropsW Visible=\"No\"/><DialogW Visible=\"No\"/>" +
            "<DesktopBounds><X>0</X><Y>0</Y><Width>1000</Width><Height>700</Height></DesktopBounds>" +
            "<WindowState>1</WindowState></Form>";

        public DemoUI UI;
        public DemoStatic Static;

        public UiFixture()
        {
            Services.Start();
            Static = (DemoStatic)GSysDllStatic.Static;
            UI = new DemoUI();
            Static.Guis.MainUIForm = UI.MW;
            UI.StateFromXmlString(new GSysString(Layout));
            UI.MW.StartupComplete();
        }

        public void Dispose()
        {
            UI.ResetCancelClose();
            UI.CloseMainWindow();
            UI.WaitForFormClose();
        }
    }

    [CollectionDefinition("UI")]
    public class UiCollection : ICollectionFixture<UiFixture> { }

    /// <summary>The global services 008's start creates before any window (GQ6Static.InitInst).</summary>
    public static class Services
    {
        private static readonly object _lock = new object();
        public static string InstDir;

        public static void Start()
        {
            lock (_lock)
            {
                if (GSysDllStatic.Static != null) return;
                InstDir = Path.Combine(Path.GetTempPath(), "gsys-tests") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(InstDir);
                // Mono keeps the machine registry in files; a private store needs no root rights.
                if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                    Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(InstDir, "registry"));
                // The install folder key that GSysEnv reads: Software\<maker>\<product>7, named here
                // from the kernel enum and GSysEnv's own member names.
                string maker = typeof(DrareNoClassId).Name.Replace("ClassId", "");
                string product = typeof(GSysEnv).GetMethod("QuindosInstDir").Name.Replace("InstDir", "") + "7";
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey("Software\\" + maker + "\\" + product))
                    k.SetValue("InstDir", InstDir);
                DemoStatic st = new DemoStatic();
                GSysDllStatic.Static = st;
                st.InitInst("GSysTests");
                st.Guis = new DemoGuis();
                st.DBsMgr = new DemoDBs();
            }
        }
    }
}
