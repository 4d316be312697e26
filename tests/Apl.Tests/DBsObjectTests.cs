using System.Linq;
using System.Windows.Forms;
using DBs;
using GDef;
using GSys;
using Xunit;

namespace Apl.Tests
{
    public class DBsObjectTests
    {
        static string[] Texts(TreeNodeCollection c) => c.Cast<TreeNode>().Select(n => n.Text).ToArray();

        // J008A-11: after the kernel adds or deletes objects, its verify call brings the unit's DB tree
        // in line: new types and names show, a deleted name and an emptied type leave.
        [Fact]
        public void DBsTreeFollowsKernelAfterVerify()
        {
            GMW mw = AplWnd.Get();
            GQ6Static.UIs.MainUI.AddDBsXplorerPage(DBsU.None);
            GQDBsView v = mw.DBsEvntDispatcher.FindDBsView(DBsU.None);
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.xpas, "XP1");
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.xpas, "XP2");
            Module1.DBsAddObject(DBsU.None, TypeId.QDaTy.pris, "PR1");
            mw.VerifyDBsViews();
            TreeNode root = v.Nodes[0];
            Assert.Equal(new[] { "pris", "xpas" }, Texts(root.Nodes));
            Assert.Equal(new[] { "XP1", "XP2" }, Texts(root.Nodes[1].Nodes));
            root.Nodes[1].Expand();
            Module1.DBsDeleteObject(DBsU.None, TypeId.QDaTy.xpas, "XP1");
            Module1.DBsDeleteObject(DBsU.None, TypeId.QDaTy.pris, "PR1");
            mw.VerifyDBsViews();
            root = v.Nodes[0];
            Assert.Equal(new[] { "xpas" }, Texts(root.Nodes));
            Assert.Equal(new[] { "XP2" }, Texts(root.Nodes[0].Nodes));
        }

        class ToolView : GQToolCollectionView
        {
            public ToolView(GXmlElement top) : base(top) { }
            public void Rename(int i, string s) { OnAfterLabelEdit(new LabelEditEventArgs(i, s)); }
        }

        // J008A-19: a cancelled rename (no label) keeps the tool's name in the collection.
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
