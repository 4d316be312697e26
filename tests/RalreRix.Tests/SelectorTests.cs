/*
 * Checks the angle and lines selector pages and a registry helper against an in-memory string
 * store. Each angle test seeds a stored tool collection through StoredToolPage, applies wrist
 * ranges and then loads the collection. It reads the page's private grid through Priv. The lines
 * test filters the source lines, picks one and checks the destination text after Exit returns
 * true. The registry test writes under the current user and deletes its key tree in finally.
 */
using System.Windows.Forms;
using System.Xml;
using CyveRio;
using Drareno.Services;
using Microsoft.Win32;
using Xunit;

namespace RalreRix.Tests
{
    public class SelectorTests
    {
        /// <summary>
        /// Makes the abstract page usable on its own, passing the store and a fixed 1 to the base
        /// and overriding FocusInOnPage to return true.
        /// </summary>
        class WristPage : AngleSelector
        {
            public WristPage(IDBsMgr m) : base(m, 1) { }
            public override bool FocusInOnPage() { return true; }
        }

        class LinesPage : LinesSelector
        {
            public LinesPage(IDBsMgr m) : base(m) { }
            public override bool FocusInOnPage() { return true; }
        }

        /// <summary>
        /// Seeds one tool at A=30, B=45 and sets both ranges to 0..90 in steps of 15, which gives
        /// seven values each. The caller keeps wi so it can change and reapply it, and must call
        /// SetToolCollection itself afterwards.
        /// </summary>
        static WristPage StoredToolPage(MemDBsMgr db, WristInfo wi)
        {
            db.Strings["XML:TC"] = "<Root><ToolCollection QdsName='XML:TC'><Tool QuindosName='PRB_PP(30045)' WristA='30' WristB='45'/></ToolCollection></Root>";
            WristPage p = new WristPage(db);
            wi.MinAAngle = 0; wi.MaxAAngle = 90; wi.StepAAngle = 15;
            wi.MinBAngle = 0; wi.MaxBAngle = 90; wi.StepBAngle = 15;
            p.SetWristInfo(wi);
            return p;
        }

        [Fact]
        public void AngleSelectorPlacesTheStoredToolsAndSavesThemBack()
        {
            MemDBsMgr db = new MemDBsMgr();
            WristInfo wi = new WristInfo();
            WristPage p = StoredToolPage(db, wi);
            p.SetToolCollection("XML:TC");
            DataGridView grid = (DataGridView)Priv.Get(p, "dataGridView1");
            // Seven rows are A = 0, 15, …, 90, so A=30 is row 2. With B also stepped by 15, B=45
            // is column 3, which is where the stored tool is found.
            Assert.Equal(7, grid.Rows.Count);
            Assert.Contains("PRB_PP(30045)", grid.Rows[2].Cells[3].Value.ToString());
            Assert.True(p.Exit());
            XmlDocument saved = new XmlDocument();
            saved.LoadXml(db.Strings["XML:TC"]);
            Assert.Equal("XML:TC", ((XmlElement)saved.SelectSingleNode("Root/ToolCollection")).GetAttribute("QdsName"));
            Assert.NotNull(saved.SelectSingleNode("Root/ToolCollection/Tool[@QuindosName='PRB_PP(30045)']"));
            // The saved text also holds a PRB_PP(0) tool that the seeded text did not have.
            Assert.NotNull(saved.SelectSingleNode("Root/ToolCollection/Tool[@QuindosName='PRB_PP(0)']"));
        }

        [Fact]
        public void AngleSelectorTakesASecondWristInfo()
        {
            MemDBsMgr db = new MemDBsMgr();
            WristInfo wi = new WristInfo();
            WristPage p = StoredToolPage(db, wi);
            // The same WristInfo, now with step 30, is applied again before loading. A gets four
            // rows (0, 30, 60, 90), so the tool moves to row 1, while B still puts it in column 3.
            wi.StepAAngle = 30;
            p.SetWristInfo(wi);
            p.SetToolCollection("XML:TC");
            DataGridView grid = (DataGridView)Priv.Get(p, "dataGridView1");
            Assert.Equal(4, grid.Rows.Count);
            // The row header holds the angle formatted with N1 in the current culture.
            Assert.Equal(30.0.ToString("N1"), grid.Rows[1].HeaderCell.Value);
            Assert.Contains("PRB_PP(30045)", grid.Rows[1].Cells[3].Value.ToString());
        }

        [Fact]
        public void LinesSelectorAppendsTheChosenLinesToTheDestination()
        {
            MemDBsMgr db = new MemDBsMgr();
            db.Strings["TXT:Src"] = "A1\nB1\nB2\n";
            db.Strings["TXT:Dst"] = "old\n";
            LinesPage p = new LinesPage(db);
            Form f = new Form();
            f.Controls.Add(p);
            f.Show();
            p.SetObjectNames("TXT:Src", "TXT:Dst", false);
            // Of A1, B1 and B2, the pattern B* keeps two lines, so item 1 is B2.
            p.SetFilter("B*");
            ListView src = (ListView)Priv.Get(p, "listViewSrc");
            Assert.Equal(2, src.Items.Count);
            src.Items[1].Selected = true;
            // Invokes the private key handler by name, as a Space key press would.
            Priv.Call(p, "listViewSrc_KeyDown", src, new KeyEventArgs(Keys.Space));
            Assert.True(p.Exit());
            // The chosen line is added after the existing "old\n" line, not in place of it.
            Assert.Equal("old\nB2\n", db.Strings["TXT:Dst"]);
            f.Dispose();
        }

        [Fact]
        public void RegistryUtilWritesAndReadsAValue()
        {
            string path = @"Software\RalreRixTests\Sub";
            try
            {
                CyveRio.Win32.RegistryUtil.WriteToRegistry(Registry.CurrentUser, path, "Name", "Value1");
                Assert.Equal("Value1", CyveRio.Win32.RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "Name", "none"));
                // A name that was never written returns the given default.
                Assert.Equal("none", CyveRio.Win32.RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "Other", "none"));
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(@"Software\RalreRixTests", false); }
        }
    }
}
