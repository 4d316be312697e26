using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    public class StartPathTests
    {
        // The static start creates the program's system object and DB manager for GSys.
        [Fact]
        public void InitInstPublishesSystemAndDBsManager()
        {
            AplStatics.Start();
            Assert.Same(GQ6Static.Static, GSysDllStatic.Static);
            Assert.IsType<Apl.GDBsMgr>(GSysDllStatic.Static.DBsMgr);
            Assert.Same(GQ6Static.UIs, GSysDllStatic.Static.Guis);
        }

        // The entry gate refuses a locked global password without the licence flag
        // while protection is on, and lets an unlocked, unlicensed program in.
        [Fact]
        public unsafe void EnterPageFollowsSecurityState()
        {
            AplStatics.Start();
            int* sec = (int*)Module1.QSecurity();
            bool prot = GQStartPage.GlobalPwdProtEnabled;
            try
            {
                sec[0] = 0;
                Module1.GlobPwdHex = "";
                Assert.False(GQStartPage.EnterPage());
                Module1.GlobPwdHex = new GSysByteArray().ToHashedHexString("gate");
                GQStartPage.GlobalPwdProtEnabled = true;
                Assert.True(GQStartPage.EnterPage());
                GQStartPage.GlobalPwdProtEnabled = false;
                Assert.False(GQStartPage.EnterPage());
            }
            finally
            {
                Module1.GlobPwdHex = "";
                System.IO.File.Delete(System.IO.Path.Combine(GDBsMgr.DataDir, "GlobalPwd.txt"));
                GQStartPage.GlobalPwdProtEnabled = prot;
            }
        }
    }

    public class DBsEventTests
    {
        // A DB object change raised on the dispatcher reaches its subscribers unchanged.
        [Fact]
        public void DBsObjChangedReachesSubscriber()
        {
            GQDBsEvntDispatcher d = new GQDBsEvntDispatcher();
            DBsObjChangedEventArgs got = null;
            d.DBsObjChanged += (s, ea) => got = ea;
            DBsObjChangedEventArgs sent = new DBsObjChangedEventArgs(7, null);
            d.OnDBsObjChanged(this, sent);
            Assert.Same(sent, got);
            Assert.False(d.RemoveDBs(7));
        }
    }

    public class TolBandTests
    {
        // A segment value typed into the list is parsed invariantly; text that is no
        // number leaves the segment as it was.
        [Fact]
        public void SetNthValueParsesPosition()
        {
            GQTolBandSegLine seg = new GQTolBandSegLine();
            Assert.True(seg.SetNthValue(GQTolBandSeg.TypCol.Pos, "1.5"));
            Assert.Equal(1.5, seg[GQTolBandSeg.TypCol.Pos]);
            Assert.False(seg.SetNthValue(GQTolBandSeg.TypCol.Pos, "x"));
            Assert.Equal(1.5, seg[GQTolBandSeg.TypCol.Pos]);
        }
    }

    public class MasterSlaveTests
    {
        // An operation marked done ends the wait, a pending or unknown one does not.
        [Fact]
        public void WaitForOperDoneFollowsDoneMark()
        {
            GQMasterSlaveMonitor m = new GQMasterSlaveMonitor(false);
            Assert.False(m.WaitForOperDone("AplTestNoOper", 0));
            Assert.True(m.SetOperDone("AplTestOper", true, true));
            Assert.True(m.WaitForOperDone("AplTestOper", 0));
            m.SetOperDone("AplTestOper", false, false);
            Assert.False(m.WaitForOperDone("AplTestOper", 0));
        }

        // A slave's data-base lock taken over from a thread that ended holding it is let go on unlock,
        // so another thread can take it.
        [Fact]
        public void LockCDBReleasesMutexTakenOverAbandoned()
        {
            System.Threading.Mutex held = null;
            System.Threading.Thread t = new System.Threading.Thread(() =>
                (held = new System.Threading.Mutex(false, GQMasterSlaveMonitor.CDBLockName)).WaitOne());
            t.Start();
            Assert.True(t.Join(5000));
            GQMasterSlaveMonitor m = new GQMasterSlaveMonitor(true);
            m.LockCDB();
            m.UnLockCDB();
            bool taken = false;
            System.Threading.Thread o = new System.Threading.Thread(() =>
            {
                System.Threading.Mutex x = new System.Threading.Mutex(false, GQMasterSlaveMonitor.CDBLockName);
                try { taken = x.WaitOne(1000); }
                catch (System.Threading.AbandonedMutexException) { taken = true; }
                if (taken) x.ReleaseMutex();
                x.Dispose();
            });
            o.Start();
            Assert.True(o.Join(5000));
            held.Dispose();
            Assert.True(taken, "another thread could not take the data-base lock after UnLockCDB");
        }
    }
}
