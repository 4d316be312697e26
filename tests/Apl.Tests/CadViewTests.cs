using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GCad;
using GSys;
using OCAS;
using Xunit;
using static Apl.Tests.TableMeasTests;

namespace Apl.Tests
{
    /// <summary>The CAD views through the main window's calls, as the kernel made them.</summary>
    [Collection("AplWnd")]
    public unsafe class CadViewTests
    {


        static Module1.CadViewRecord Record(GQViewBox vb) => Module1.CadView(vb.View);

        // Under X11 the modifier keys come from the driver's key table; a test holds Shift there.
        static void HoldShift(bool on)
        {
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object kb = x11.GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] tbl = (byte[])kb.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kb);
            tbl[0x10] = (byte)(on ? 0x80 : 0);
        }

        static void Move(GQViewBox vb, MouseButtons b, int x, int y)
            => typeof(GQBaseViewBox).GetMethod("PerformMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(vb, new object[] { new MouseEventArgs(b, 0, x, y, 0) });

        // A view opened with a file shows that document of the session; resize,
        // Shift-drags (rotate, pan, zoom) and the wheel reach the view, whose record holds them.
        [Fact]
        public void ViewWithFile_ShowsDocument_RecordsSizeAndMouse()
        {
            GMW mw = AplWnd.Get();
            GQViewBox vb = mw.AddViewBox("FileView", "part1.step", ContainerIndex.MainWIdx, false);
            Assert.True(vb.Viewer.SelectedDoc.Doc == GCadStatic.Session().GetDocByName(K("part1.step")));
            vb.Size = new Size(321, 234);
            HoldShift(true);
            try
            {
                Move(vb, MouseButtons.Left, 10, 20);
                Move(vb, MouseButtons.Middle, 30, 40);
                Move(vb, MouseButtons.Right, 50, 60);
            }
            finally { HoldShift(false); }
            typeof(GQBaseViewBox).GetMethod("PerformMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(vb, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
            Module1.CadViewRecord r = Record(vb);
            Assert.Equal(vb.ClientRectangle.Width, r.Width);
            Assert.Equal(1, r.Rotations);
            Assert.Equal(1, r.Pans);
            Assert.Equal(2, r.Zooms);
            Assert.Equal(50, r.MouseX);
            vb.ReFresh(true);
            Assert.True(r.FitAlls > 0 && r.Redraws > 0);
        }

        // The layout (legend) view opens on a view and clears its background to white.
        [Fact]
        public void LegendView_OpensOnView_WhiteBackground()
        {
            GMW mw = AplWnd.Get();
            mw.AddViewBox("LegendSrc", null, ContainerIndex.MainWIdx, false);
            GQLegendViewBox lv = mw.AddLegendViewBox("Legend", "LegendSrc", ContainerIndex.MainWIdx,
                new RectangleF(0, 0, 210, 297), new RectangleF(10, 10, 100, 100));
            Assert.NotNull(lv);
            Assert.Equal(new[] { 1.0, 1.0, 1.0 }, Module1.CadView(lv.View).Background);
        }

        // The document tree lists the session's documents and follows adds and removes.
        [Fact]
        public void DocTree_FollowsSessionAddsAndRemoves()
        {
            AplWnd.Get();
            OcDocTreeView tree = Find<OcDocTreeView>(GCadStatic.CadTreeViews as Control);
            GSession s = GCadStatic.Session();
            KOCXDEDoc* d = s.AddDoc(K("TreeSessDoc"), K("tree.step"));
            Assert.Contains(tree.Nodes.Cast<TreeNode>(), n => n.Text == "TreeSessDoc: tree.step");
            Assert.True(tree.CurrentDocument.Document == d);
            s.RemoveDocByName(K("TreeSessDoc"));
            Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => n.Text == "TreeSessDoc: tree.step");
        }

        // A group added in the view shows in the group tree below the document's
        // root, whose node is captioned as the document.
        [Fact]
        public void GroupTree_ShowsAddedGroupBelowDocumentRoot()
        {
            GMW mw = AplWnd.Get();
            GQViewBox vb = mw.AddViewBox("GroupView", "groups.step", ContainerIndex.MainWIdx, false);
            KOCXDEDoc* d = vb.Viewer.SelectedDoc.Doc;
            vb.Viewer.SelectionMode = ViwrSelMode.SelectGroups;
            vb.Viewer.SelectSubgroup(d->m_NumGr);
            TreeView tree = (TreeView)vb.GroupView;
            tree.Nodes[0].ExpandAll();
            vb.AddGroup("Holes", KBaseGeoEle.GeoTyp.Cyl);
            TreeNode doc = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("groups.step", doc.Text);
            TreeNode root = doc.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("groups.step", root.Text);
            Assert.Contains(root.Nodes.Cast<TreeNode>(), n => n.Text == "Holes");
        }
    }
}
