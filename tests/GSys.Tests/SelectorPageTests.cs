/*
 * Opens the wrist-angle and lines selector pages through the main window against an in-memory
 * database manager. The tests fill its dictionary before opening a page and read it after closing.
 * Each test compares the fatal-error count before and after adding the page, so an error while
 * loading fails it. Controls the pages keep in private fields are reached with Get, and a private
 * key handler with Call. All UI work runs on the main window's thread through OnUi, and Exit is
 * called before the saved strings are read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CyveRio;
using GDef;
using GSys;
using Xunit;

namespace GSys.Tests
{
    // The main window's wrist-angle and lines pages open their selector on the
    // named object and save back what was chosen.
    [Collection("UI")]
    public class SelectorPageTests : IDisposable
    {
        class MemDBs : GDBsMgr
        {
            /// <summary>
            /// Public so the tests can seed it before a page loads and inspect what was stored
            /// afterwards.
            /// </summary>
            public readonly Dictionary<string, string> S = new Dictionary<string, string>();
            public override string LoadSysStringFromDBs(string s) { string v; return S.TryGetValue(s, out v) ? v : null; }
            public override void SaveSysStringToDBs(string a, string b) { S[a] = b; }
        }

        private readonly UiFixture _f;
        private readonly GDBsMgr _old = GSysDllStatic.Static.DBsMgr;
        private readonly MemDBs _db = new MemDBs();
        public SelectorPageTests(UiFixture f) { _f = f; GSysDllStatic.Static.DBsMgr = _db; }
        public void Dispose() { GSysDllStatic.Static.DBsMgr = _old; }
        private T OnUi<T>(Func<T> f) { return (T)_f.UI.MW.Invoke(f); }

        /// <summary>
        /// GetField with NonPublic returns only fields declared on that exact type, not private
        /// ones of its bases, so the loop climbs the hierarchy until a type declares the field; it
        /// returns null if none does.
        /// </summary>
        static object Get(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        /// <summary>
        /// Looks the method up on the base type of the object's runtime type, not on the runtime
        /// type itself; if it is not found there the call fails with an exception.
        /// </summary>
        static void Call(object o, string method, params object[] args)
        {
            o.GetType().BaseType.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        [Fact]
        public void WristAnglePageListsTheNamedToolsAndSavesANewOne()
        {
            // The single tool stored here is the one the grid is expected to list.
            _db.S["XML:TC"] = "<Root><ToolCollection QdsName='XML:TC'><Tool QuindosName='PRB_PP(30045)' WristA='30' WristB='45'/></ToolCollection></Root>";
            int fatal = _f.Static.FatalErrors;
            GWristAnglePage page = _f.UI.MW.AddGWristAnglePage("Wrist", "XML:TC", ContainerIndex.RightWIdx);
            Assert.Equal(fatal, _f.Static.FatalErrors);
            string listed = OnUi(() =>
            {
                // The assertions line up with rows counting A and columns counting B in 15° steps
                // from 0. Row 2, column 3 is 30/45, where the stored tool is listed, and row 4,
                // column 2 is 60/30, the tool expected to be created.
                WristInfo wi = new WristInfo { MaxAAngle = 90, StepAAngle = 15, MaxBAngle = 90, StepBAngle = 15 };
                page.SetWristInfo(wi);
                page.SetToolCollection(page.ToolCollectionName);
                DataGridView grid = (DataGridView)Get(page, "dataGridView1");
                // The grid is painted into a bitmap that is disposed without being checked, so
                // only the painting itself is exercised, not its pixels.
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(400, 300))
                    grid.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 400, 300));
                grid.Rows[4].Cells[2].Selected = true;
                ((ToolStripMenuItem)Get(page, "createToolStripMenuItem")).PerformClick();
                page.Exit();
                return grid.Rows[2].Cells[3].Value.ToString();
            });
            Assert.Contains("PRB_PP(30045)", listed);
            XmlDocument saved = new XmlDocument();
            saved.LoadXml(_db.S["XML:TC"]);
            Assert.NotNull(saved.SelectSingleNode("Root/ToolCollection/Tool[@QuindosName='PRB_PP(30045)'][@WristA='30'][@WristB='45']"));
            Assert.NotNull(saved.SelectSingleNode("Root/ToolCollection/Tool[@QuindosName='PRB_PP(60030)'][@WristA='60'][@WristB='30']"));
        }

        [Fact]
        public void LinesPageListsTheNamedLinesAndAppendsTheChosenOne()
        {
            // Three source lines, so the count must be 3; index 2 is B2, which Space then appends
            // after the existing old line.
            _db.S["TXT:Src"] = "A1\nB1\nB2\n";
            _db.S["TXT:Dst"] = "old\n";
            int fatal = _f.Static.FatalErrors;
            GSlcLinesPage page = _f.UI.MW.AddGSlcLinesPage("Lines", "TXT:Src", ContainerIndex.RightWIdx);
            Assert.Equal(fatal, _f.Static.FatalErrors);
            int listed = OnUi(() =>
            {
                ListView src = (ListView)Get(page, "listViewSrc");
                int n = src.Items.Count;
                page.SetObjectNames("TXT:Src", "TXT:Dst", false);
                page.MakeTopPage();
                src.Items[2].Selected = true;
                // The key handler is private, so it is invoked directly with the list as sender
                // and a Space key.
                Call(page, "listViewSrc_KeyDown", src, new KeyEventArgs(Keys.Space));
                page.Exit();
                return n;
            });
            Assert.Equal(3, listed);
            Assert.Equal("old\nB2\n", _db.S["TXT:Dst"]);
        }
    }
}
