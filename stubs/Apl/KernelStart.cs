// Stand-in for the native kernel's start and interpreter loop (the kernel is not here): it plays the
// kernel's part of the start with the program's own classes, shows the start page with its entry gate,
// then hands each line ended with Enter in the command buffer to the interpreter, which this stand-in
// does not have: it answers by writing the line to the info text. Quitting closes the main window.
using System;
using GSys;
using Microsoft.Win32;

namespace Apl
{
    internal static unsafe class KernelStart
    {
        /// <summary>Created when the main window and its pages exist; tests wait on it.</summary>
        internal static readonly System.Threading.ManualResetEvent Started = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// The install folder that GSysEnv reads from the machine registry, set to the program folder
        /// when no installation set it (the key is named from the kernel enum and GSysEnv's member).
        /// </summary>
        internal static void SetInstDir()
        {
            string maker = typeof(DrareNoClassId).Name.Replace("ClassId", "");
            string product = typeof(GSysEnv).GetMethod("QuindosInstDir").Name.Replace("InstDir", "") + "7";
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey("Software\\" + maker + "\\" + product))
                if (k.GetValue("InstDir") == null)
                    k.SetValue("InstDir", System.IO.Path.GetDirectoryName(typeof(KernelStart).Assembly.Location) + "/");
        }

        /// <summary>
        /// The main UI makes its logs without columns; each names its layout (LayoutId), which the
        /// kernel's DB holds: the logs get their columns from it and then show their entries as rows.
        /// </summary>
        internal static void ApplyLogLayouts(GMainUI ui)
        {
            for (uint n = 1; n <= (uint)ui.ErrorLogs.Count; n++)
            {
                GDef.GLogView lv = ui.ErrorLogs.GetNthLogView(n);
                lv.StateFromXmlString(GSysDllStatic.Static.DBsMgr.LoadGSysStr(lv.LayoutId));
            }
        }

        internal static int Run(string aplnam)
        {
            SetInstDir();
            GQ6Static.InitInst(aplnam);
            GQ6Static.MainIpXE = new GQMainIpXE();
            GQ6Static.DMEIdle = new GQDMEIdle(Module1.DME());
            GQ6Static.DMEIdle.StartThread();
            GMainUI ui = new GMainUI();
            GQ6Static.UIs.MainUI = ui;
            ApplyLogLayouts(ui);
            GMW mw = ui.MainWnd;
            mw.MainLSE = mw.AddGQMainLSEPage("MainLSE", null, ContainerIndex.MainWIdx);
            mw.MainCmdTree = mw.AddGQCmdTreePage("CmdTree", null, ContainerIndex.PPXplorerWIdx);
            ui.AddDBsXplorerPage(DBs.DBsU.BBasDBs);
            mw.MainDBsSearch = mw.AddQDBsSearchView("DBsSearch", null, ContainerIndex.DBXplorerWIdx, 2);
            mw.MainInfoBox = mw.AddGQInfoBox("InfoBox", null, ContainerIndex.RightWIdx);
            mw.DrareNoLogoBox = mw.AddGQPicTextBox("DrareNoLogoBox", null, ContainerIndex.RightWIdx);
            mw.MainPicTextBox = mw.AddGQPicTextBox("PicTextBox", null, ContainerIndex.PropsWIdx);
            mw.HelpDialogPage = mw.AddGQHelpDialogPage("Help", null, ContainerIndex.PropsWIdx);
            // The measuring and evaluation pages get their columns from the page XML the kernel's DB held.
            mw.MainNPtMeas = mw.AddGQNPtMeasPage("NPtMeas", GSysDllStatic.Static.DBsMgr.LoadSysStr("MainNPtMeas"), ContainerIndex.MainWIdx);
            mw.MainEvaEval = mw.AddGQEvaEvalPage("EvaEval", GSysDllStatic.Static.DBsMgr.LoadSysStr("MainEvaEval"), ContainerIndex.MainWIdx);
            mw.AddDefPages();
            mw.InitMainNPtMeas();
            // The stored layout shows the containers once they hold their pages.
            GSysString state = new GSysString(GSysDllStatic.Static.DBsMgr.LoadSysStr("MainUIState"));
            ui.StateFromXmlString(state);
            ui.StartupComplete();
            Started.Set();
            KString cmd = default(KString);
            IpKeyCode kc;
            KQBaseIpState ips = default(KQBaseIpState);
            // The start page comes back after a password action and until its gate lets the user in
            // or the user leaves it.
            bool quit;
            do
            {
                Module1.ShowStartPage(&ips, &cmd, &kc);
                quit = mw.StartPage.TerminatingAction == GQStartPage.StartAction.ExitQuindos;
            } while (!quit && (Module1.StartPagePwdAction(mw.StartPage.TerminatingAction) || Module1.EnterStartPage()));
            // The start page showed in the help-centre layout; the stored layout comes back.
            ui.StateFromXmlString(state);
            ui.MakeLogoBoxTopPage(false);
            // The start page is gone: the focus falls back to the main command buffer.
            ui.VerifyFocusPage(true);
            int key;
            // Only a line ended with Enter is handed on; Escape leaves the line.
            while (!quit && (key = ui.EnterMainUIThread()) != (int)IpKeyCode.IpQuit)
            {
                if (key == (int)IpKeyCode.keyCR && ui.GetImdCommand(&cmd))
                {
                    ui.ApnToKInfoText(&cmd);
                    // The info box shows on the window's thread.
                    mw.Invoke(new System.Windows.Forms.MethodInvoker(ui.ShowKInfoText));
                }
            }
            ui.ShutdownMainUI();
            ui.ResetCancelClose();
            ui.CloseMainWindow();
            GQ6Static.DMEIdle.StopPhase();
            return 0;
        }
    }
}
