using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Apl;
using Calveto;
using Drareno.PlotControls;
using GCad;
using GSys;
using Xunit;
using static Apl.Tests.TableMeasTests;

namespace Apl.Tests
{
    [Collection("AplWnd")]
    public unsafe class MeasureTests : IDisposable
    {
        // The table pages share one object dialog page that polls on this thread's message loop, and the
        // evaluation pages one visual evaluation page: both go with the test.
        public void Dispose()
        {
            ReleaseTableObjDialogPage();
            FieldInfo f = typeof(GQEditEvaPage).GetField("_VisuEvalPage", BindingFlags.NonPublic | BindingFlags.Static);
            (f.GetValue(null) as GSysTabPage)?.HidePage();
            f.SetValue(null, null);
        }


        // The control is drawn on its own at the given size, out of its parent's layout.
        static Bitmap Draw(Control c, int w, int h)
        {
            c.Parent = null;
            c.Size = new Size(w, h);
            IntPtr hw = c.Handle;
            Bitmap b = new Bitmap(w, h);
            c.DrawToBitmap(b, new Rectangle(0, 0, w, h));
            return b;
        }

        static int Count(Bitmap b, Func<Color, bool> f)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (f(b.GetPixel(x, y))) n++;
            return n;
        }

        // The measuring page as the main window builds it, with the points the kernel measured (nominal-point
        // records at their positions); once it waits for the user the kernel hands over the element (of type t)
        // and the visual measuring page is shown.
        static GQVisuMeasPage Measure(EleTypes t, params double[] xy)
        {
            GMW mw = AplWnd.Get();
            GQNPtMeasPage p = new GQNPtMeasPage(GXmlElement.TopFromString(GSysDllStatic.Static.DBsMgr.LoadSysStr("MainNPtMeas")));
            mw.AddToContainer("NPtMeas" + t + xy.Length, p, ContainerIndex.RightWIdx);
            p.CreateTableObjDialogPage();
            mw.CadViewService.AddNptViewBox(CntnrIdxCad.ContainerNPtViewBox);
            p.CreateVisuMeasPage();
            for (int i = 0; i < xy.Length; i += 2)
            {
                GKQNPt pt = (GKQNPt)p.CreateNewObj(p.TypeOfItems);
                KV3* v = (KV3*)pt.GetPoint();
                v->x = xy[i];
                v->y = xy[i + 1];
                p.InsTblObj(i / 2 + 1, pt, false);
            }
            p.EnableUserInput();
            GQVisuMeasPage vp = p.VisuMeasPage;
            K3DEle* ele = (K3DEle*)NativeHeap.Alloc((uint)sizeof(K3DEle));
            ele->EleType = t;
            vp.VisuPtsEle.UseEle(ele);
            vp.MakeTopPage();
            p.BeforeDeletePage();
            return vp;
        }

        static readonly Func<Color, bool> Green = c => c.G > c.R + 60 && c.G > c.B + 60, Gold = c => c.R > 200 && c.G > 150 && c.B < 100;

        // With two points of a round element the data box light asks for more (yellow); with six
        // the actual circle is calculated (green) and the polar, deviation and histogram plots hold the six
        // points at their angles, the one off the circle deviating most.
        [Fact]
        public void MeasPagePlotsElementPoints()
        {
            Bitmap b = Draw(Find<GTrafficLight>(Measure(EleTypes.T_PLAN, 11, 2, 1, 12.5)), 200, 18);
            Assert.True(Count(b, Gold) > 0);
            Assert.Equal(0, Count(b, Green));
            GQVisuMeasPage vp = Measure(EleTypes.T_PLAN, 11, 2, 6, 10.66, -4.5, 11.526, -9, 2, -4, -6.66, 6, -6.66);
            b = Draw(Find<GTrafficLight>(vp), 200, 18);
            Assert.True(Count(b, Green) > 0);
            Assert.Equal(0, Count(b, Gold));
            QuadControl q = Find<QuadControl>(vp);
            PolarPlotControl polar = (PolarPlotControl)q.TopLeft;
            DevControl dev = (DevControl)q.BottomLeft;
            Assert.Equal(6, polar.Points.Count);
            Assert.Equal(6, dev.Deviations.Count);
            Assert.Equal(6, ((HistControl)q.BottomRight).Deviations.Count);
            Assert.InRange(polar.Points[2].X, 115f, 125f);
            Assert.InRange(polar.Points[3].X, 175f, 185f);
            for (int i = 0; i < 6; i++)
                Assert.True(i == 2 || dev.Deviations[2].Value > dev.Deviations[i].Value);
            // The table shows the X the kernel wrote into the third point, and an X typed into its cell moves it
            // in the plots (from 120° to about 70°) once the page updates.
            GQNPtMeasPage p = Find<GQNPtMeasPage>(AplWnd.Get().FindTabPage(("NPtMeas" + EleTypes.T_PLAN + 12).GetHashCode()));
            Assert.Equal("-4.5", p.CellText(3, p.GetCellDsc(1)));
            p.ActiveLine = 3;
            p.ActiveCell = 1;
            p.SaveActiveCell("4.5");
            vp.MakeTopPage();
            Assert.InRange(polar.Points[2].X, 60f, 80f);
        }

        // The visual measuring page brought to the front before the kernel handed it an element
        // shows no light and calculates nothing.
        [Fact]
        public void MeasPageShownBeforeAnyElement()
        {
            GMW mw = AplWnd.Get();
            GQVisuMeasPage vp = new GQVisuMeasPage(null);
            mw.AddToContainer("VisuMeasNoEle", vp, ContainerIndex.RightWIdx);
            vp.MakeTopPage();
            Assert.False(vp.ReCalculate());
            vp.HidePage();
        }


        // The visual evaluation page lists the evaluations of the page it shows by their symbol names.
        [Fact]
        public void EvalPageListsEvaluationsByName()
        {
            GMW mw = AplWnd.Get();
            GQEvaEvalPage p = new GQEvaEvalPage(null);
            mw.AddToContainer("EvaEvalNames", p, ContainerIndex.RightWIdx);
            p.CreateTableObjDialogPage();
            p.CreateVisuEvalPage(null);
            p.AddESy(K("CIR1.D"));
            p.AddESy(K("PLN2.F"));
            p.UpdVisuEvaEle(null);
            p.EnableUserInput();
            ListBox l = Find<ListBox>(mw.FindTabPage("VisuEval".GetHashCode()));
            Assert.Equal(new object[] { "CIR1.D", "PLN2.F" }, l.Items.Cast<object>());
            p.PrepareToExitPage();
        }

        // The measuring and evaluation pages made from the page XML the start passes have their
        // columns, and a value typed into a cell shows in it.
        [Fact]
        public void StartPagesHaveTheirColumns()
        {
            GMW mw = AplWnd.Get();
            GQTablePage npt = mw.AddGQNPtMeasPage("NPtMeasCols", GSysDllStatic.Static.DBsMgr.LoadSysStr("MainNPtMeas"), ContainerIndex.MainWIdx);
            GQTablePage eva = mw.AddGQEvaEvalPage("EvaEvalCols", GSysDllStatic.Static.DBsMgr.LoadSysStr("MainEvaEval"), ContainerIndex.MainWIdx);
            foreach (GQTablePage p in new[] { npt, eva })
            {
                p.InsTblObj(1, p.CreateNewObj(p.TypeOfItems), false);
                p.ActiveLine = 1;
                p.ActiveCell = 2;
                p.SaveActiveCell("2.5");
                Assert.NotEqual(0, p.GetCellDsc(3));
                Assert.Equal("2.5", p.CellText(1, p.GetCellDsc(2)));
                p.BeforeDeletePage();
            }
        }

        // The band's segments come from the kernel's points and go back to them unchanged; the
        // display draws them, the selected one in red.
        [Fact]
        public void TolBandDrawsSegmentsAfterPointExchange()
        {
            AplWnd.Get();
            GQEditTolBandPage pg = new GQEditTolBandPage(null);
            GQTolBandListView lv = pg.ListView;
            DBs.KQPtsRAB* apts = (DBs.KQPtsRAB*)NativeHeap.Alloc((uint)sizeof(DBs.KQPtsRAB));
            Module1.PtsAddXY(apts, 0, 0);
            Module1.PtsAddXY(apts, 10, 0.5);
            Module1.PtsAddXY(apts, 20, -0.5);
            lv.SetupSegments(apts);
            lv.APtsToSegments();
            lv.SegmentsToAPts();
            lv.APtsToSegments();
            Assert.Equal(3, lv.Items.Count);
            Assert.Equal(3, Module1.PtsCount(apts));
            Assert.Equal(0.5, lv.MakeSegmentArray()[1][GQTolBandSeg.TypCol.Cor]);
            Assert.Equal(20, lv.MakeSegmentArray()[2][GQTolBandSeg.TypCol.Pos]);
            IntPtr h = lv.Handle;
            lv.Items[2].Selected = true;
            Bitmap b = Draw(pg.Display, 300, 200);
            Assert.True(Count(b, c => c.R < 80 && c.G < 80 && c.B < 80) > 20);
            Assert.True(Count(b, c => c.R > 200 && c.G < 60 && c.B < 60) > 20);
        }
    }
}
