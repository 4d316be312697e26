/*
 * Drives dialog, table-header and code-view editing in the designer by calling a page's toolbar
 * handler directly, as if a toolbar button with a given tag were clicked. Each test hosts the
 * designer in a new form through DesignerTests.Open with an in-memory database manager. It then
 * edits through the designer's own services or the code editor. Finally it either counts the
 * TextBox components in the design container or saves and parses the stored XML.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace RalreRix.Tests
{
    public class DesignerEditTests
    {
        /// <summary>
        /// Only the button's Tag is set and the sender is null, so the page gets its command from
        /// the tag alone.
        /// </summary>
        static void Click(IEditPage page, string tag)
        {
            page.ToolbarButtonClicked(null, new ToolBarButtonClickEventArgs(new ToolBarButton { Tag = tag }), page);
        }

        /// <summary>
        /// Counts only TextBox components, so the dialog root and any other components do not
        /// change the result.
        /// </summary>
        static int Count(DlgEditPage page)
        {
            int n = 0;
            foreach (IComponent c in page.Host.Container.Components)
                if (c is RalreRix.QControls.Dialog.TextBox) n++;
            return n;
        }

        /// <summary>
        /// One dialog with a single TextBox at (20,30), so every design built from it starts with
        /// Count 1.
        /// </summary>
        const string Dlg = "<Root><Dialog QdsName=\"DLP:E\" DsgName=\"D\"><Size><Width>400</Width><Height>300</Height></Size>"
            + "<TextBox DsgName=\"N\"><Location><X>20</X><Y>30</Y></Location></TextBox></Dialog></Root>";

        // A copied control comes back on Paste; a cut one is pasted back.
        [Fact]
        public void CopiedAndCutControlsPasteBack()
        {
            using (Form f = new Form())
            {
                HostedDesigner d = DesignerTests.Open(new MemDBsMgr(), f, Dlg);
                DlgEditPage page = (DlgEditPage)d.ViewDesign.SelectedPage;
                IComponent tb = null;
                foreach (IComponent c in page.Host.Container.Components)
                    if (c is RalreRix.QControls.Dialog.TextBox) tb = c;
                // The host is cast to IServiceProvider to reach its selection service; copy and
                // cut act on what is selected there.
                ISelectionService sel = (ISelectionService)((System.IServiceProvider)page.Host).GetService(typeof(ISelectionService));
                sel.SetSelectedComponents(new object[] { tb });
                Click(page, "tbbCopy");
                Click(page, "tbbPaste");
                Assert.Equal(2, Count(page));
                // The original is selected again before cutting, so exactly it is removed: 2
                // becomes 1, and pasting the cut control makes 2 again.
                sel.SetSelectedComponents(new object[] { tb });
                Click(page, "tbbCut");
                Assert.Equal(1, Count(page));
                Click(page, "tbbPaste");
                Assert.Equal(2, Count(page));
            }
        }
    
        // Code view and back reloads the dialog from the code text, with the edit made there,
        // also while the page is not shown (its tab behind another in the main window's container).
        [Fact]
        public void CodeViewAndBackReloadsTheDialogFromTheCode()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                HostedDesigner d = DesignerTests.Open(db, f, Dlg);
                DlgEditPage page = (DlgEditPage)d.ViewDesign.SelectedPage;
                // Hiding the designer checks that switching views works while the page is not
                // shown.
                d.Visible = false;
                Click(page, "tbbCode");
                RalreRix.Editors.CodeEditor code = (RalreRix.Editors.CodeEditor)Priv.Get(page, "codeEditor");
                // The X changes from 20 to 55 only in the code text; for the saved X to be 55,
                // switching back to design must reload from that text.
                code.Text = code.Text.Replace("<X>20</X>", "<X>55</X>");
                Click(page, "tbbDesign");
                Assert.False(page.Code);
                Assert.IsType<RalreRix.QControls.Dialog.Dialog>(page.Host.RootComponent);
                Assert.Equal("DLP:E", page.GetQdsName());
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["DLP:E"]);
                Assert.Equal("55", saved.SelectSingleNode("/Root/Dialog/TextBox/Location/X").InnerText);
            }
        }
    
        // A table header's columns show in its code view and are saved.
        [Fact]
        public void TableHeaderColumnsSurviveLoadAndSave()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                HostedDesigner d = DesignerTests.Open(db, f, "<Root><TableHeader QdsName=\"XML:TH\"><TableColHdr Name=\"A\" Dsc=\"X\"/>"
                    + "<TableColHdr Name=\"B\" Dsc=\"Y\"/></TableHeader></Root>");
                TableHeaderPage page = (TableHeaderPage)d.ViewDesign.SelectedPage;
                Click(page, "tbbCode");
                // Finding the second column's name in the code view shows that both columns were
                // loaded, not just the first.
                Assert.Contains("Name=\"B\"", ((RalreRix.Editors.CodeEditor)Priv.Get(page, "codeEditor")).Text);
                Click(page, "tbbDesign");
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["XML:TH"]);
                // The saved XML keeps the QdsName it was loaded under and both TableColHdr
                // elements.
                Assert.Equal("XML:TH", ((XmlElement)saved.SelectSingleNode("/Root/TableHeader")).GetAttribute("QdsName"));
                Assert.Equal(2, saved.SelectNodes("/Root/TableHeader/TableColHdr").Count);
            }
        }
    }
}
