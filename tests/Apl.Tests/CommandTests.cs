using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GSys;
using Microsoft.Win32;
using Xunit;

namespace Apl.Tests
{
    /// <summary>
    /// A main window on a window thread of its own (as GMainUI runs it) with the command and dialog
    /// containers shown, published as the main UI the kernel's getters read; closed after the tests.
    /// </summary>
    public class CmdHost : IDisposable
    {
        static GMW _mw;
        static Thread _ui;

        public static GMW MW
        {
            get
            {
                if (_mw != null) return _mw;
                AplStatics.Start();
                GMW mw = null;
                ManualResetEvent made = new ManualResetEvent(false);
                _ui = new Thread(() =>
                {
                    mw = new GMW();
                    mw.StateFromXmlString(new GSysString("<Form><PPXplorer Visible=\"No\"/><MainW Visible=\"Yes\"/>" +
                        "<DBXplorer Visible=\"No\"/><LeftW Visible=\"Yes\"/><RightW Visible=\"No\"/><PropsW Visible=\"No\"/>" +
                        "<DialogW Visible=\"Yes\"/><DesktopBounds><X>0</X><Y>0</Y><Width>1000</Width><Height>700</Height></DesktopBounds></Form>"));
                    made.Set();
                    Application.Run(mw);
                });
                _ui.SetApartmentState(ApartmentState.STA);
                _ui.Start();
                made.WaitOne();
                mw.WaitForCreated();
                GMainUI ui = (GMainUI)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GMainUI));
                typeof(GMainUI).GetField("_smw", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, mw);
                GQ6Static.UIs.MainUI = ui;
                return _mw = mw;
            }
        }

        /// <summary>The main command buffer and command tree, added as the start adds them.</summary>
        public static GQMainLSEPage MainLSE { get { AddPages(); return MW.MainLSE; } }

        public static GQCmdTreePage CmdTree { get { AddPages(); return MW.MainCmdTree; } }

        static void AddPages()
        {
            GMW mw = MW;
            if (mw.MainLSE != null) return;
            mw.MainLSE = mw.AddGQMainLSEPage("CmdBuf", null, ContainerIndex.MainWIdx);
            mw.MainCmdTree = mw.AddGQCmdTreePage("CmdTree", null, ContainerIndex.LeftWIdx);
        }

        /// <summary>What the user does, on the window thread.</summary>
        public static void User(Action a) { MW.Invoke(a); }

        /// <summary>Runs f on an interpreter thread; once waiting() holds, the user does a; f's result.</summary>
        public static T OnIpThread<T>(Func<T> f, Action a, Func<bool> waiting)
        {
            T r = default(T);
            Thread t = new Thread(() => r = f()) { IsBackground = true };
            t.Start();
            for (int i = 0; i < 1000 && !waiting(); i++) Thread.Sleep(10);
            User(a);
            Assert.True(t.Join(10000));
            return r;
        }

        public static void Type(Control c, string s)
        {
            MethodInfo kp = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char ch in s) kp.Invoke(c, new object[] { new KeyPressEventArgs(ch) });
        }

        public void Dispose()
        {
            if (_mw == null) return;
            _mw.ResetCancelClose();
            _mw.CloseMainWindow();
            _ui.Join(10000);
        }
    }

    [CollectionDefinition("Cmd")]
    public class CmdCollection : ICollectionFixture<CmdHost> { }

    [Collection("Cmd")]
    public class CommandTests
    {
        // The interpreter waits in the main command buffer; a line typed there and ended with
        // Enter comes back to the kernel as the key and as the immediate command.
        [Fact]
        public unsafe void TypedLineIsHandedToInterpreter()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            GMainUI ui = GQ6Static.UIs.MainUI;
            int key = CmdHost.OnIpThread(ui.EnterMainUIThread, () =>
            {
                CmdHost.Type(lse, "MEAS(P1,P2)");
                lse.HandleOnKeyDown(new KeyEventArgs(Keys.Enter));
            }, () => lse.WaitingForUser);
            Assert.Equal((int)IpKeyCode.keyCR, key);
            Assert.Equal(key, ui.KeyCmd());
            KString k = default(KString);
            Assert.True(ui.GetImdCommand(&k));
            Assert.Equal("MEAS(P1,P2)", new string((sbyte*)k.c_Text, 0, (int)k.c_CurSize));
        }

        // Quitting hands the waiting interpreter the quit key.
        [Fact]
        public void QuitIpHandsQuitKeyToInterpreter()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            int key = CmdHost.OnIpThread(GQ6Static.UIs.MainUI.EnterMainUIThread, lse.QuitIp, () => lse.WaitingForUser);
            Assert.Equal((int)IpKeyCode.IpQuit, key);
        }

        // The statement mask takes the buffer's active line when it is a statement, none for
        // a comment line.
        [Fact]
        public void StmMaskFollowsActiveStatement()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            GQStmMaskPage mask = lse.CreateCmdDialogPage().StmMaskPage;
            bool stm = false, cmt = true;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, "MEAS(P1)");
                mask.ReLoadObjectFromDB();
                stm = mask.ActiveObjOk;
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, "! MEAS(P1)");
                mask.ReLoadObjectFromDB();
                cmt = mask.ActiveObjOk;
            });
            Assert.True(stm);
            Assert.False(cmt);
        }

        // Replace-all in the command buffer finds the text in its lines and replaces it.
        [Fact]
        public void ReplaceAllChangesBufferLines()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            string line = null;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, "MEAS(P1)");
                lse.ReplaceAll("P1", "P2");
                line = lse.NthLine(1);
            });
            Assert.Equal("MEAS(P2)", line);
        }

        // The command tree takes the waiting command buffer as its target; a button loaded
        // from XML runs its action there, and the exit action lets the interpreter go on.
        [Fact]
        public void CmdTreeButtonExitsCommandBuffer()
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            GQCmdTreePage tree = CmdHost.CmdTree;
            tree.UpdateAll(GXmlElement.TopFromString("<Tree><Button Action=\"Exit\"/><Button Action=\"Quit\"><Button/></Button></Tree>"));
            Assert.Equal(2, tree.ButtonCount);
            GQButtonSelectNode exit = tree.DisplayNode[1];
            Assert.Equal(ActionId.AcIdExit, exit.ActionId);
            CmdHost.OnIpThread(GQ6Static.UIs.MainUI.EnterMainUIThread, () =>
            {
                Assert.Same(lse, tree.BaseLSEPage);
                tree.ChildButtonClicked((IActionId)exit.Button);
            }, () => lse.WaitingForUser);
            // A button with children opens its level instead of running its action.
            CmdHost.User(() => tree.ChildButtonClicked((IActionId)tree.DisplayNode[2].Button));
            Assert.Equal(1, tree.ButtonCount);
        }

        // The button editor built from XML takes a button dropped on a free cell: a plain
        // drop of its own button moves it there, a drop from the command tree adds a copy; a drop on
        // a taken cell is refused.
        [Fact]
        public void EditButtonPageTakesDroppedButtons()
        {
            GQCmdTreePage tree = CmdHost.CmdTree;
            tree.UpdateAll(GXmlElement.TopFromString("<Tree><Button Action=\"Exit\"/></Tree>"));
            GQEditButtonPage ed = CmdHost.MW.AddGQEditButtonPage("EditButtons", "<Tree><Button Action=\"Quit\"/></Tree>", ContainerIndex.DialogWIdx);
            FieldInfo drag = typeof(GQButtonSelectPage).GetField("_DragItem", BindingFlags.NonPublic | BindingFlags.Instance);
            bool taken = true;
            try
            {
                CmdHost.User(() =>
                {
                    Func<int, int, DragEventArgs> at = (r, c) =>
                    {
                        System.Drawing.Point p = ed.PointToScreen(new System.Drawing.Point(80 * (c - 1) + 5, 75 * (r - 1) + 5));
                        return new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                    };
                    drag.SetValue(ed, ed.DisplayNode[1]);
                    Assert.True(ed.DropDataHere(at(1, 3), ed, 1));
                    drag.SetValue(tree, tree.DisplayNode[1]);
                    taken = ed.DropDataHere(at(1, 3), tree, 1);
                    Assert.True(ed.DropDataHere(at(2, 1), tree, 1));
                });
            }
            finally { ed.HidePage(); }
            Assert.False(taken);
            Assert.Equal(2, ed.ButtonCount);
            Assert.Equal(3, ed.DisplayNode[1].Column);
            Assert.Equal(ActionId.AcIdExit, ed.DisplayNode[2].ActionId);
            Assert.Equal(2, ed.DisplayNode[2].Row);
        }

        // The command tree has a header above its buttons; its own button dropped low in the
        // first row lands in that row, and a key pressed before a buffer waits there is ignored.
        [Fact]
        public void CmdTreeDropBelowHeaderAndKeyWithoutBuffer()
        {
            GQCmdTreePage tree = CmdHost.CmdTree;
            tree.UpdateAll(GXmlElement.TopFromString("<Tree><Button Action=\"Exit\"/></Tree>"));
            FieldInfo drag = typeof(GQButtonSelectPage).GetField("_DragItem", BindingFlags.NonPublic | BindingFlags.Instance);
            GQBaseLSEPage lse = tree.BaseLSEPage;
            CmdHost.User(() =>
            {
                System.Drawing.Point p = tree.PointToScreen(new System.Drawing.Point(80 * 2 + 5, tree.HeaderButtonsHeight + 70));
                drag.SetValue(tree, tree.DisplayNode[1]);
                Assert.True(tree.DropDataHere(new DragEventArgs(null, 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move), tree, 1));
                tree.BaseLSEPage = null;
                try
                {
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(tree, new object[] { new KeyEventArgs(Keys.Down) });
                }
                finally { tree.BaseLSEPage = lse; }
            });
            Assert.True(tree.HeaderButtonsHeight > 5);
            Assert.Equal(1, tree.DisplayNode[1].Row);
            Assert.Equal(3, tree.DisplayNode[1].Column);
        }

        // A timer and a file watcher registered on the main interpreter environment set the
        // interpreter's event flags; the kernel finds them by flag number and disposes them.
        [Fact]
        public unsafe void TimerAndWatcherSetEventFlags()
        {
            GQMainIpXE xe = new GQMainIpXE();
            KQBaseIpState* ips = (KQBaseIpState*)Module1.@new((uint)sizeof(KQBaseIpState));
            string dir = Path.Combine(Path.GetTempPath(), "apl-cmd-watch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                xe.AddTimer(new GQTimer(ips, 7, 0, 0));
                xe.AddWatcher(new GQWatcher(ips, 8, dir, "*.txt", NotifyFilters.FileName, false, 1));
                Assert.True(Module1.IpWaitEventFlag(ips, 7, 5000));
                Assert.False(Module1.IpWaitEventFlag(ips, 8, 0));
                File.WriteAllText(Path.Combine(dir, "a.txt"), "x");
                Assert.True(Module1.IpWaitEventFlag(ips, 8, 10000));
                Assert.Equal("a.txt", xe.FindWatcher(8).LastEvent.Name);
                // Changed to a limit of 2, the watcher, switched off by its first limit, sees two more files.
                xe.FindWatcher(8).Change(dir, "*.txt", NotifyFilters.FileName, false, 2);
                File.WriteAllText(Path.Combine(dir, "b.txt"), "x");
                Assert.True(Module1.IpWaitEventFlag(ips, 8, 10000));
                File.WriteAllText(Path.Combine(dir, "c.txt"), "x");
                Module1.IpWaitEventFlag(ips, 8, 5000);
                Assert.Equal("c.txt", xe.FindWatcher(8).LastEvent.Name);
                Assert.True(xe.DisposeTimer(7));
                Assert.Null(xe.FindTimer(7));
                Assert.True(xe.DisposeWatcher(8));
            }
            finally { Directory.Delete(dir, true); }
        }

        // A user interrupt is taken only while the system enables it; an abort is an interrupt
        // too; clearing the interrupt clears both and the system's flag.
        [Fact]
        public unsafe void UsrInterruptFollowsSystemEnable()
        {
            byte* sys = (byte*)Module1.Sys();
            try
            {
                sys[110] = 0;
                GQIpXE.SetUsrInteruptFlag();
                Assert.False(GQIpXE.UsrInteruptFlagSet());
                sys[110] = 1;
                GQIpXE.SetUsrInteruptFlag();
                Assert.True(GQIpXE.UsrInteruptFlagSet());
                Assert.Equal(1, sys[109]);
                GQIpXE.ClearUsrInteruptFlag();
                Assert.False(GQIpXE.UsrInteruptFlagSet());
                Assert.Equal(0, sys[109]);
                GQIpXE.SetUsrAbortFlag();
                Assert.True(GQIpXE.UsrInteruptFlagSet() && GQIpXE.UsrAbortFlagSet());
            }
            finally
            {
                sys[110] = 0;
                GQIpXE.ClearUsrInteruptFlag();
            }
        }
    }
}
