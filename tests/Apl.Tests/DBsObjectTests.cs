using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DBs;
using GDef;
using GSys;
using Xunit;

namespace Apl.Tests
{
    [Collection("AplWnd")]
    public class DBsObjectTests
    {
        static string[] Texts(TreeNodeCollection c) => c.Cast<TreeNode>().Select(n => n.Text).ToArray();

        // After the kernel adds or deletes objects, its verify call brings the unit's DB tree
        // in line: new types and names show, a deleted name and an emptied type leave.
        [Fact]
        public void DBsTreeFollowsKernelAfterVerify()
        {
            GMW mw = AplWnd.Get();
            ((GMainUI)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(AplWnd))).AddDBsXplorerPage(DBsU.None);
            GQDBsView v = mw.DBsEvntDispatcher.FindDBsView(DBsU.None);
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.xpas, "XP1");
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.xpas, "XP2");
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.pris, "PR1");
            mw.VerifyDBsViews();
            TreeNode root = v.Nodes[0];
            Assert.Equal(new[] { "pris", "xpas" }, Texts(root.Nodes));
            root.Nodes[1].Expand();
            Assert.Equal(new[] { "XP1", "XP2" }, Texts(root.Nodes[1].Nodes));
            Module1.DBsDeleteObject(DBsU.None, TypeId.QDaTy.xpas, "XP1");
            Module1.DBsDeleteObject(DBsU.None, TypeId.QDaTy.pris, "PR1");
            mw.VerifyDBsViews();
            root = v.Nodes[0];
            Assert.Equal(new[] { "xpas" }, Texts(root.Nodes));
            Assert.Equal(new[] { "XP2" }, Texts(root.Nodes[0].Nodes));
        }

        static int Dsc(char c) => c * 256 + '$';

        /// <summary>The qualified name of an object of type t named name in unit u, as a DB tree gives it.</summary>
        static GKQName QName(DBsU u, TypeId.QDaTy t, string name)
        {
            GQDBsRootDataNode root = new GQDBsRootDataNode(u.ToString());
            root.Unit = u;
            root.UpdateAllData();
            return Enumerable.Range(1, (int)root.DataCount).Select(i => (GQDBsTypeNameDataNode)root[(uint)i])
                .Where(tn => tn.QDaTyId == t).SelectMany(tn => Enumerable.Range(1, (int)tn.DataCount).Select(i => tn[(uint)i]))
                .First(n => n.Text == name).ToGKQName();
        }

        /// <summary>Saves an object of type t named name in unit u with the given field values, as the kernel does.</summary>
        static unsafe void SaveObject(DBsU u, TypeId.QDaTy t, string name, int n, double v)
        {
            Module1.DBsAddObject(u, t, name);
            GKQDBDscObj o = GKQDBDscObj.InitQDBObj(QName(u, t, name).Name());
            o.SetIVal(Dsc('N'), n);
            o.SetRVal(Dsc('V'), v);
            Assert.True(o.Save());
        }

        // The attribute page of an xpas (or hierarchy) object lists the attributes of its type
        // with the values saved with the object.
        [Theory, InlineData(TypeId.QDaTy.xpas), InlineData(TypeId.QDaTy.kuiQVHrc)]
        public unsafe void AttrPageShowsSavedFields(TypeId.QDaTy t)
        {
            GMW mw = AplWnd.Get();
            SaveObject(DBsU._BOOLEAN, t, "AX1", 3, 2.5);
            GQViewAttrPage p = mw.AddQViewAttrPage("Attr", null, ContainerIndex.PropsWIdx, false);
            p.ViewObject(QName(DBsU._BOOLEAN, t, "AX1").Name());
            Assert.Equal(new[] { "Count 3", "Value 2.5" },
                p.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
        }

        // The object editor lays out the loaded object's fields one per line with their values
        // (drawn on the page); a value typed into a field's cell is saved back with the object.
        [Theory, InlineData(TypeId.QDaTy.xpas), InlineData(TypeId.QDaTy.kuiQVHrc)]
        public unsafe void EditObjPageShowsFieldsAndSavesEdit(TypeId.QDaTy t)
        {
            GMW mw = AplWnd.Get();
            SaveObject(DBsU._BOOLEAN, t, "EX1", 5, 0.75);
            GQEditObjPage p = mw.AddQEditObjPage("Edit", null, ContainerIndex.PropsWIdx, false);
            GKQName n = QName(DBsU._BOOLEAN, t, "EX1");
            p.EditObject(n.Name(), n.Name());
            p.Size = new Size(300, 200);
            using (Bitmap b = new Bitmap(300, 200))
            {
                p.DrawToBitmap(b, new Rectangle(0, 0, 300, 200));
                Assert.Equal(new[] { "N:", "V:" }, new[] { p.NthLine(1, 0, 0), p.NthLine(2, 0, 0) });
                Assert.Equal(2u, p.Lines);
                // The value 0.75 is drawn right of the second line's "V:".
                Assert.Contains(Enumerable.Range(16, 40), x => Enumerable.Range(12, 12).Any(y => b.GetPixel(x, y).GetBrightness() < 0.5f));
            }
            p.NextCell();
            p.NextCell();
            p.DeleteActiveCell();
            foreach (char c in "8.5")
                p.InsertChar(c);
            p.SaveObjectInDB();
            GKQDBDscObj o = GKQDBDscObj.InitQDBObj(QName(DBsU._BOOLEAN, t, "EX1").Name());
            Assert.True(o.Load());
            Assert.Equal(8.5, o.GetRVal(Dsc('V')));
            Assert.Equal(5, o.GetIVal(Dsc('N')));
        }

        // The object browser lays out the browsed object by its type's dialog page: each field
        // shows its value, and an edited value is saved back with the object.
        [Fact]
        public unsafe void ObjBrowserShowsAndSavesBrowsedObject()
        {
            AplStatics.Start();
            SaveObject(DBsU._BOOLEAN, TypeId.QDaTy.pris, "PB1", 4, 1.25);
            using (Form f = new Form())
            {
                GQObjBrowserPage p = new GQObjBrowserPage();
                f.Controls.Add(p);
                f.Show();
                GKQName n = QName(DBsU._BOOLEAN, TypeId.QDaTy.pris, "PB1");
                p.BrowseObject(n.Name(), n.Name());
                Assert.Equal("4", p.FindNamedControl("FN").Text);
                Assert.Equal("1.25", p.FindNamedControl("FV").Text);
                p.FindNamedControl("FV").Text = "6.5";
                p.SaveObjectInDB();
            }
            GKQDBDscObj o = GKQDBDscObj.InitQDBObj(QName(DBsU._BOOLEAN, TypeId.QDaTy.pris, "PB1").Name());
            Assert.True(o.Load());
            Assert.Equal(6.5, o.GetRVal(Dsc('V')));
        }

        class ToolView : GQToolCollectionView
        {
            public ToolView(GXmlElement top) : base(top) { }
            public void Rename(int i, string s) { OnAfterLabelEdit(new LabelEditEventArgs(i, s)); }
        }

        // A cancelled rename (no label) keeps the tool's name in the collection.
        [Fact]
        public void CancelledToolRenameKeepsName()
        {
            AplStatics.Start();
            ToolView v = new ToolView(GXmlElement.TopFromString(
                "<Page><ToolCollection QdsName='TC'><Tool QuindosName='PRB_C(0)'/></ToolCollection></Page>"));
            v.Rename(0, null);
            Assert.Contains("QuindosName=\"PRB_C(0)\"", v.GetCollectionText());
        }
    }
}
