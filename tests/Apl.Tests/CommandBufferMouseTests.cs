using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    /// <summary>The command buffer's lines and characters marked with the mouse, and the marked lines dragged.</summary>
    [Collection("Cmd")]
    public class CommandBufferMouseTests
    {
        /// <summary>The main buffer with the lines typed, each after an Insert; a(lse) on the window thread.</summary>
        static void Run(System.Action<GQMainLSEPage> a, params string[] lines)
        {
            GQMainLSEPage lse = CmdHost.MainLSE;
            CmdHost.User(() =>
            {
                lse.NewCmdBuf(false);
                CmdHost.Type(lse, lines[0]);
                for (int i = 1; i < lines.Length; i++)
                {
                    lse.HandleMenuItemAction(null, new GMenuItemActionInfo(MenuItemActionBy.ByOnClick) { ActionId = ActionId.AcIdInsert });
                    CmdHost.Type(lse, lines[i]);
                }
                try { a(lse); } finally { lse.ResetSelecting(); lse.NewCmdBuf(false); }
            });
        }

        /// <summary>The point of column col (-1: the select area) on line.</summary>
        static Point At(GQBaseLSEPage p, int line, int col)
        {
            return new Point(col < 0 ? 20 : p.EditAreaLeft + (int)(p.CharWidth * col), (int)(p.LineHeight * (line - 0.5f)));
        }

        /// <summary>The left button pressed at (line, col), the pointer moved with it to (toline, tocol).</summary>
        static void Drag(GQBaseLSEPage p, int line, int col, int toline, int tocol)
        {
            Point a = At(p, line, col), b = At(p, toline, tocol);
            Mouse(p, "OnMouseDown", a);
            Cursor.Position = p.PointToScreen(b);
            Mouse(p, "OnMouseMove", b);
        }

        static void Mouse(Control c, string on, Point p)
        {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        // A drag in the select area from line 1 to line 3 marks lines 1 and 2 (up to the line before the
        // pointer); a drag in the text of the active line then marks its columns between the press and the
        // pointer, and no line stays marked.
        [Fact]
        public void DragMarksLinesInSelectAreaAndColumnsInText()
        {
            object[] marked = null;
            string text = "";
            uint lines = 9;
            Run(l =>
            {
                Drag(l, 1, -1, 3, -1);
                marked = new object[] { l.MarkedLinesCount, ((GKQStatement)l[1]).Text, ((GKQStatement)l[2]).Text };
                Drag(l, 3, 1, 3, 4);
                text = l.StringToFind;
                lines = l.MarkedLinesCount;
            }, "MEAS(P1)", "PRINT(P1)", "DIST(P2)");
            Assert.Equal(new object[] { 2u, "MEAS(P1)", "PRINT(P1)" }, marked);
            Assert.Equal("IST", text);
            Assert.Equal(0u, lines);
        }

        unsafe delegate void MarkFld(int* col);
        unsafe delegate void MarkLns(uint* line, bool forde);

        // Marking past the page top (a line below 1) runs from the anchor to the last line, at once; marking
        // from inside a field into an earlier field ends at the mouse-down column, into a later one it runs
        // from there to the end of the field pressed in.
        [Fact]
        public unsafe void MarkingPastTopAndIntoOtherFieldKeepsAnchor()
        {
            GQMainLSEPage l = CmdHost.MainLSE;
            MarkFld fld = (MarkFld)System.Delegate.CreateDelegate(typeof(MarkFld), l,
                typeof(GQBaseLSEPage).GetMethod("MarkFldColumns", BindingFlags.NonPublic | BindingFlags.Instance));
            MarkLns lns = (MarkLns)System.Delegate.CreateDelegate(typeof(MarkLns), l,
                typeof(GQBaseLSEPage).GetMethod("MarkLines", BindingFlags.NonPublic | BindingFlags.Instance));
            int bgn = 0, end = 0;
            string later = null;
            object[] marked = null;
            try
            {
                CmdHost.User(() =>
                {
                    l.NewCmdBuf(false);
                    CmdHost.Type(l, "MEAS(P1,P2)");
                    foreach (string s in new[] { "PRINT(P1)", "DIST(P2)", "PRINT(P2)" })
                    {
                        l.HandleMenuItemAction(null, new GMenuItemActionInfo(MenuItemActionBy.ByOnClick) { ActionId = ActionId.AcIdInsert });
                        CmdHost.Type(l, s);
                    }
                    int col = 5, lb, le;
                    Mouse(l, "OnMouseDown", At(l, 1, 9));
                    fld(&col);
                    l.NthLineSec(1, &lb, &le);
                    bgn = lb; end = le;
                    col = 9;
                    Mouse(l, "OnMouseDown", At(l, 1, 5));
                    fld(&col);
                    later = l.StringToFind;
                    Drag(l, 2, -1, 3, -1);
                });
                System.IAsyncResult r = l.BeginInvoke(new System.Action(() =>
                {
                    int line = -2;
                    lns((uint*)&line, false);
                }));
                Assert.True(r.AsyncWaitHandle.WaitOne(5000), "marking past the top did not end within 5 s");
                CmdHost.User(() => marked = new object[] { l.MarkedLinesCount, ((GKQStatement)l[1]).Text, ((GKQStatement)l[3]).Text });
            }
            finally
            {
                CmdHost.User(() => { l.ResetSelecting(); l.NewCmdBuf(false); });
            }
            Assert.Equal(9, end);
            Assert.InRange(bgn, 1, 9);
            Assert.Equal("P1", later);
            Assert.Equal(new object[] { 3u, "PRINT(P1)", "PRINT(P2)" }, marked);
        }

        // The buffer as drag source hands on its marked lines in order; moved onto the last line they
        // land before it.
        [Fact]
        public void MarkedLinesDragAndDropBeforeLine()
        {
            object[] items = null;
            string[] shown = null;
            Run(l =>
            {
                l.MarkLine(1, false);
                l.MarkLine(2, false);
                items = new object[] { l.ItemsToDrop, ((GKQStatement)l[1]).Text, ((GKQStatement)l[2]).Text };
                Point scr = l.PointToScreen(At(l, 4, 2));
                l.DropDataHere(new DragEventArgs(null, 0, scr.X, scr.Y, DragDropEffects.Move, DragDropEffects.Move), l, (uint)DragDropEffects.Move);
                shown = new string[l.Lines];
                for (int i = 0; i < shown.Length; i++) shown[i] = l.NthLine(i + 1);
            }, "MEAS(P1)", "PRINT(P1)", "DIST(P2)", "PRINT(P2)");
            Assert.Equal(new object[] { 2, "MEAS(P1)", "PRINT(P1)" }, items);
            Assert.Equal(new[] { "DIST(P2)", "MEAS(P1)", "PRINT(P1)", "PRINT(P2)" }, shown);
        }
    }
}
