using System.Windows.Forms;
using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    /// <summary>The command buffer's edit actions, by key and by the main menu that targets it.</summary>
    [Collection("Cmd")]
    public class CommandBufferEditTests
    {
        static bool Act(IMenuItemActionTarget p, ActionId id)
        {
            return p.HandleMenuItemAction(null, new GMenuItemActionInfo(MenuItemActionBy.ByOnClick) { ActionId = id });
        }

        static string[] Shown(GQBaseLSEPage p)
        {
            string[] s = new string[p.Lines];
            for (int i = 0; i < s.Length; i++) s[i] = p.NthLine(i + 1);
            return s;
        }

        /// <summary>The main buffer with the lines typed, each after an Insert, the first line marked.</summary>
        static string[] Run(string[] lines, System.Action<GQMainLSEPage> a)
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            string[] r = null;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, lines[0]);
                for (int i = 1; i < lines.Length; i++) { Act(lse, ActionId.AcIdInsert); CmdHost.Type(lse, lines[i]); }
                lse.MarkLine(1, true);
                a(lse);
                r = Shown(lse);
                lse.NewCmdBuf(false);
            });
            return r;
        }

        // Edit > Insert opens a new line after the active one, and what is typed goes there.
        [Fact]
        public void InsertOpensLineForNextCommand()
        {
            Assert.Equal(new[] { "MEAS(P1)", "PRINT(P1)" }, Run(new[] { "MEAS(P1)", "PRINT(P1)" }, l => { }));
        }

        // Ctrl+C then Ctrl+V pastes a copy of the marked line before the active line.
        [Fact]
        public void CopyPasteByKeysAddsMarkedLine()
        {
            Assert.Equal(new[] { "MEAS(P1)", "MEAS(P1)", "PRINT(P1)" }, Run(new[] { "MEAS(P1)", "PRINT(P1)" }, l => CmdHost.Type(l, "\x03\x16")));
        }

        // Ctrl+X takes the marked line out.
        [Fact]
        public void CutByKeyRemovesMarkedLine()
        {
            Assert.Equal(new[] { "PRINT(P1)" }, Run(new[] { "MEAS(P1)", "PRINT(P1)" }, l => CmdHost.Type(l, "\x18")));
        }

        // Edit > Delete removes the marked line, Edit > Undo brings it back in its place.
        [Fact]
        public void DeleteAndUndoByMenu()
        {
            string[] del = null;
            Assert.Equal(new[] { "MEAS(P1)", "PRINT(P1)" }, Run(new[] { "MEAS(P1)", "PRINT(P1)" }, l =>
            {
                Act(l, ActionId.AcIdDelete);
                del = Shown(l);
                Act(l, ActionId.AcIdUndo);
            }));
            Assert.Equal(new[] { "PRINT(P1)" }, del);
        }

        // A line inserted in a procedure buffer is written back at an address of its own: the kernel keeps all lines.
        [Fact]
        public unsafe void ProcedureBufferInsertKeepsOwnAddress()
        {
            Assert.NotNull(CmdHost.MainLSE); // its dialog page is the one the other buffers link to
            GKQDBStr buf = CommandBufferTests.KernelLines(new GKQDBStr(), "MEAS(P1)", "MEAS(P2)");
            GQBaseLSEPage page = CmdHost.MW.AddQBaseLSEPage("Proc", null, buf, ContainerIndex.MainWIdx);
            try
            {
                CmdHost.User(() =>
                {
                    page.ActiveLine = 1;
                    Act(page, ActionId.AcIdInsert);
                    CmdHost.Type(page, "DIST(P3)");
                    page.Exit();
                    buf.SetRAB(null, 1, 3, 1);
                    page.NewCmdBuf(false);
                });
                Assert.Equal(new[] { "MEAS(P1)", "MEAS(P2)", "DIST(P3)" }, Shown(page));
            }
            finally { CmdHost.MW.DeletePage(page.PageId); }
        }

        // While the interpreter waits in the buffer, the main menu asks the buffer: Quit is enabled and
        // hands the interpreter the quit key.
        [Fact]
        public void MainMenuTargetsWaitingBufferAndQuitEndsInput()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            IMenuItemActionTarget tar = null;
            int key = CmdHost.OnIpThread(GQ6Static.UIs.MainUI.EnterMainUIThread, () =>
            {
                tar = CmdHost.MW.MainMenu.Target;
                Assert.Equal(ActionCode.AcCodeEnb, tar[ActionId.AcIdQuit]);
                Assert.Equal(ActionCode.AcCodeEnb, tar[ActionId.AcIdInsert]);
                Act(tar, ActionId.AcIdQuit);
            }, () => lse.WaitingForUser);
            Assert.Same(lse, tar);
            Assert.Equal((int)IpKeyCode.IpQuit, key);
        }
    }
}
