using System.Reflection;
using System;
using System.IO;
using System.Windows.Forms;
using Apl;
using GCad;
using GSys;
using Microsoft.Win32;
using Xunit;

namespace Apl.Tests
{
    /// <summary>The start's statics (GQ6Static.InitInst) once, with the install key GSysEnv reads in a private registry.</summary>
    internal static class AplStatics
    {
        public static void Start()
        {
            lock (typeof(AplStatics))
            {
                if (GSysDllStatic.Static != null) return;
                KernelStart.SetInstDir();
                GQ6Static.InitInst("Apl");
            }
        }
    }

    /// <summary>
    /// The main window the pages reach through Module1 (GQ6Static.UIs.MainUI.MainWnd): a GMW built on the
    /// test thread, not shown, without the window thread of GMainUI, with the CAD pages the start adds. It
    /// belongs to the thread that made it, so the test classes that use it share the collection "AplWnd".
    /// </summary>
    internal class AplWnd : GMainUI
    {
        static GMW _mw;
        public override GMW MainWnd { get { return _mw; } }

        public static GMW Get()
        {
            AplStatics.Start();
            if (_mw == null)
            {
                _mw = new GMW();
                _mw.CreateControl();
                GQ6Static.UIs.MainUI = (GMainUI)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(AplWnd));
                GQ6Static.UIs.MainUIForm = _mw;
                // The CAD pages and the measuring NPt view box that the start adds.
                _mw.AddCadTreeViewsPage("CadTrees", ContainerIndex.LeftWIdx);
                _mw.AddCadDialogPage("CadDialog", ContainerIndex.RightWIdx);
                _mw.CadViewService.AddNptViewBox(CntnrIdxCad.ContainerNPtViewBox);
            }
            return _mw;
        }
    }

    [Collection("AplWnd")]
    public unsafe class TableMeasTests : IDisposable
    {
        // The table pages share one object dialog page, which polls on this thread's message loop; it
        // leaves its container with the test so that it does not tick into the modal boxes of other tests.
        public void Dispose() { ReleaseTableObjDialogPage(); }

        internal static void ReleaseTableObjDialogPage()
        {
            FieldInfo f = typeof(GQTablePage).GetField("_TableObjDialogPage", BindingFlags.NonPublic | BindingFlags.Static);
            if (f.GetValue(null) != null) { ((GQTableObjDialogPage)f.GetValue(null)).MakeTopPage(); AplWnd.Get().DeletePage("TableObjDialog".GetHashCode()); }
            f.SetValue(null, null);
        }

        internal static T Find<T>(Control c) where T : Control
        {
            if (c is T t) return t;
            foreach (Control k in c.Controls) { T f = Find<T>(k); if (f != null) return f; }
            return null;
        }

        const string EvaCols = "<Table><TableColHdr Dsc=\"A\" Visible=\"Yes\"/><TableColHdr Dsc=\"N\" Visible=\"Yes\"/></Table>";

        internal static KString* K(string s)
        {
            KString* k = (KString*)NativeHeap.Alloc((uint)sizeof(KString));
            KStrings.Set(k, s);
            return k;
        }

        // The evaluation table gets one row per symbol name (a second add is refused), a value
        // typed into the active row's cell is written to that row's record and shown in the cell, and
        // removing a name drops its row.
        [Fact]
        public void EvaTableAddsRowsAndEditsCell()
        {
            AplStatics.Start();
            GQEditEvaPage p = new GQEditEvaPage(GXmlElement.TopFromString(EvaCols));
            KString* e1 = K("E1"), e2 = K("E2");
            Assert.True(p.AddESy(e1));
            Assert.True(p.AddESy(e2));
            Assert.False(p.AddESy(e1));
            Assert.Equal(2u, p.Lines);
            p.ActiveLine = 2;
            p.ActiveCell = 1;
            p.SaveActiveCell("1.25");
            Assert.Equal("1.25", p.CellText(2, p.GetCellDsc(1)));
            Assert.Equal("", p.CellText(1, p.GetCellDsc(1)));
            Assert.True(p.RemoveESy(e1));
            Assert.Equal(1u, p.Lines);
            Assert.Same(p.FindEva(e2), p.get_EvaAtn(1));
        }

        // Only marked rows are deleted (with none marked, nothing), and Load is offered only
        // while a row is active.
        [Fact]
        public void EvaTableDeletesMarkedRowsOnly()
        {
            AplStatics.Start();
            GQEditEvaPage p = new GQEditEvaPage(GXmlElement.TopFromString(EvaCols));
            p.AddESy(K("M1"));
            p.AddESy(K("M2"));
            p.AddESy(K("M3"));
            Assert.Equal(ActionCode.AcCodeDsb, p[ActionId.AcIdLoad]);
            p.DeleteMarkedLines(false);
            Assert.Equal(3u, p.Lines);
            p.get_EvaAtn(2).Marked = true;
            Assert.True(p.MarkedItemsFound);
            p.DeleteMarkedLines(false);
            Assert.Equal(2u, p.Lines);
            Assert.Null(p.FindEva(K("M2")));
            p.ActiveLine = 1;
            Assert.Equal(ActionCode.AcCodeEnb, p[ActionId.AcIdLoad]);
        }

        // The measuring page built as the main window builds it: once it waits for the user its
        // visual measuring page shows the page's points, and a row picked in another view (select-line
        // event for these points) becomes the table's active line; the page's own event is ignored.
        [Fact]
        public void NPtMeasPageFollowsPickedLine()
        {
            GMW mw = AplWnd.Get();
            GQNPtMeasPage p = new GQNPtMeasPage(null);
            mw.AddToContainer("NPtMeas", p, ContainerIndex.RightWIdx);
            p.CreateTableObjDialogPage();
            mw.CadViewService.AddNptViewBox(CntnrIdxCad.ContainerNPtViewBox);
            p.CreateVisuMeasPage();
            p.InsTblObj(1, p.CreateNewObj(p.TypeOfItems), false);
            p.InsTblObj(2, p.CreateNewObj(p.TypeOfItems), false);
            p.EnableUserInput();
            GQVisuPtsEle ele = p.VisuMeasPage.VisuPtsEle;
            Assert.NotNull(ele);
            Assert.Equal(2u, ele.CountPoints);
            Module1.GetCadEvntDispatcher().OnVisualizeEle(this, new VisualizeEleEventArgs(p.PageId, ele, 1, CCId.SelectLine));
            Assert.NotEqual(1u, p.ActiveLine);
            Module1.GetCadEvntDispatcher().OnVisualizeEle(this, new VisualizeEleEventArgs(0, ele, 2, CCId.SelectLine));
            Assert.Equal(2u, p.ActiveLine);
            p.BeforeDeletePage();
        }

        // Without a measured element neither projection is offered; leaving the page drops its
        // points and the active line.
        [Fact]
        public void NPtPageWithoutElementOffersNoProjection()
        {
            AplWnd.Get();
            GQEditNPtPage p = new GQEditNPtPage(null);
            p.InsTblObj(1, p.CreateNewObj(p.TypeOfItems), false);
            p.ActiveLine = 1;
            Assert.Equal(ActionCode.AcCodeDsb, p[ActionId.AcIdProjToAct]);
            Assert.Equal(ActionCode.AcCodeDsb, p[ActionId.AcIdProjToNom]);
            Assert.False(p.ProjectAllNPtToAct());
            p.Leaving();
            Assert.Equal(0u, p.Lines);
            Assert.Equal(0u, p.ActiveLine);
            p.BeforeDeletePage();
        }

        // The evaluation page built as the main window builds it, with its visual evaluation page
        // on the same results element: entering it sets the evaluation phase, readies the element and
        // brings the visual page into its container; leaving it empties the table and takes the visual page out.
        [Fact]
        public void EvaEvalPageEntersAndLeavesEvalPhase()
        {
            GMW mw = AplWnd.Get();
            GQEvaEvalPage p = new GQEvaEvalPage(GXmlElement.TopFromString(EvaCols));
            mw.AddToContainer("EvaEval", p, ContainerIndex.RightWIdx);
            p.CreateTableObjDialogPage();
            p.CreateVisuEvalPage(null);
            Assert.True(p.AddESy(K("E1")));
            p.EnableUserInput();
            Assert.Equal(GMW.PhaseId.PhaseIdEval, mw.IpPhaseCode);
            Assert.True(p.VisuEvaEle.VisuEleReady);
            GQVisuEvalPage vp = mw.FindTabPage("VisuEval".GetHashCode()) as GQVisuEvalPage;
            Assert.Same(p.VisuEvaEle, vp.VisuEvaEle);
            p.PrepareToExitPage();
            Assert.Equal(0u, p.Lines);
            Assert.False(p.VisuEvaEle.VisuEleReady);
            Assert.Null(mw.FindTabPage("VisuEval".GetHashCode()));
        }

        // A view box added through the main window is found by its name and becomes the
        // active model; a document handed to the new view is shown in it.
        [Fact]
        public void AddViewBoxIsFoundByName()
        {
            GMW mw = AplWnd.Get();
            OCAS.KOCXDEDoc* d = GCadStatic.Session().AddDoc(K("AplViewDoc"), K("aplview.step"));
            GQViewBox vb = mw.CadViewService.AddViewBox("AplView", d, ContainerIndex.MainWIdx, false);
            Assert.NotNull(vb);
            Assert.Same(vb, mw.CadViewService.get_CadViewBox("AplView"));
            Assert.Equal("AplView", mw.CadViewService.ActiveModelName);
            GQViewBox vb2 = mw.AddViewBox("AplView2", null, ContainerIndex.MainWIdx, false);
            Assert.Same(vb2, mw.CadViewService.get_CadViewBox("AplView2"));
        }

        // The NPt pages use the chosen view while it is in the window, otherwise the measuring
        // NPt view box.
        [Fact]
        public void NPtViewToUseFallsBackToMeasuringViewBox()
        {
            GMW mw = AplWnd.Get();
            GQViewBox npt = mw.CadViewService.AddNptViewBox(CntnrIdxCad.ContainerNPtViewBox);
            GQViewBox vb = mw.AddViewBox("AplChosenView", null, ContainerIndex.MainWIdx, false);
            mw.NPtViewToUse = null;
            Assert.Same(npt, GQEditNPtPage.NPtViewToUse);
            mw.NPtViewToUse = vb;
            Assert.Same(vb, GQEditNPtPage.NPtViewToUse);
            mw.DeletePage(vb.PageId);
            Assert.Same(npt, GQEditNPtPage.NPtViewToUse);
            mw.NPtViewToUse = null;
        }
    }
}
