using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using DBs;
using GDef;
using Xunit;

namespace Apl.Tests
{
    public class DBsViewTests
    {
        /// <summary>A DB tree whose double click the test can give at the mouse position, as Windows does.</summary>
        class ClickedDBsView : GQDBsView
        {
            public ClickedDBsView() : base(null) { }
            public void DoubleClickAt(TreeNode nd)
            {
                Rectangle b = nd.Bounds;
                Cursor.Position = PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
                OnDoubleClick(EventArgs.Empty);
            }
        }

        static GTreeNode Child(TreeNode p, string text)
        {
            foreach (TreeNode n in p.Nodes)
                if (n.Text == text)
                    return (GTreeNode)n;
            return null;
        }

        // A DB tree of a unit lists the types and names the kernel holds, and a double
        // click on a name reaches the dispatcher's subscribers with that name's node.
        [Fact]
        public void DBsViewListsHeldNamesAndReportsDoubleClick()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU.UNDEF, TypeId.QDaTy.kuiQVEle, "CIR1");
            Module1.DBsAddObject(DBsU.UNDEF, TypeId.QDaTy.kuiQVEle, "BOR2");
            Module1.DBsAddObject(DBsU.UNDEF, TypeId.QDaTy.pris, "P1");
            using (Form f = new Form())
            {
                ClickedDBsView v = new ClickedDBsView();
                v.Dock = DockStyle.Fill;
                f.Controls.Add(v);
                f.Show();
                GQDBsEvntDispatcher d = new GQDBsEvntDispatcher();
                v.DBsObjDoubleClicked += d.OnDBsObjDoubleClicked;
                GQDBsNameDataNode got = null;
                d.DBsObjDoubleClicked += (s, ea) => got = ea.DBsObj;

                GQDBsRootDataNode root = new GQDBsRootDataNode("UNDEF");
                root.Unit = DBsU.UNDEF;
                v.InitRoot(root, true);
                GTreeNode rn = v[1];
                Assert.Equal(2, rn.Nodes.Count);
                GTreeNode ele = Child(rn, "kuiQVEle");
                rn.Expand();
                ele.Expand();
                Assert.Equal(new[] { "BOR2", "CIR1" }, new[] { ele.Nodes[0].Text, ele.Nodes[1].Text });
                Application.DoEvents();

                v.DoubleClickAt(Child(ele, "CIR1"));
                Assert.NotNull(got);
                Assert.Equal("kuiQVEle:CIR1", got.DBsTypeAndName);
                Assert.Equal(DBsU.UNDEF, got.Unit);
            }
        }

        // Refreshing a type node keeps the names still held, adds new ones and drops the
        // deleted ones; the root drops a type once the unit holds no object of it.
        [Fact]
        public void UpdateDataFollowsHeldNames()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU._NONE_, TypeId.QDaTy.xpas, "A");
            Module1.DBsAddObject(DBsU._NONE_, TypeId.QDaTy.xpas, "B");
            GQDBsRootDataNode root = new GQDBsRootDataNode("_NONE_");
            root.Unit = DBsU._NONE_;
            root.ExpandData();
            GQDBsTypeNameDataNode tn = (GQDBsTypeNameDataNode)root[1u];
            tn.ExpandData();
            GQDBsNameDataNode a = tn[1u];
            Module1.DBsDeleteObject(DBsU._NONE_, TypeId.QDaTy.xpas, "B");
            Module1.DBsAddObject(DBsU._NONE_, TypeId.QDaTy.xpas, "C");
            tn.UpdateData();
            Assert.Equal(2u, tn.DataCount);
            Assert.Same(a, tn[1u]);
            Assert.Equal("C", tn[2u].Text);
            Module1.DBsDeleteObject(DBsU._NONE_, TypeId.QDaTy.xpas, "A");
            Module1.DBsDeleteObject(DBsU._NONE_, TypeId.QDaTy.xpas, "C");
            root.UpdateData();
            Assert.Equal(0u, root.DataCount);
        }

        /// <summary>The name node of name in unit u's type t, as a DB tree holds it.</summary>
        static GQDBsNameDataNode NameNode(DBsU u, TypeId.QDaTy t, string name)
        {
            GQDBsRootDataNode root = new GQDBsRootDataNode(u.ToString());
            root.Unit = u;
            root.ExpandData();
            for (uint i = 1; i <= root.DataCount; i++)
            {
                GQDBsTypeNameDataNode tn = (GQDBsTypeNameDataNode)root[i];
                tn.ExpandData();
                for (uint n = 1; tn.QDaTyId == t && n <= tn.DataCount; n++)
                    if (tn[n].Text == name)
                        return tn[n];
            }
            return null;
        }

        // The object browser page shows the object the kernel asks it to browse.
        [Fact]
        public unsafe void ObjBrowserShowsBrowsedObject()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU.Undefined, TypeId.QDaTy.QDaTy_KQDBSta, "BR1");
            using (Form f = new Form())
            {
                GQObjBrowserPage p = new GQObjBrowserPage();
                f.Controls.Add(p);
                f.Show();
                GKQName n = NameNode(DBsU.Undefined, TypeId.QDaTy.QDaTy_KQDBSta, "BR1").ToGKQName();
                p.BrowseObject(n.Name(), n.Name());
                Assert.True(p.ObjStillValid);
                Assert.Equal("BR1", p.DialogObj.ToGKQName().ToString());
            }
        }

        // The object editor, told by the dispatcher that the DB object changed, loads the
        // object of the tree's name and shows it.
        [Fact]
        public void EditObjPageLoadsChangedObject()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU.Undefined, TypeId.QDaTy.QDaTy_KQDBSta, "ST1");
            using (Form f = new Form())
            {
                GQEditObjPage p = new GQEditObjPage(null);
                f.Controls.Add(p);
                f.Show();
                GQDBsEvntDispatcher d = new GQDBsEvntDispatcher();
                d.DBsObjChanged += p.OnDBsObjChanged;
                d.OnDBsObjChanged(this, new DBsObjChangedEventArgs(1, NameNode(DBsU.Undefined, TypeId.QDaTy.QDaTy_KQDBSta, "ST1")));
                Assert.IsType<GKQDBSta>(p.ActiveObj);
                Assert.Equal("ST1", p.ActiveObj.ToGKQName().ToString());
            }
        }

        // Before another object is loaded the editor saves its current one; a name the
        // unit no longer holds loads nothing and the current object stays.
        [Fact]
        public void EditObjPageSavesBeforeLoadAndKeepsObjectOnFailedLoad()
        {
            AplStatics.Start();
            DBsU u = DBsU._BOOLEAN;
            TypeId.QDaTy t = TypeId.QDaTy.QDaTy_KQDBSta;
            Module1.DBsAddObject(u, t, "S1");
            Module1.DBsAddObject(u, t, "S2");
            GQDBsNameDataNode s1 = NameNode(u, t, "S1"), s2 = NameNode(u, t, "S2");
            using (Form f = new Form())
            {
                GQEditObjPage p = new GQEditObjPage(null);
                f.Controls.Add(p);
                f.Show();
                p.OnDBsObjChanged(this, new DBsObjChangedEventArgs(1, s1));
                Module1.DBsDeleteObject(u, t, "S1");
                Module1.DBsDeleteObject(u, t, "S2");
                p.OnDBsObjChanged(this, new DBsObjChangedEventArgs(1, s2));
                Assert.Equal("S1", p.ActiveObj.ToGKQName().ToString());
                Assert.NotNull(NameNode(u, t, "S1"));
                Assert.Null(NameNode(u, t, "S2"));
            }
        }

        // A button of an XML dialog page that says what to execute exports the values of
        // the page's export-named controls and hands the instruction to the interpreter.
        [Fact]
        public void DialogButtonExportsValuesAndRunsInstruction()
        {
            AplStatics.Start();
            const string xml = "<Root><Dialog><TabLabel>Probe</TabLabel>" +
                "<TextBox DsgName=\"N\" XpoName=\"PNAM\"/>" +
                "<Button DsgName=\"B\"><BindTo><ToExecute><Ins>SHOW PNAM</Ins></ToExecute></BindTo></Button></Dialog></Root>";
            using (Form f = new Form())
            {
                GQDialogPage p = new GQDialogPage(xml);
                f.Controls.Add(p);
                f.Show();
                p.UseDialogInfo("<DialogInfo/>");
                Assert.Equal("Probe", p.TabLabel);
                p.FindNamedControl("N").Text = "P7";
                ((Button)p.FindNamedControl("B")).PerformClick();
                Assert.Equal("P7", p.ImExportVar("PNAM"));
                Assert.Equal("SHOW PNAM", Module1.DialogInstructions[Module1.DialogInstructions.Count - 1]);
            }
        }

        // A page's own instructions run only when one of its controls exported a value.
        [Fact]
        public void ProcInstRunsOnlyWithExportedValues()
        {
            AplStatics.Start();
            using (Form f = new Form())
            {
                GQDialogPage with = DialogWithProcInst(f, " XpoName=\"V\""), without = DialogWithProcInst(f, "");
                int n = Module1.DialogInstructions.Count;
                Assert.False(without.ProcessInstructions(true));
                Assert.Equal(n, Module1.DialogInstructions.Count);
                Assert.True(with.ProcessInstructions(true));
                Assert.Equal("CALC V", Module1.DialogInstructions[n]);
            }
        }

        static GQDialogPage DialogWithProcInst(Form f, string xpo)
        {
            GQDialogPage p = new GQDialogPage("<Root><Dialog><ProcInst><Ins>CALC V</Ins></ProcInst>" +
                "<TextBox DsgName=\"N\"" + xpo + "/></Dialog></Root>");
            f.Controls.Add(p);
            f.Show();
            return p;
        }

        // A confirmed search in the search box lists, per unit, the types and names that
        // match the wildcard pattern.
        [Fact]
        public void SearchViewListsWildcardMatches()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU.BBasDBs, TypeId.QDaTy.subrs, "ZQ_PLANE1");
            Module1.DBsAddObject(DBsU.BBasDBs, TypeId.QDaTy.subrs, "ZQ_CIRCLE");
            Module1.DBsAddObject(DBsU.NODE, TypeId.QDaTy.selist, "ZQ_PLANE2");
            using (Form f = new Form())
            {
                GQDBsSearchView v = new GQDBsSearchView(null);
                v.Dock = DockStyle.Fill;
                f.Controls.Add(v);
                f.Show();
                Search(v, "ZQ_PLANE?");
                Assert.Equal(new[] { "BBasDBs", "NODE" }, new[] { v.Nodes[0].Text, v.Nodes[1].Text });
                v.Nodes[0].Expand();
                Assert.Equal(1, v.Nodes[0].Nodes.Count);
                GTreeNode sub = Child(v.Nodes[0], "subrs");
                sub.Expand();
                Assert.Equal(1, sub.Nodes.Count);
                Assert.Equal("ZQ_PLANE1", sub.Nodes[0].Text);
            }
        }

        // A "type:name()" pattern matches type and name; without match case the letters'
        // case does not count, with it a pattern in the other case finds nothing.
        [Fact]
        public void SearchMatchesTypeAndCaseAsAsked()
        {
            AplStatics.Start();
            Module1.DBsAddObject(DBsU.NODE, TypeId.QDaTy.fcfs, "ZR_A");
            Module1.DBsAddObject(DBsU.NODE, TypeId.QDaTy.Snd, "ZR_B");
            using (Form f = new Form())
            {
                GQDBsSearchView v = new GQDBsSearchView(null);
                f.Controls.Add(v);
                f.Show();
                Search(v, "fcfs:zr_*()", false);
                v.Nodes[0].Expand();
                Assert.Equal(1, v.Nodes.Count);
                Assert.Equal("fcfs", v.Nodes[0].Nodes[0].Text);
                Assert.Equal(1, v.Nodes[0].Nodes.Count);
                Search(v, "fcfs:zr_*()", true);
                Assert.Equal(0, v.Nodes.Count);
            }
        }

        /// <summary>Opens the view's search box, as its search key does, and confirms pattern in it.</summary>
        static void Search(GQDBsSearchView v, string pattern, bool matchCase = true)
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, ea) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    GQDBsSearchBox box = f as GQDBsSearchBox;
                    if (box != null && box.Visible)
                    {
                        t.Stop();
                        box.SearchString = pattern;
                        foreach (Control c in box.Controls)
                            if (c is CheckBox)
                                ((CheckBox)c).Checked = matchCase;
                        ((Button)box.AcceptButton).PerformClick();
                        return;
                    }
                }
            };
            t.Start();
            v.ShowSearchPage();
            t.Dispose();
        }

        class PropertyHost : IPropertyDialogHost
        {
            public int Closed;
            public void SavePropertyData() { }
            public void HandlePropertyPageClose() { Closed++; }
        }

        // Closing a property page tells its host dialog, and the page counts as closed.
        [Fact]
        public void PropertyPageCloseTellsHost()
        {
            AplStatics.Start();
            using (Form f = new Form())
            {
                GQCenterPropertyPage p = new GQCenterPropertyPage("<Root><Dialog><TabLabel>Center</TabLabel></Dialog></Root>");
                f.Controls.Add(p);
                f.Show();
                PropertyHost h = new PropertyHost();
                p.HostDialog = h;
                Assert.True(p.ClosePage());
                Assert.Equal(1, h.Closed);
            }
        }
    }
}
