using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GDef;
using GSys;
using Xunit;

namespace GSys.Tests
{
    public class TestExecBox : GSysExecBox
    {
        public bool Key(Keys k) { return ProcessDialogKey(k); }
    }

    [Collection("UI")]
    public class PagesTests
    {
        private readonly UiFixture _f;
        public PagesTests(UiFixture f) { _f = f; }

        private T OnUi<T>(System.Func<T> f) { return (T)_f.UI.MW.Invoke(f); }

        // The main menu is built from the layout XML; an item's action comes from its
        // Action attribute.
        [Fact]
        public void MainMenuFromLayoutXml()
        {
            _f.UI.StateFromXmlString(new GSysString("<Form><MainMenu><MenuItem DsgName=\"File\"><Text>File</Text>" +
                "<MenuItem DsgName=\"SaveLog\" Action=\"SaveToFileAs\"><Text>Save as</Text></MenuItem></MenuItem></MainMenu></Form>"));
            GSysMenuItem save = OnUi(() => _f.UI.MW.MainMenu.MenuItems[0].MenuItems[0] as GSysMenuItem);
            Assert.Equal("Save as", save.Text);
            Assert.Equal((int)ActionId.AcIdSaveToFileAs, save.ActionId);
        }

        // A rich text page in a container, searched through the main window's
        // find box: the box takes the selected text and finds its next occurrence.
        [Fact]
        public void TextPageSearchedThroughFindBox()
        {
            DemoMW mw = _f.UI.MW;
            GRichTextBox page = mw.AddGRichTextBox("Notes", "bolt nut bolt", ContainerIndex.MainWIdx);
            int at = OnUi(() =>
            {
                page.Select(0, 4);
                mw.ShowFindBox(page);
                GSysFindReplaceBox box = mw.FindReplaceBox;
                Assert.Equal("bolt", box.StringToFind);
                box.Controls.OfType<Button>().First(b => b.Text == "Find next").PerformClick();
                box.Hide();
                return page.SelectionStart;
            });
            Assert.Equal(9, at);
        }

        // A tree page shows the data nodes of its root (here the folders of a directory).
        [Fact]
        public void TreePageShowsDataNodes()
        {
            string dir = Path.Combine(Services.InstDir, "tree");
            Directory.CreateDirectory(Path.Combine(dir, "alpha"));
            Directory.CreateDirectory(Path.Combine(dir, "beta"));
            DemoMW mw = _f.UI.MW;
            GTreeView tree = mw.AddGTreeView("Files", null, ContainerIndex.DBXplorerWIdx);
            tree.InitRoot(new GDirectories(dir), false);
            string[] names = OnUi(() => tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal(new[] { "alpha", "beta" }, names);
            // Selecting a node marks it alone and reports its data node.
            TreeViewSelectChangedEventArgs sel = null;
            tree.TreeViewSelectChanged += (s, e) => sel = e;
            OnUi(() => tree.SelectedNode = tree.Nodes[1]);
            Assert.Equal("beta", ((ISysTreeDataNode)sel.FirstObject).Text);
            Assert.Same(tree.Nodes[1], OnUi(() => tree.FirstMarkedNode()));
        }

        // A page's info box is empty until it shows a text.
        [Fact]
        public void InfoBoxEmptyUntilTextShown()
        {
            bool[] empty = OnUi(() =>
            {
                using (GSysPicTextInfoBox box = new GSysPicTextInfoBox(null))
                {
                    bool before = box.Empty;
                    box.ExecShowInfoBox("Probe not calibrated", null, null);
                    return new[] { before, box.Empty };
                }
            });
            Assert.Equal(new[] { true, false }, empty);
        }

        // A data grid page cuts its selected row on Ctrl+X: the paste list then holds that row's
        // record alone, not what an earlier Ctrl+C copied.
        [Fact]
        public void GridCutPutsOnlyTheCutRowInPasteList()
        {
            int dsc = new GSysString("$N").IntDsc();
            DemoRecord[] recs = new DemoRecord[3];
            for (int i = 0; i < 3; i++)
            {
                recs[i] = new DemoRecord();
                recs[i].Fields[dsc] = "Part" + i;
            }
            GDataGrid grid = _f.UI.MW.AddGDataGrid("Grid", "<Root><DataGrid><DataView><DataTable TableName=\"Parts\">" +
                "<DataColumn Dsc=\"$N\"/></DataTable></DataView></DataGrid></Root>", ContainerIndex.MainWIdx);
            MethodInfo key = typeof(GSysDataGrid).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            object[] paste = OnUi(() =>
            {
                grid.MakeTopPage();
                foreach (DemoRecord r in recs) grid.AddItemToBuf(r);
                grid.CallUpdDataGrid();
                grid.Select(0);
                key.Invoke(grid, new object[] { new KeyPressEventArgs((char)3) });
                grid.UnSelect(0);
                grid.Select(2);
                key.Invoke(grid, new object[] { new KeyPressEventArgs((char)24) });
                return new[] { grid.DataBuffer.get_PasteItemAtn(1), grid.DataBuffer.get_PasteItemAtn(2) };
            });
            Assert.Same(recs[2], paste[0]);
            Assert.Null(paste[1]);
        }

        // Tool strips draw their item text in the control text colour.
        [Fact]
        public void ToolStripsDrawTextInControlTextColour()
        {
            Color[] fore = OnUi(() =>
            {
                using (GSysToolStrip strip = new GSysToolStrip(null))
                using (GSysShortcutToolStrip shortcut = new GSysShortcutToolStrip())
                    return new[] { strip.ForeColor, shortcut.ForeColor };
            });
            Assert.Equal(new[] { SystemColors.ControlText, SystemColors.ControlText }, fore);
        }

        // The command box runs its text on Return and keeps it in its history.
        [Fact]
        public void ExecBoxRunsCommandOnReturn()
        {
            string got = OnUi(() =>
            {
                TestExecBox eb = new TestExecBox();
                string cmd = null;
                eb.ExecCmd += (s, e) => cmd = e._Command;
                eb.Text = "MOVE X10";
                Assert.True(eb.Key(Keys.Return));
                Assert.Equal("MOVE X10", eb.Items[0]);
                return cmd;
            });
            Assert.Equal("MOVE X10", got);
        }
    }
}
