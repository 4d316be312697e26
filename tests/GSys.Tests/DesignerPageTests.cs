/*
 * Runs each designer page through the main window on the shared UI fixture. A page is opened on a
 * design given as XML, the test changes it on the UI thread and saves, and then reads back what
 * the page wrote through the global database manager. The constructor puts an in-memory manager in
 * place of the global one and Dispose puts the old one back, so saves land in a dictionary the
 * test can read. The UI collection runs these tests one after another, so swapping the global
 * manager does not touch other tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GDef;
using GSys;
using RalreRix;
using Xunit;

namespace GSys.Tests
{
    // The main window's page factories open the designer on a design, the
    // page saves what was changed.
    [Collection("UI")]
    public class DesignerPageTests : IDisposable
    {
        /// <summary>
        /// Keeps saved strings in a dictionary; loading a name that was never saved returns null.
        /// </summary>
        class MemDBs : GDBsMgr
        {
            readonly Dictionary<string, string> _s = new Dictionary<string, string>();
            public override string LoadSysStringFromDBs(string s) { string v; return _s.TryGetValue(s, out v) ? v : null; }
            public override void SaveSysStringToDBs(string a, string b) { _s[a] = b; }
        }

        private readonly UiFixture _f;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the manager in use
        /// before the constructor replaces it.
        /// </summary>
        private readonly GDBsMgr _old = GSysDllStatic.Static.DBsMgr;
        public DesignerPageTests(UiFixture f) { _f = f; GSysDllStatic.Static.DBsMgr = new MemDBs(); }
        public void Dispose() { GSysDllStatic.Static.DBsMgr = _old; }
        /// <summary>
        /// Control.Invoke runs the delegate on the main window's thread and waits for it; the
        /// object it returns is cast back to T.
        /// </summary>
        private T OnUi<T>(Func<T> f) { return (T)_f.UI.MW.Invoke(f); }

        [Fact]
        public void DialogPageSavesAMovedControl()
        {
            GEditDlgPage page = _f.UI.MW.AddGEditDlgPage("Dlg", "<Root><Dialog QdsName=\"DLP:T1\" DsgName=\"D\"><TextBox DsgName=\"N\">"
                + "<Location><X>20</X><Y>30</Y></Location></TextBox></Dialog></Root>", ContainerIndex.RightWIdx);
            string x = OnUi(() =>
            {
                DlgEditPage dp = (DlgEditPage)page.ViewDesign.SelectedPage;
                // Setting Location through its property descriptor, not on the control, goes
                // through the designer's change notification, which lets the page see the move.
                foreach (IComponent c in dp.Host.Container.Components)
                    if (c is RalreRix.QControls.Dialog.TextBox)
                        TypeDescriptor.GetProperties(c)["Location"].SetValue(c, new Point(60, 70));
                page.SaveOne();
                return Designer.DatabaseManager.LoadSysStringFromDBs("DLP:T1");
            });
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(x);
            Assert.Equal("60", xd.SelectSingleNode("/Root/Dialog/TextBox/Location/X").InnerText);
        }

        [Fact]
        public void SvgPageSavesAMovedShape()
        {
            GEditSvgPage page = _f.UI.MW.AddGEditSvgPage("Svg", "<Root><svg QdsName=\"SVG:P1\" viewBox=\"0 0 200 100\"><rect x=\"10\" y=\"10\" width=\"40\" height=\"20\"/></svg></Root>", ContainerIndex.RightWIdx);
            string x = OnUi(() =>
            {
                DesignPanel p = ((SvgEditPage)page.ViewDesign.SelectedPage).DesignPanel;
                BindingFlags nonPublic = BindingFlags.Instance | BindingFlags.NonPublic;
                // OnMouseDown and OnMouseUp are protected, so reflection drives a drag from
                // (30,20) to (80,50), which is 50 right and 30 down; from the rect's (10,10) that
                // gives the 60 and 40 checked in the matrix.
                typeof(DesignPanel).GetMethod("OnMouseDown", nonPublic).Invoke(p, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 30, 20, 0) });
                typeof(DesignPanel).GetMethod("OnMouseUp", nonPublic).Invoke(p, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 80, 50, 0) });
                page.SaveOne();
                return Designer.DatabaseManager.LoadSysStringFromDBs("SVG:P1");
            });
            Assert.Contains("matrix(1 0 0 1 60 40)", x);
        }
    }
}
