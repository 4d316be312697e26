/*
 * Tests the page designer hosted on a Form with MemDBsMgr, an in-memory database manager. Open
 * shows the designer and passes it page XML through CreateDesignPage; the QdsName of the top
 * element picks the kind of page and the key it is saved under. The tests then edit the selected
 * page in a chosen way. Each test ends with SaveOne and parses the text stored in db.Strings under
 * that key. Modal dialogs opened by the designer are answered by a WinForms Timer whose Tick runs
 * inside the dialog's message loop.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Drareno.Services;
using Xunit;

namespace RalreRix.Tests
{
    /// <summary>The designer as 004's GSysEditSvgPage derives it (ctor with the database manager).</summary>
    class HostedDesigner : Designer
    {
        /// <summary>
        /// Passes the database manager on to the base Designer, which reads and saves page XML
        /// through it.
        /// </summary>
        public HostedDesigner(IDBsMgr mgr) : base(mgr) { }
    }

    public class DesignerTests
    {
        /// <summary>
        /// The designer is added to the form and the form is shown before the page XML is set.
        /// DoEvents then lets queued messages run, so the page exists when the test reads
        /// SelectedPage.
        /// </summary>
        internal static HostedDesigner Open(MemDBsMgr db, Form f, string xml)
        {
            HostedDesigner d = new HostedDesigner(db) { Dock = DockStyle.Fill };
            f.Size = new Size(900, 650);
            f.Controls.Add(d);
            f.Show();
            d.CreateDesignPage = xml;
            Application.DoEvents();
            return d;
        }

        [Fact]
        public void DialogDesignLoadsMovesAControlAndSavesTheMove()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                // The loaded dialog page becomes the selected page of ViewDesign.
                HostedDesigner d = Open(db, f, "<Root><Dialog QdsName=\"DLP:Test\" DsgName=\"Dialog1\"><Size><Width>400</Width><Height>300</Height></Size>"
                    + "<TextBox DsgName=\"Name1\"><Location><X>20</X><Y>30</Y></Location><Size><Width>100</Width><Height>20</Height></Size></TextBox></Dialog></Root>");
                DlgEditPage page = (DlgEditPage)d.ViewDesign.SelectedPage;
                Control tb = null;
                foreach (IComponent c in page.Host.Container.Components)
                    if (c is RalreRix.QControls.Dialog.TextBox) tb = (Control)c;
                Assert.Equal(new Point(20, 30), tb.Location);
                // The move goes through the component's property descriptor, and the test then
                // expects the page to be marked Dirty.
                TypeDescriptor.GetProperties(tb)["Location"].SetValue(tb, new Point(60, 70));
                Assert.True(page.Dirty);
                // SaveOne writes the page XML to db.Strings under "DLP:Test" and clears Dirty
                // again.
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["DLP:Test"]);
                Assert.Equal("60", saved.SelectSingleNode("/Root/Dialog/TextBox/Location/X").InnerText);
                Assert.Equal("70", saved.SelectSingleNode("/Root/Dialog/TextBox/Location/Y").InnerText);
                Assert.False(page.Dirty);

                // Closing the page after another move and answering Yes to the save question saves it.
                TypeDescriptor.GetProperties(tb)["Location"].SetValue(tb, new Point(80, 90));
                // Closing a dirty page asks a modal question. The timer ticks in that dialog's
                // message loop and sets DialogResult Yes on every modal form it finds.
                using (Timer yes = new Timer { Interval = 50 })
                {
                    yes.Tick += delegate
                    {
                        foreach (Form m in Application.OpenForms.Cast<Form>().ToList())
                            if (m.Modal) m.DialogResult = DialogResult.Yes;
                    };
                    yes.Start();
                    // RemovePage is the private handler called with a null sender; it returns once
                    // the question has been answered.
                    Priv.Call(d.ViewDesign, "RemovePage", null, System.EventArgs.Empty);
                }
                // The X value 80 shows that the answer Yes led to a save.
                saved.LoadXml(db.Strings["DLP:Test"]);
                Assert.Equal("80", saved.SelectSingleNode("/Root/Dialog/TextBox/Location/X").InnerText);
            }
        }
    
        [Fact]
        public void SvgDrawingLoadsMovesAShapeAndSavesTheMove()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                HostedDesigner d = Open(db, f, "<Root><svg QdsName=\"SVG:Pic\" viewBox=\"0 0 200 100\"><rect x=\"10\" y=\"10\" width=\"40\" height=\"20\" style=\"fill:red\"/></svg></Root>");
                SvgEditPage page = (SvgEditPage)d.ViewDesign.SelectedPage;
                DesignPanel panel = page.DesignPanel;
                // The press at (30, 20) lies inside the rectangle, which spans 10 to 50 across and
                // 10 to 30 down. The drag ends at (80, 50).
                Priv.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 30, 20, 0));
                Priv.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 80, 50, 0));
                Priv.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 80, 50, 0));
                Assert.True(page.Dirty);
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["SVG:Pic"]);
                XmlElement rect = (XmlElement)saved.SelectSingleNode("/Root/svg[@QdsName='SVG:Pic']/rect");
                // Moved by (50,30) from (10,10): the move is kept as the shape's transform.
                Assert.Equal("matrix(1 0 0 1 60 40)", rect.GetAttribute("transform"));
            }
        }
    
        /// <summary>
        /// Simulates a toolbar button by Tag, passing the page itself as the sender, just as the
        /// page's toolbar would.
        /// </summary>
        static void Click(IEditPage page, string tag)
        {
            page.ToolbarButtonClicked(null, new ToolBarButtonClickEventArgs(new ToolBarButton { Tag = tag }), page);
        }

        // An item list page; its XML edited in the code view comes back into the editor and is saved.
        [Fact]
        public void ItemListPageTakesItsCodeViewEditsAndSavesThem()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                HostedDesigner d = Open(db, f, "<Root><ItemList QdsName=\"XML:Items\"><Item Value=\"A\"/></ItemList></Root>");
                ItemListPage page = (ItemListPage)d.ViewDesign.SelectedPage;
                // tbbCode switches the page to its code view, which shows the page XML as text.
                Click(page, "tbbCode");
                RalreRix.Editors.CodeEditor code = (RalreRix.Editors.CodeEditor)Priv.Get(page, "codeEditor");
                Assert.Contains("Value=\"A\"", code.Text);
                // The search text matches the serialised form with a blank before "/>". If it did
                // not match, the text would stay unchanged and the save would hold one Item.
                code.Text = code.Text.Replace("<Item Value=\"A\" />", "<Item Value=\"A\" /><Item Value=\"B\" />");
                // Switching back with tbbDesign loads the edited text into the editor and leaves
                // code mode.
                Click(page, "tbbDesign");
                Assert.False(page.Code);
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["XML:Items"]);
                Assert.Equal(2, saved.SelectNodes("/Root/ItemList/Item").Count);
            }
        }

        // The designer's "BindTo" verb edits a control's binding; the DLP names the global binding.
        [Fact]
        public void BindToVerbSetsAGlobalBindingThatIsSaved()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                HostedDesigner d = Open(db, f, "<Root><Dialog QdsName=\"DLP:Bind\" DsgName=\"D\"><TextBox DsgName=\"N\"/></Dialog></Root>");
                DlgEditPage page = (DlgEditPage)d.ViewDesign.SelectedPage;
                IComponent tb = null;
                foreach (IComponent c in page.Host.Container.Components)
                    if (c is RalreRix.QControls.Dialog.TextBox) tb = c;
                // The first verb of the TextBox designer is the BindTo verb.
                DesignerVerb verb = page.Host.GetDesigner(tb).Verbs[0];
                // The timer is started before the verb opens the EditBindTo dialog. It stops
                // itself at the first such dialog, picks a global binding named Bind1 and clicks
                // the accept button.
                Timer t = new Timer { Interval = 100 };
                t.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        RalreRix.QControls.EditBindTo dlg = open as RalreRix.QControls.EditBindTo;
                        if (dlg == null) continue;
                        t.Stop();
                        object typ = Priv.Get(dlg, "ucEditBindToTyp");
                        ((RadioButton)Priv.Get(typ, "rbtGlobalBinding")).Checked = true;
                        ((RalreRix.Controls.LabeledTextBox)Priv.Get(typ, "lbtBindTo")).Text = "Bind1";
                        ((Button)dlg.AcceptButton).PerformClick();
                        return;
                    }
                };
                t.Start();
                verb.Invoke();
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["DLP:Bind"]);
                // The global binding is saved as the BindTo attribute of the TextBox element.
                Assert.Equal("Bind1", ((XmlElement)saved.SelectSingleNode("/Root/Dialog/TextBox")).GetAttribute("BindTo"));
            }
        }

        // The loader reads a DLP into designed controls and writes the same properties back.
        [Fact]
        public void DlpPropertiesSurviveLoadAndSave()
        {
            // A colour, a location, a font, a tab index and a boolean, each of which must be
            // written back in exactly this form.
            string tb = "<TextBox DsgName=\"N\"><BackColor>Yellow</BackColor><Location><X>8</X><Y>9</Y></Location>"
                + "<NativeFont Name=\"DejaVu Sans\" Size=\"12\" Style=\"Bold\" Unit=\"Point\" />"
                + "<TabIndex>3</TabIndex><Multiline>True</Multiline></TextBox>";
            using (Form f = new Form())
            {
                HostedDesigner d = Open(new MemDBsMgr(), f, "<Root><Dialog QdsName=\"DLP:Fmt\" DsgName=\"D\">" + tb + "</Dialog></Root>");
                // The XML is read from the page without saving it.
                XmlDocument xd = d.ViewDesign.GetXmlOfSelectedPage();
                XmlNode written = xd.SelectSingleNode("/Root/Dialog/TextBox");
                XmlDocument given = new XmlDocument();
                given.LoadXml(tb);
                // Each given child is compared by its full outer XML with the written child of the
                // same name, so names, attribute order and values must all match.
                foreach (XmlNode n in given.DocumentElement.ChildNodes)
                    Assert.Equal(n.OuterXml, written.SelectSingleNode(n.Name).OuterXml);
            }
        }
    
        // A QKey page reads its key back from the grid (Mono's grid needs the current row within its rows).
        [Fact]
        public void QKeyPageSavesTheKeyFromItsGrid()
        {
            MemDBsMgr db = new MemDBsMgr();
            using (Form f = new Form())
            {
                // The page is saved without any edit. KF_String must survive the trip through the
                // page's grid.
                HostedDesigner d = Open(db, f, "<Root><QKey QdsName=\"XML:K\"><KField KF_String=\"A\" InUse=\"1\"><FieldTyps FieldTyp=\"I\" Cat=\"c\"/></KField></QKey></Root>");
                d.SaveOne();
                XmlDocument saved = new XmlDocument();
                saved.LoadXml(db.Strings["XML:K"]);
                Assert.Equal("A", ((XmlElement)saved.SelectSingleNode("/Root/QKey/KField")).GetAttribute("KF_String"));
            }
        }
    }
}
