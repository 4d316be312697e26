using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Apl;
using GSys;
using Xunit;

namespace Apl.Tests
{
    /// <summary>Kernel records and DB data files for the tests of this file.</summary>
    static unsafe class MiscData
    {
        /// <summary>Writes a data file of the DB manager (name.ext in its Data folder).</summary>
        public static string Put(string name, string ext, string text)
        {
            AplStatics.Start();
            Directory.CreateDirectory(Apl.GDBsMgr.DataDir);
            string f = Path.Combine(Apl.GDBsMgr.DataDir, name + ext);
            File.WriteAllText(f, text);
            return f;
        }

        public static KString* KStr(string s)
        {
            KString* k = (KString*)Module1.@new((uint)sizeof(KString));
            KStrings.Set(k, s);
            return k;
        }

        public static DBs.KQName* QName(string s)
        {
            DBs.KQName* q = (DBs.KQName*)Module1.@new(128);
            Module1.ConstructKQName(q, 1);
            KStrings.Set((KString*)((byte*)q + 12), s);
            return q;
        }

        /// <summary>A string array as the kernel lays it out (count +12, pointers via +24).</summary>
        public static KStringAry* StrAry(params string[] s)
        {
            KStringAry* a = (KStringAry*)Module1.@new(64);
            foreach (string t in s)
                Module1.StringArrayAdd((ay*)a, KStr(t));
            return a;
        }

        public static string[] Strings(KStringAry* a)
        {
            uint n = *(uint*)((byte*)a + 12);
            int* d = (int*)*(uint*)((byte*)a + 24);
            return Enumerable.Range(0, (int)n).Select(i => KStrings.Text((KString*)(uint)d[i])).ToArray();
        }
    }

    class ToolView : GQToolCollectionView
    {
        public ToolView(GXmlElement top) : base(top) { }
        public void Rename(int i, string s) { OnAfterLabelEdit(new LabelEditEventArgs(i, s)); }
    }

    public class FeatureTreeTests
    {
        // The tool collection view lists the tools of its page XML; a renamed tool is kept
        // in the collection text the kernel reads back; the feature tree page enables its tolerance actions.
        [Fact]
        public void ToolCollectionKeepsRenamedTool()
        {
            AplStatics.Start();
            ToolView v = new ToolView(GXmlElement.TopFromString(
                "<Page><ToolCollection QdsName='TC'><Tool QuindosName='PRB_A(0)'/><Tool QuindosName='PRB_A(90)'/></ToolCollection></Page>"));
            Assert.Equal(new[] { "PRB_A(0)", "PRB_A(90)" }, v.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(ActionCode.AcCodeEnb, v[ActionId.AcIdEdit]);
            v.Rename(1, "PRB_B(90)");
            string t = v.GetCollectionText();
            Assert.Contains("QuindosName=\"PRB_B(90)\"", t);
            Assert.DoesNotContain("PRB_A(90)", t);
            GQFeatureTreePage f = new GQFeatureTreePage(GXmlElement.TopFromString("<Page/>"));
            Assert.Equal(ActionCode.AcCodeEnb, f[ActionId.AcIdExtra3]);
        }
    }

    public class PicTextBoxTests
    {
        // A DB object chosen in a tree shows its type and name in a picture-text box that
        // stands in a container; clearing the box empties the text.
        [Fact]
        public unsafe void ChosenObjectShowsInBoxInContainer()
        {
            AplStatics.Start();
            GQPicTextBox box = new GQPicTextBox();
            GQDBsTypeNameDataNode type = new GQDBsTypeNameDataNode("Ele", DBs.DBsU.NODE, default(DBs.TypeId.QDaTy));
            byte[] nm = System.Text.Encoding.ASCII.GetBytes("CIR1\0");
            GQDBsNameDataNode node;
            fixed (byte* p = nm) node = new GQDBsNameDataNode(new GKName(p), type);
            DBsObjChangedEventArgs ea = new DBsObjChangedEventArgs(1, node);
            TextBox text() => box.Controls.OfType<TextBox>().FirstOrDefault();

            box.OnDBsObjChanged(this, ea);
            Assert.True(text() == null || text().Text == "");

            using (GSysFloatTabControl ftc = new GSysFloatTabControl(ContainerIndex.MainWIdx))
            {
                ftc.TabPages.Add(new GSysTabPage(box));
                Assert.True(box.IsInContainer);
                box.OnDBsObjChanged(this, ea);
                Assert.Equal("Ele:CIR1", text().Text.Trim());
                box.ClearPicAndText();
                Assert.Equal("", text().Text);
            }
        }
    }

    public class DMEIdleTests
    {
        // The device idle thread runs as an STA thread "DMEIdle" until it is stopped, and a
        // device message raised on it reaches the pages' subscribers.
        [Fact]
        public unsafe void IdleThreadRunsUntilStopped()
        {
            GQDMEIdle idle = new GQDMEIdle(Module1.DME());
            UnsolMsgFromDMEEventArgs got = null;
            idle.UnsolMsgFromDME += (s, e) => got = e;
            idle.StartThread();
            Thread t = (Thread)typeof(GQDMEIdle).GetField("_Thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(idle);
            Assert.True(t.IsAlive);
            Assert.Equal("DMEIdle", t.Name);
            Assert.Equal(ApartmentState.STA, t.GetApartmentState());
            UnsolMsgFromDMEEventArgs sent = new UnsolMsgFromDMEEventArgs(null, default(IppDME.KDMETaskTbl.TaskId));
            idle.OnUnsolMsgFromDME(sent);
            Assert.Same(sent, got);
            idle.StopPhase();
            Assert.True(t.Join(2000));
        }

        // The device service clears the engine's errors only when it has something to redo;
        // without a device a motion request fails.
        [Fact]
        public unsafe void ServiceClearsRedoAndRefusesMotion()
        {
            KQDMEXeEng* e = Module1.DME();
            e->_Redo = true;
            GDMEService svc = new GDMEService();
            svc.ClearAllErrors();
            Assert.False(e->_Redo);
            Assert.Throws<InvalidOperationException>(() => svc.ExecGoToAlign(null, 0.0));
        }
    }

    public class RelDBsTests
    {
        const string Xml = "<Root><SqlCommands>" +
            "<Insert><Sql>INSERT INTO {0} VALUES (1)</Sql></Insert>" +
            "<Select/>" +
            "</SqlCommands></Root>";

        // The program's relational DB is a driver kept by GQ6Static; its commands come from
        // the sections of the SQL XML, and a missing section or statement is reported in the error
        // code (the string array emptied) before any server is asked; closing drops the driver.
        [Fact]
        public unsafe void MissingSectionsAreReportedWithoutServer()
        {
            AplStatics.Start();
            GQ6Static.RDB = new GQSql();
            try
            {
                Assert.True(GQ6Static.RDBConnected);
                GQRelDBs db = GQ6Static.RDB;
                GXmlElement x = GXmlElement.TopFromString(Xml);
                KStringAry* a = MiscData.StrAry("old");
                Assert.Equal(8, db.ExecuteSingleColumnSelect("T", x, MiscData.KStr(""), a));
                Assert.Empty(MiscData.Strings(a));
                Assert.False(db.RelDBsOk);
                Assert.Equal(5, db.ExecuteSelect("T", x, MiscData.KStr(""), a, null, default(DBs.TypeId.QDaTy)));
                Assert.Equal(7, db.ExecuteInsert("T", x, MiscData.KStr(""), MiscData.StrAry("1"), null, default(DBs.TypeId.QDaTy)));
            }
            finally
            {
                GQ6Static.CloseRDB();
            }
            Assert.False(GQ6Static.RDBConnected);
        }

        // A server that cannot be reached leaves the driver not connected.
        [Fact]
        public void UnreachableServerIsNotConnected()
        {
            using (GQSql db = new GQSql())
            {
                Assert.False(db.OpenConnection("Data Source=nohost.invalid;Connect Timeout=1;User ID=u;Password=p"));
                Assert.False(db.RelDBsConnected);
            }
        }
    }

    public class StatisticsTests
    {
        // The catalogue from the DB gives the id of the entry whose k4 matches, in the first
        // group that carries the key; the prescript named by the kernel lists its KFields and its
        // identifying fields.
        [Fact]
        public unsafe void CatalogueAndPrescriptFromDB()
        {
            string c = MiscData.Put("Catalogue", ".xml",
                "<Catalogue><Group K4005='1'><Entry id='7' k4='Hexagon'/><Entry id='8' k4='Round'/></Group>" +
                "<Group K4005='1'><Entry id='9' k4='Square'/></Group></Catalogue>");
            string p = MiscData.Put("AplTestPrs", ".xml",
                "<Root><QPrescript><KField KF_String='K2001' IsId='1'/><Other/><KField KF_String='K2002' IsId='0'/></QPrescript></Root>");
            try
            {
                GQCatalogue cat = new GQCatalogue();
                Assert.True(cat.IsOk());
                Assert.Equal("8", cat.GetCatIdx(new GSysString("K4005"), new GSysString("Round"), false).Value);
                Assert.Equal("", cat.GetCatIdx(new GSysString("K4005"), new GSysString("Square"), false).Value);

                GQPrescript prs = new GQPrescript(MiscData.QName("AplTestPrs"));
                Assert.True(prs.IsOk());
                Assert.True(prs.Has2001());
                GXmlElement ids = prs.GetEvaId();
                Assert.Equal(1, ids.Childs);
                Assert.Equal("K2001", ids.get_XmlEleAt(1).GetSAttr("KF_String").Value);
            }
            finally
            {
                File.Delete(c);
                File.Delete(p);
            }
        }
    }

    class PrintDoc : GQPrintDocument
    {
        public PrintDoc(IPrintable p, int wrap) : base(p, true, wrap) { }
        public bool Page(Graphics g, int rows)
        {
            int h = (int)Math.Ceiling(new Font(FontFamily.GenericMonospace, 9f).GetHeight(g));
            Rectangle r = new Rectangle(0, 0, 500, h * rows + h / 2);
            PrintPageEventArgs e = new PrintPageEventArgs(g, r, r, DefaultPageSettings);
            OnPrintPage(e);
            return e.HasMorePages;
        }
    }

    public class PrintTests
    {
        // The kernel gets the default printer's name; a DB text prints line by line, a line
        // longer than the wrap width takes more rows, and a full page asks for another one.
        [Fact]
        public unsafe void DefaultPrinterNameAndTextPages()
        {
            KString* k = MiscData.KStr("x");
            Module1.WindowsPrinterName(k);
            Assert.Equal(new PrinterSettings().PrinterName ?? "", KStrings.Text(k));

            string f = MiscData.Put("AplTestTxt", ".txt", "abcdefgh\nx");
            try
            {
                GKQDBTxt txt = new GKQDBTxt(MiscData.QName("AplTestTxt"));
                Assert.True(txt.Load());
                using (Bitmap b = new Bitmap(600, 600))
                using (Graphics g = Graphics.FromImage(b))
                {
                    Assert.False(new PrintDoc(txt, 0).Page(g, 3));
                    Assert.True(new PrintDoc(txt, 4).Page(g, 2));
                }
            }
            finally
            {
                File.Delete(f);
            }
        }
    }
}
