/*
 * Drives the library's tab control the way a design view uses it. Pages are added and selected,
 * then a mouse press closes one. The selected page is removed and the rest are cleared. Counters
 * on the PageGotFocus and ClosePressed events check how often each fires along the way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using MagicTabControl = CyveRio.MagicLibrary.Controls.TabControl;
using MagicTabPage = CyveRio.MagicLibrary.Controls.TabPage;

namespace RalreRix.Tests
{
    public class MagicLibraryTests
    {
        [Fact]
        public void DesignerTabControlSelectsClosesAndRemovesPagesAsTheDesignViewDoes()
        {
            Form view = new Form();
            MagicTabControl tabs = new MagicTabControl();
            tabs.Size = new Size(400, 300);
            view.Controls.Add(tabs);
            view.Show();
            int focus = 0, close = 0;
            tabs.PageGotFocus += delegate { focus++; };
            tabs.ClosePressed += delegate { close++; };
            MagicTabPage a = new MagicTabPage("DLP:A"), b = new MagicTabPage("XML:B");
            tabs.TabPages.Add(a);
            tabs.TabPages.Add(b);
            tabs.SelectedTab = b;
            // The page sits inside the tab control, which was added to the form, so the form is
            // the page's grandparent.
            Assert.Same(view, b.Parent.Parent);
            Assert.True(b.Visible && !a.Visible);
            Assert.Same(b, tabs.TabPages["XML:B"]);
            // OnMouseDown is called directly with a press at (390, 290), near the lower-right
            // corner of the 400 by 300 control. The test expects exactly one ClosePressed event
            // from it.
            Priv.Call(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 390, 290, 0));
            Assert.Equal(1, close);
            tabs.TabPages.Remove(tabs.SelectedTab);
            Assert.Same(a, tabs.SelectedTab);
            // The adds, the explicit selection and the removal each may change the selected page.
            // By now the test expects three focus events in all.
            Assert.Equal(3, focus);
            tabs.TabPages.Clear();
            Assert.Null(tabs.SelectedTab);
            Assert.Empty(tabs.Controls);
            view.Dispose();
        }
    }
}
