using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    [Collection("Cmd")]
    public class CommandBufferTests
    {
        /// <summary>The kernel's lines of a command buffer: written and their addresses set.</summary>
        internal static unsafe GKQDBStr KernelLines(GKQDBStr buf, params string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                KString k = default(KString);
                Module1.GToKString(lines[i], &k);
                buf.UpdStringInDB((uint)i + 1, &k, false);
            }
            buf.SetRAB(null, lines.Length == 0 ? 0u : 1u, (uint)lines.Length, 1);
            return buf;
        }

        static bool Until(Func<bool> f)
        {
            bool ok = false;
            for (int i = 0; i < 50 && !ok; i++)
            {
                CmdHost.User(() => ok = f());
                if (!ok) Thread.Sleep(100);
            }
            return ok;
        }

        // The buffer's timer hands the active statement to the dialog page and the statement
        // mask, after a typed statement and after Up/Down; a comment line has no mask.
        [Fact]
        public void StmMaskFollowsTypedStatementAndUpDown()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            GQCmdDialogPage dlg = lse.CreateCmdDialogPage();
            GQStmMaskPage mask = dlg.StmMaskPage;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, "MEAS(P1)");
            });
            Assert.True(Until(() => mask.ActiveObjOk && dlg.ActiveStm != null && dlg.ActiveStm.Text == "MEAS(P1)"));
            try
            {
                CmdHost.User(() =>
                {
                    KernelLines(lse.CmdBuf, "MEAS(P1)", "! note");
                    lse.NewCmdBuf(false);
                    lse.HandleOnKeyDown(new KeyEventArgs(Keys.Down));
                });
                Assert.True(Until(() => !mask.ActiveObjOk && dlg.ActiveStm != null && dlg.ActiveStm.Text == "! note"));
                CmdHost.User(() => lse.HandleOnKeyDown(new KeyEventArgs(Keys.Up)));
                Assert.True(Until(() => mask.ActiveObjOk && dlg.ActiveStm.Text == "MEAS(P1)"));
            }
            finally
            {
                CmdHost.User(() => { KernelLines(lse.CmdBuf); lse.NewCmdBuf(false); });
            }
        }

        // Replace all changes every hit, a second one in the same line too.
        [Fact]
        public void ReplaceAllChangesEveryHit()
        {
            Assert.NotNull(CmdHost.MainLSE); // its dialog page is the one the other buffers link to
            GQBaseLSEPage page = CmdHost.MW.AddQBaseLSEPage("Replace", null, KernelLines(new GKQDBStr(), "DIST(P4,P4B)", "MEAS(P4)"), ContainerIndex.MainWIdx);
            try
            {
                string l1 = null, l2 = null;
                CmdHost.User(() =>
                {
                    page.ReplaceAll("P4", "K2");
                    l1 = page.NthLine(1);
                    l2 = page.NthLine(2);
                });
                Assert.Equal("DIST(K2,K2B)", l1);
                Assert.Equal("MEAS(K2)", l2);
            }
            finally { CmdHost.MW.DeletePage(page.PageId); }
        }

        // A page for a procedure buffer shows the buffer's lines; lines appended there keep
        // addresses of their own, so the kernel holds every line written back.
        [Fact]
        public unsafe void ProcedureBufferKeepsAndShowsEachLine()
        {
            Assert.NotNull(CmdHost.MainLSE); // its dialog page is the one the other buffers link to
            GKQDBStr buf = KernelLines(new GKQDBStr(), "MEAS(P1)", "MEAS(P2)");
            GQBaseLSEPage page = CmdHost.MW.AddQBaseLSEPage("Proc", null, buf, ContainerIndex.MainWIdx);
            MethodInfo apn = typeof(GQBaseLSEPage).GetMethod("ApnOneLine", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                string[] shown = null;
                CmdHost.User(() =>
                {
                    shown = new[] { page.NthLine(1), page.NthLine(2) };
                    apn.Invoke(page, null);
                    apn.Invoke(page, null);
                    foreach (uint l in new uint[] { 3, 4 })
                    {
                        page.ActiveLine = l;
                        CmdHost.Type(page, "DIST(P" + l + ")");
                        page.Exit();
                    }
                    buf.SetRAB(null, 1, 4, 1);
                    page.NewCmdBuf(false);
                });
                Assert.Equal(new[] { "MEAS(P1)", "MEAS(P2)" }, shown);
                Assert.Equal(4u, page.Lines);
                Assert.Equal("DIST(P3)", page.NthLine(3));
                Assert.Equal("DIST(P4)", page.NthLine(4));
            }
            finally { CmdHost.MW.DeletePage(page.PageId); }
        }

        // A new buffer starts at position 0, so Backspace deletes the character before the caret.
        [Fact]
        public void NewCmdBufStartsAtPositionZero()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            int pos = -1;
            string line = null;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, "MEAS(P1,P2)");
                lse.NewCmdBuf(false);
                pos = lse.ActiveCharPos;
                CmdHost.Type(lse, "AB");
                lse.HandleOnKeyDown(new KeyEventArgs(Keys.Back));
                line = lse.NthLine(1);
                lse.NewCmdBuf(false);
            });
            Assert.Equal(0, pos);
            Assert.Equal("A", line);
        }

        // The kernel hands a command range to the interpreter, moves its current line, and
        // queues a command for the auxiliary interpreter, whose thread takes and runs the queue.
        [Fact]
        public unsafe void InterpreterHandOverReachesKernelState()
        {
            KQBaseIpState* ips = (KQBaseIpState*)Module1.@new((uint)sizeof(KQBaseIpState));
            DBs.KQRAB* rab = (DBs.KQRAB*)Module1.@new((uint)sizeof(DBs.KQRAB));
            GQIp ip = new GQIp();
            // The interpreter keeps its own copy of the kernel's command range (the second replaces the first).
            ip.UpdateCmdBuf(rab);
            ip.UpdateCmdBuf(rab);

            GQIpXE xe = new GQIpXE(ips);
            xe.CmdRABFrs = 2;
            xe.CmdRABLst = 5;
            xe.CmdRABThs = 3;
            var range = Module1.IpCmdRanges[(long)((int*)ips + 144)];
            Assert.Equal((2, 5, 3), (range.frs, range.lst, range.ths));

            GQAuxIpXE aux = new GQAuxIpXE();
            aux.BaseIpState = ips;
            KString k = default(KString);
            Module1.GToKString("MEAS(P1)", &k);
            Assert.Equal(0, aux.ApnCmd(&k));
            Assert.Equal(new[] { "MEAS(P1)" }, Module1.IpCmdLines[(long)ips]);
            ((Thread)typeof(GQBaseAuxIpXE).GetField("_Thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aux)).Start();
            Assert.Equal(0, aux.StartExecutionAndWait());
            Assert.False(Module1.IpCmdLines.ContainsKey((long)ips));
            aux.Stop();
        }
    }
}
