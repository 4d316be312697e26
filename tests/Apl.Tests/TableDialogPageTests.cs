using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GSys;
using Xunit;
using static Apl.Tests.TableMeasTests;

namespace Apl.Tests
{
    [Collection("AplWnd")]
    public class TableDialogPageTests : IDisposable
    {
        public void Dispose() { ReleaseTableObjDialogPage(); }

        // The measuring page as the main window opens it: after its active line changes, two ticks of the
        // shared dialog page's timer pass with the program still running, the dialog page still hidden, and an
        // object changed for the picked row is the one the dialog page, on top, shows.
        [Fact]
        public void TableLineChangeOutlivesDialogTicks()
        {
            GMW mw = AplWnd.Get();
            GQNPtMeasPage p = mw.AddGQNPtMeasPage("NPtMeasTicks", GSysDllStatic.Static.DBsMgr.LoadSysStr("MainNPtMeas"), ContainerIndex.MainWIdx);
            p.InsTblObj(1, p.CreateNewObj(p.TypeOfItems), false);
            p.InsTblObj(2, p.CreateNewObj(p.TypeOfItems), false);
            p.ActiveLine = 2;
            for (Stopwatch w = Stopwatch.StartNew(); w.ElapsedMilliseconds < 1500; Thread.Sleep(20))
                Application.DoEvents();
            Assert.Null(mw.FindTabPage("TableObjDialog".GetHashCode()));
            GQTableObjDialogPage d = (GQTableObjDialogPage)typeof(GQTablePage).GetField("_TableObjDialogPage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            d.MakeTopPage();
            Module1.GetDBsEvntDispatcher().OnDscObjChanged(p, new DscObjChangedEventArgs(p.PageId, p.ActiveObj, 0));
            Assert.Same(p.ActiveObj, d.ActiveTblObj);
            p.BeforeDeletePage();
        }
    }
}
