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
    /// A main window on the test thread with the dialog container shown, published as the main UI the
    /// kernel's getters read (GMainUI's own start, the window thread, is not run here).
    /// </summary>
    static class CmdHost
    {
        static GMW _mw;

        public static GMW MW
        {
            get
            {
                if (_mw != null) return _mw;
                string dir = Path.Combine(Path.GetTempPath(), "apl-cmd-tests") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dir);
                if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                    Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
                string maker = typeof(DrareNoClassId).Name.Replace("ClassId", "");
                string product = typeof(GSysEnv).GetMethod("QuindosInstDir").Name.Replace("InstDir", "") + "7";
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey("Software\\" + maker + "\\" + product))
                    k.SetValue("InstDir", dir);
                if (GQ6Static.UIs == null) GQ6Static.InitInst("Apl");
                _mw = new GMW();
                _mw.StateFromXmlString(new GSysString("<Form><PPXplorer Visible=\"No\"/><MainW Visible=\"Yes\"/><DBXplorer Visible=\"No\"/><LeftW Visible=\"Yes\"/>" +
                    "<RightW Visible=\"No\"/><PropsW Visible=\"No\"/><DialogW Visible=\"Yes\"/>" +
                    "<DesktopBounds><X>0</X><Y>0</Y><Width>1000</Width><Height>700</Height></DesktopBounds></Form>"));
                _mw.Show();
                GMainUI ui = (GMainUI)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GMainUI));
                typeof(GMainUI).GetField("_smw", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, _mw);
                GQ6Static.UIs.MainUI = ui;
                return _mw;
            }
        }

        /// <summary>The main command buffer and command tree as the start adds them.</summary>
        public static GQMainLSEPage MainLSE
        {
            get
            {
                GMW mw = MW;
                if (mw.MainLSE == null)
                {
                    mw.MainLSE = mw.AddGQMainLSEPage("CmdBuf", null, ContainerIndex.MainWIdx);
                    mw.MainCmdTree = mw.AddGQCmdTreePage("CmdTree", null, ContainerIndex.LeftWIdx);
                }
                return mw.MainLSE;
            }
        }

        /// <summary>Runs f on an interpreter thread, pumping this thread's messages until it ends.</summary>
        public static T OnIpThread<T>(Func<T> f, Action whenWaiting, Func<bool> waiting)
        {
            T r = default(T);
            Thread t = new Thread(() => r = f());
            t.Start();
            while (!waiting()) Application.DoEvents();
            whenWaiting();
            while (!t.Join(10)) Application.DoEvents();
            return r;
        }

        public static void Type(Control c, string s)
        {
            MethodInfo kp = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char ch in s) kp.Invoke(c, new object[] { new KeyPressEventArgs(ch) });
        }
    }

    public class CommandTests
    {
        // J008A-5: the interpreter waits in the main command buffer; a line typed there and ended with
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
    }
}
