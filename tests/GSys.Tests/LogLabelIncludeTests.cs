using System.Windows.Forms;
using GDef;
using GSys;
using Xunit;

namespace GSys.Tests
{
    /// <summary>A database manager that hands out one stored text by name.</summary>
    public class IncludeDBs : GDBsMgr
    {
        public string Name, Text;
        public override GSysString LoadGSysStr(string gn) { return new GSysString(gn == Name ? Text : ""); }
        public override GSysString LoadGSysStr(GSysString gn) { return LoadGSysStr(gn.Value); }
    }

    [Collection("UI")]
    public class LogLabelIncludeTests
    {
        private readonly UiFixture _f;
        public LogLabelIncludeTests(UiFixture f) { _f = f; }

        // A log without columns keeps its entries only; trimming at 4096 must not fail on rows
        // that are not built yet.
        [Fact]
        public void LogWithoutColumnsTrimsEntries()
        {
            using (GLogView log = new GLogView((GXmlElement)null))
            {
                for (int i = 0; i <= 4096; i++)
                    log.AddItem(new GInfoLogItem("Step", "entry " + i));
                Assert.Equal(0, log.Items.Count);
            }
        }

        // An error log entry read back from a list row shows the icon of its severity (W: warning).
        [Fact]
        public void ErrorLogItemFromRowHasSeverityIcon()
        {
            GXmlElement row = GXmlElement.TopFromString("<Item><Field Dsc=\"$E\">W0815</Field></Item>");
            GErrorLogItem item = new GErrorLogItem(new GXmlLVItemElement(row));
            Assert.Equal("WError", item.IconName);
        }

        // A label text box bound to a single-part field shows the field and saves it back unchanged.
        [Fact]
        public void LabelTextBoxShowsAndKeepsSingleValue()
        {
            const string xml = "<Root><Dialog><TabLabel>Part</TabLabel>" +
                "<LabelTextBox DsgName=\"PartName\" Dsc=\"$N\"><BindTo/></LabelTextBox></Dialog></Root>";
            DemoMW mw = _f.UI.MW;
            int dsc = new GSysString("$N").IntDsc();
            DemoRecord rec = new DemoRecord();
            rec.Fields[dsc] = "Gear";
            Control box = null;
            mw.Invoke(new MethodInvoker(() =>
            {
                IBindable b = DialogPageTests.BindFirst(mw, xml, "LabelPart", rec, out GDialogPage page);
                box = (Control)b;
                b.SaveBoundData();
            }));
            Assert.Equal("Gear", mw.Invoke(new System.Func<string>(() => box.Text)));
            Assert.Equal("Gear", rec.Fields[dsc]);
        }

        // A panel merges every element of its included dialog, marked as included.
        [Fact]
        public void PanelMergesAllIncludedChildren()
        {
            DemoStatic st = _f.Static;
            GDBsMgr old = st.DBsMgr;
            st.DBsMgr = new IncludeDBs { Name = "Parts", Text = "<Root><Dialog><Foo/><Bar/></Dialog></Root>" };
            try
            {
                GXmlElement xml = GXmlElement.TopFromString("<Panel Include=\"Parts\"/>");
                DemoMW mw = _f.UI.MW;
                mw.Invoke(new MethodInvoker(() => new GDsgPanel(xml).Dispose()));
                Assert.Equal(2, xml.Childs);
                Assert.Equal("Foo", xml.NthXmlEle(1).Name);
                Assert.Equal("Bar", xml.NthXmlEle(2).Name);
                Assert.Equal("Y", xml.NthXmlEle(2).GetAttribute("Inc"));
            }
            finally { st.DBsMgr = old; }
        }

        // A column stored as hidden stays hidden when the table reads the same state again.
        [Fact]
        public void HiddenColumnStaysHiddenOnReread()
        {
            GXmlElement xml = GXmlElement.TopFromString("<Table><DataColumn Dsc=\"$N\" Visible=\"No\"/></Table>");
            GDataTable tbl = new GDataTable(xml);
            tbl.StateFromXmlDoc(xml);
            Assert.Equal(0, tbl.Columns.Count);
            Assert.NotNull(tbl.GetHidnDataColumn(1));
        }
    }
}
