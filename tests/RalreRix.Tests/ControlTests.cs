/*
 * Tests the CyveRio.DsgControls controls one by one. Each test builds a control, sets it up
 * through properties or XML, and checks the values, events or pixels that result. Protected
 * handlers such as OnKeyDown, OnSelectionChanged and ProcessKeyEventArgs are called by name
 * through Priv.Call, and private fields are read with Priv.Get. A Form is shown only where the
 * control needs a handle, layout or painting, and each such form is disposed at the end of its
 * test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CyveRio.DsgControls;
using Xunit;

namespace RalreRix.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Parses the string into a new XmlDocument and returns its root element. Each call uses
        /// its own document.
        /// </summary>
        static XmlElement Xml(string s) { XmlDocument d = new XmlDocument(); d.LoadXml(s); return d.DocumentElement; }

        [Fact]
        public void ColorPickerReturnsThePickedColour()
        {
            ColorPicker p = new ColorPicker();
            int changed = 0;
            p.ColorChanged += delegate { changed++; };
            // Both the hex notation and a known colour name are accepted, and ColorName gives back
            // the text that was set.
            p.ColorName = "#102030";
            Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), p.Color.ToArgb());
            Assert.Equal("#102030", p.ColorName);
            p.ColorName = "Red";
            Assert.Equal("Red", p.ColorName);
            // With red set as the colour, the test expects the text to be drawn in white.
            Assert.Equal(Color.White, p.ForeColor);
            // Each of the two ColorName assignments raised ColorChanged once.
            Assert.Equal(2, changed);
        }

        [Fact]
        public void MenuTextBoxShowsItsListAndReportsEnter()
        {
            MenuTextBox m = new MenuTextBox();
            // The combo-box input style must show the combo and hide the text box once
            // ArrangeControls has run.
            m.BoxInputStyle = MenuInputStyle.MenuInputByComboBoxList;
            m.BoxActionStyle = MenuActionStyle.MenuActionVisible;
            m.Items.AddRange(new object[] { "PLANE", "CIRCLE" });
            m.ArrangeControls();
            ExtComboBox combo = m.Controls.OfType<ExtComboBox>().Single();
            ExtTextBox text = m.Controls.OfType<ExtTextBox>().Single();
            Assert.True(combo.Visible && !text.Visible);
            combo.SelectedIndex = 1;
            // Choosing index 1 in the inner combo sets the control's Text to the second item.
            Assert.Equal("CIRCLE", m.Text);

            int clicks = 0;
            m.ButtonClick += delegate { clicks++; };
            m.BoxInputStyle = MenuInputStyle.MenuInputByTextBox;
            m.ArrangeControls();
            Assert.True(text.Visible);
            // In text-box mode, Enter in the inner text box is reported as one ButtonClick.
            Priv.Call(text, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void DropDownButtonTakesTheFlatAppearanceOfTheDialogXml()
        {
            // The colours in the XML use both hex notation and a colour name, and the border size
            // is a plain integer.
            FlatAppearance fa = new FlatAppearance(Xml("<FlatAppearance><BorderColor>#FF0000</BorderColor><BorderSize>3</BorderSize><MouseOverBackColor>Yellow</MouseOverBackColor></FlatAppearance>"));
            DropDownButton b = new DropDownButton();
            b.FlatAppearance = fa;
            // Assigning FlatAppearance copies the values onto the inner Button, which is what the
            // assertions read.
            Button inner = b.Controls.OfType<Button>().First();
            Assert.Equal(3, inner.FlatAppearance.BorderSize);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), inner.FlatAppearance.BorderColor.ToArgb());
            Assert.Equal(Color.Yellow, inner.FlatAppearance.MouseOverBackColor);
        }

        [Fact]
        public void TableBuildsColumnsFromTheHeaderXmlAndPastesACopiedBlock()
        {
            Table t = new Table();
            t.MultiSelect = true;
            t.SelectionMode = TableSelectionMode.CellSelect;
            t.HeaderList = new TableHeaderList(Xml("<TableHeader><TableColHdr Name='X' Dsc='X' Pos='2'><Caption><en>X axis</en></Caption></TableColHdr><TableColHdr Name='Y' Dsc='Y' Pos='1'><Caption><en>Y axis</en></Caption></TableColHdr></TableHeader>"));
            // Dscs follows the Pos attributes: Y has Pos 1 and X has Pos 2, so Y comes first even
            // though X is written first.
            Assert.Equal(new[] { "Y", "X" }, t.HeaderList.Dscs);
            t.DataTbl.Columns.Add("Y"); t.DataTbl.Columns.Add("X");
            for (int i = 0; i < 4; i++) t.DataTbl.Rows.Add("y" + i, "x" + i);
            // Keys before any selection change do nothing.
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.X));
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            // With no selection recorded yet, Ctrl+X and Delete leave all four rows in place.
            Assert.Equal(4, t.DataTbl.Rows.Count);
            Form f = new Form();
            f.Controls.Add(t);
            // The table is shown on a form before PublishDataTable, so the grid columns exist when
            // their header text is read.
            f.Show();
            t.PublishDataTable();
            // The header caption comes from the column's en element, so column 0 is titled "Y
            // axis".
            Assert.Equal("Y axis", t.Columns[0].HeaderText);

            t.ClearSelection();
            t[0, 0].Selected = true; t[1, 0].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty); // Mono raises it only for mouse selections
            // Selecting two cells of one row is classed as MoreCells.
            Assert.Equal(SelectionTyp.MoreCells, t.CurrentSelection.SelectionTyp);
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
            t.ClearSelection();
            t[0, 2].Selected = true; t[1, 2].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty);
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
            // The copied cells of row 0 overwrite the cells of row 2 one for one, so row 2 now
            // reads y0 and x0.
            Assert.Equal("y0", t.DataTbl.Rows[2][0]);
            Assert.Equal("x0", t.DataTbl.Rows[2][1]);

            // In row-header mode whole rows are copied and pasted, not single cells.
            t.SelectionMode = TableSelectionMode.RowHeaderSelect;
            t.ClearSelection();
            t.Rows[0].Selected = true; t.Rows[1].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty);
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.C));
            t.ClearSelection();
            t.Rows[3].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty);
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
            // The two copied rows are inserted after the selected row 3, which keeps y3. The table
            // grows from 4 to 6 rows, and rows 3 to 5 read y3, y0, y1.
            Assert.Equal(new object[] { "y3", "y0", "y1" }, Enumerable.Range(3, 3).Select(r => t.DataTbl.Rows[r][0]));

            // Delete empties the selected cells; one of a grid column bound to no table column is skipped.
            t.Columns.Add("Note", "Note");
            t.ClearSelection();
            t[0, 0].Selected = true; t[2, 0].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty);
            Priv.Call(t, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            // Cell [0,0] is emptied. Cell [1,0] keeps x0 because it was not selected, and the
            // selected Note cell is skipped.
            Assert.Equal("", t.DataTbl.Rows[0][0]);
            Assert.Equal("x0", t.DataTbl.Rows[0][1]);
            f.Dispose();
        }

        [Fact]
        public void ValueTrackBarStepsByItsIncrement()
        {
            StepBar b = new StepBar();
            // Increment sets the value of one step of the inner TrackBar. With 0.5, a position n
            // stands for n * 0.5.
            b.Minimum = 0; b.Maximum = 100; b.TickFrequency = 10; b.Increment = 0.5;
            b.DecimalPlaces = 1;
            b.Value = 3.3;
            Assert.Equal(3.3, b.Value);
            // 3.3 / 0.5 = 6.6, so the inner TrackBar sits at position 7, while Value still reports
            // the exact 3.3.
            Assert.Equal(7, ((TrackBar)b).Value);
            ((TrackBar)b).Value = 9;
            // Position 9 gives 9 * 0.5 = 4.5, both through Value and through OnValueChanged as
            // recorded in Seen.
            Assert.Equal(4.5, b.Value);
            Assert.Equal(4.5, b.Seen);
            b.Value = 250;
            // A value above Maximum is clamped to 100.
            Assert.Equal(100, b.Value);
        }

        /// <summary>
        /// Records the last value passed to OnValueChanged. It starts as NaN, so the test can tell
        /// whether the override was reached.
        /// </summary>
        class StepBar : ValueTrackBar
        {
            public double Seen = double.NaN;
            protected override void OnValueChanged(double v) { Seen = v; base.OnValueChanged(v); }
        }

        // Clearing the selection (as refilling the list does under .NET) keeps the picked colour.
        [Fact]
        public void ComboColorPickerKeepsItsColourWhenTheSelectionIsCleared()
        {
            ComboColorPicker c = new ComboColorPicker();
            c.SelectedIndex = 2;
            string name = c.ColorName;
            c.SelectedIndex = -1;
            // Setting SelectedIndex to -1 leaves ColorName at the colour picked before.
            Assert.Equal(name, c.ColorName);
        }

        [Fact]
        public void ComboLineWidthKeepsTheChosenWidth()
        {
            ComboLineWidth c = new ComboLineWidth();
            c.LineWidthName = "2";
            // Setting LineWidthName selects the list item with the same text.
            Assert.Equal("2", c.SelectedItem);
            c.SelectedIndex = 0;
            // The first entry of the list is "0.25".
            Assert.Equal("0.25", c.LineWidthName);
        }

        [Fact]
        public void ValueBarMarksAValueAboveTheRangeInTheLightenedUpperColour()
        {
            ValueBar v = new ValueBar();
            v.Size = new Size(60, 200);
            v.ValMinimum = 0; v.ValMaximum = 10; v.TolLower = 2; v.TolUpper = 8;
            v.DrawingColorOutUpperTol = Color.FromArgb(200, 0, 0);
            // 12 lies above ValMaximum 10, so it is drawn in the out-of-upper-tolerance colour.
            v.Value = 12;
            Bitmap bmp = new Bitmap(60, 200);
            v.DrawToBitmap(bmp, new Rectangle(0, 0, 60, 200));
            // The expected pixel is the upper colour mixed with white by CalculateColor at 150.
            // The loops stop at the first pixel with exactly that ARGB value.
            int arrow = ColorHelper.CalculateColor(Color.White, Color.FromArgb(200, 0, 0), 150).ToArgb();
            bool found = false;
            for (int x = 0; x < 60 && !found; x++)
                for (int y = 0; y < 200 && !found; y++)
                    found = bmp.GetPixel(x, y).ToArgb() == arrow;
            Assert.True(found);
        }

        [Fact]
        public void XmlEditControlShowsAndPaintsTheXmlTree()
        {
            XmlEditControl c = new XmlEditControl();
            c.Size = new Size(300, 200);
            XmlDocument d = new XmlDocument();
            d.LoadXml("<Root><Dialog Name='D1'><Button/></Dialog><!--note--></Root>");
            c.SourceXml = d.DocumentElement;
            TreeView tree = (TreeView)Priv.Get(c, "_treeView");
            Assert.Contains("Root", tree.Nodes[0].Text);
            // The Dialog element and the comment become the two child nodes of the Root node.
            Assert.Equal(2, tree.Nodes[0].Nodes.Count);
            Assert.IsType<XmlEditTreeNode>(tree.Nodes[0]);
            Form f = new Form();
            f.Controls.Add(c);
            f.Show();
            // Refresh and DoEvents make the tree paint on the shown form. The test passes if no
            // exception is thrown.
            tree.Refresh();
            Application.DoEvents();
            f.Dispose();
        }

        [Fact]
        public void XmlTreeViewGivesThePathOfTheSelectedNode()
        {
            XmlTreeView t = new XmlTreeView();
            XmlDocument d = new XmlDocument();
            d.LoadXml("<Root><TreeView><Item Name='A'><Item Name='B'>b</Item></Item></TreeView></Root>");
            t.SourceXml = d.DocumentElement;
            // Nodes[0] is item A and its first child is item B. The Root and TreeView elements
            // themselves get no tree nodes.
            t.SelectedNode = t.Nodes[0].Nodes[0];
            // Text is the path of node texts from the top, joined with a backslash.
            Assert.Equal(t.Nodes[0].Text + "\\" + t.Nodes[0].Nodes[0].Text, t.Text);
            // SelectedText gives the source XML of the selected item.
            Assert.Equal("<Item Name=\"B\">b</Item>", t.SelectedText());
        }

        [Fact]
        public void ColorTableBuilderReadsAndWritesTheColourScale()
        {
            ColorTableBuilder b = new ColorTableBuilder();
            XmlDocument d = new XmlDocument();
            d.LoadXml("<Root><ColorTable><ValueColor Value='1.5' LowerColor='Blue' UpperColor='#102030' Allocation='UPT'/><ValueColor Value='-1' LowerColor='Green' UpperColor='Green'/></ColorTable></Root>");
            b.SetColorTable(d);
            XmlNodeList vcs = b.GetColorTable().SelectNodes("Root/ColorTable/ValueColor");
            Assert.Equal(2, vcs.Count);
            // The builder orders the entries by Value, so -1 comes before 1.5 even though it was
            // written second.
            Assert.Equal("-1", ((XmlElement)vcs[0]).GetAttribute("Value"));
            Assert.Equal("#102030", ((XmlElement)vcs[1]).GetAttribute("UpperColor"));
            // The colour text and the Allocation attribute are written back as they were read.
            Assert.Equal("UPT", ((XmlElement)vcs[1]).GetAttribute("Allocation"));
            // Loading the builder's own node again keeps both entries.
            b.SetColorTable(b.GetColorTableNode());
            Assert.Equal(2, b.GetColorTable().SelectNodes("Root/ColorTable/ValueColor").Count);
        }

        // The grid has no table styles; naming its columns still renames the attribute table's columns.
        [Fact]
        public void XmlEditorNamesTheAttributeColumns()
        {
            ExtXmlEditor e = new ExtXmlEditor();
            e.ApplyText(TextDestination.GridColumnName, "X");
            e.ApplyText(TextDestination.GridColumValue, "V");
            // The attribute table lives in the private DataSet field, which is read by name.
            System.Data.DataTable a = ((System.Data.DataSet)Priv.Get(e, "dataSetAttributes")).Tables[0];
            Assert.Equal("X", a.Columns[0].ColumnName);
            Assert.Equal("V", a.Columns[1].ColumnName);
        }

        [Fact]
        public void ColourPickerOfTheScaleBuilderReportsThePickedColour()
        {
            ctrlColorPicker p = new ctrlColorPicker();
            p.Size = new Size(300, 200);
            p.PrimaryColor = Color.FromArgb(255, 0, 0);
            Color picked = Color.Empty;
            p.ColorChanged += (s, a) => picked = a.Color;
            // The left click lands at (195, 4), and with red as the primary colour the test
            // expects pure white there. The picked colour also becomes the new PrimaryColor.
            Priv.Call(p, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 4 + 191, 4, 0));
            Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), picked.ToArgb());
            Assert.Equal(picked, p.PrimaryColor);
        }

        [Fact]
        public void LanguageStringsFollowTheActiveLanguage()
        {
            XmlDocument d = new XmlDocument();
            d.LoadXml("<Root><LanguageStrings><String Name='close'><de>schliessen</de><en>close</en></String></LanguageStrings></Root>");
            // LngXml is static and shared by every caller, so the finally block resets it to null
            // for other tests.
            Util.LngXml = d;
            try
            {
                Util.ActiveLng = "de";
                Assert.Equal("schliessen", Util.GetLng("close"));
                // A name missing from the table is returned unchanged.
                Assert.Equal("open", Util.GetLng("open"));
                Util.ActiveLng = "en";
                Assert.Equal("close", Util.GetLng("close"));
            }
            finally { Util.LngXml = null; }
        }

        [Fact]
        public void ComboDashStyleGivesTheChosenDashStyle()
        {
            ComboDashStyle c = new ComboDashStyle();
            c.SelectedIndex = 1;
            // Index 1 of the default list is DashDot, given both as its name and as the DashStyle
            // value.
            Assert.Equal("DashDot", c.DashStyleName);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.DashDot, c.DashStyle);
            c.DashStyleFilter = DashStyleFilter.Custom;
            // The Custom filter leaves only the three dash patterns in the list.
            Assert.Equal(new[] { "Dash", "DashDot", "DashDotDot" }, c.Items);
        }

        [Fact]
        public void TextDateTimeBoxShowsThePickedDateInItsFormat()
        {
            TextDateTimeBox b = new TextDateTimeBox();
            b.Culture = System.Globalization.CultureInfo.InvariantCulture;
            b.Format = DateTimePickerFormat.Custom;
            b.CustomFormat = "yyyy-MM-dd";
            // The text is parsed with the invariant culture and the custom format, and moves the
            // inner DateTimePicker to that date.
            b.Text = "2024-02-29";
            DateTimePicker picker = b.Controls.OfType<DateTimePicker>().Single();
            Assert.Equal(new DateTime(2024, 2, 29), picker.Value.Date);
            picker.Value = new DateTime(2025, 7, 1);
            // A date picked in the picker is written back to Text in the same format.
            Assert.Equal("2025-07-01", b.Text);
            b.MaxDate = new DateTime(2025, 12, 31);
            b.Text = "2026-01-05";
            // The date 2026-01-05 lies after MaxDate, so the picker keeps 2025-07-01.
            Assert.Equal(new DateTime(2025, 7, 1), picker.Value.Date);
        }

        [Fact]
        public void SlcTableReportsTheClickedItem()
        {
            SlcTable t = new SlcTable();
            t.TableStyle = DsgTableStyle.Typ0;
            t.TableItems = Xml("<TableItems><TableItem Text='A' Row='1' Col='1' TableRow='1' TableCol='1'/><TableItem Text='B' Row='1' Col='5' TableRow='1' TableCol='2'/></TableItems>");
            // Item B sits in table column 2 of a table with one row and two columns.
            t.TableRows = 1; t.TableCols = 2;
            Form f = new Form();
            f.Controls.Add(t);
            f.Show();
            // Arrange runs after the form is shown and builds one SlcTableItem per TableItem
            // entry.
            t.Arrange();
            int clicks = 0;
            t.Click += delegate { clicks++; };
            SlcTableItem b = t.Controls.OfType<SlcTableItem>().Single(i => i.Text == "B");
            b.PerformClick();
            Assert.Equal("B", t.ClickedText);
            Assert.Equal(2, t.ClickedCol);
            // Clicking item B sets ClickedText and ClickedCol, and raises the table's Click event
            // once.
            Assert.Equal(1, clicks);
            f.Dispose();
        }

        [Fact]
        public void KeysFromX11AreToldApartAsOnWindows()
        {
            // Return inserts a row below the current one; keypad Enter on the menu button is its click.
            Table t = new Table();
            // The table gets one column and two rows, a0 and a1, and cell [0,0] is the current
            // one.
            t.DataTbl.Columns.Add("A");
            t.DataTbl.Rows.Add("a0"); t.DataTbl.Rows.Add("a1");
            Form f = new Form();
            f.Controls.Add(t);
            f.Show();
            t.PublishDataTable();
            t.ClearSelection();
            t[0, 0].Selected = true;
            Priv.Call(t, "OnSelectionChanged", EventArgs.Empty);
            // 0x100 is the Windows WM_KEYDOWN message, and 13 is the virtual-key code of Return.
            // The main Return and the keypad Enter differ only in the lParam, whose key code the
            // trailing comment names.
            Message ret = Message.Create(t.Handle, 0x100, (IntPtr)13, (IntPtr)0x41240001); // X key code 36
            Priv.Call(t, "ProcessKeyEventArgs", ret);
            // Return on row 0 inserts an empty row below it, so a1 moves to row 2.
            Assert.Equal(3, t.DataTbl.Rows.Count);
            Assert.Equal("a1", t.DataTbl.Rows[2][0]);

            MenuTextBox m = new MenuTextBox();
            int clicks = 0;
            m.ButtonClick += delegate { clicks++; };
            Message kpEnter = Message.Create(m.Handle, 0x100, (IntPtr)13, (IntPtr)0x41680001); // X key code 104
            Priv.Call(m, "ProcessKeyEventArgs", kpEnter);
            Message mainEnter = Message.Create(m.Handle, 0x100, (IntPtr)13, (IntPtr)0x41240001);
            Priv.Call(m, "ProcessKeyEventArgs", mainEnter);
            // Only the keypad Enter counts as a click. The main Return sent next adds none.
            Assert.Equal(1, clicks);
            f.Dispose();
        }

        [Fact]
        public void KeypadEnterRaisesEnterPressedOncePerPress()
        {
            // The key-down and the character message of one keypad Enter press carry the same data.
            foreach (Control c in new Control[] { new EnterRadioButton(), new EnterTextBox(), new EnterComboBox(), new EnterTreeView(), new EnterDataGridView() })
            {
                int entered = 0;
                // The five controls share no common type with the event, so the handler is
                // attached through reflection on the name "EnterPressed".
                c.GetType().GetEvent("EnterPressed").AddEventHandler(c, new EventHandler(delegate { entered++; }));
                Priv.Call(c, "ProcessKeyEventArgs", Message.Create(c.Handle, 0x100, (IntPtr)13, (IntPtr)0x41680001));
                // 0x102 is WM_CHAR. The same keypad Enter arrives as a key-down and then as a
                // character, and EnterPressed must fire only once in total.
                Priv.Call(c, "ProcessKeyEventArgs", Message.Create(c.Handle, 0x102, (IntPtr)13, (IntPtr)0x41680001));
                Assert.Equal(1, entered);
                c.Dispose();
            }
        }

        [Fact]
        public void SlcTableTakesATextStyleBeforeItIsShown()
        {
            SlcTable t = new SlcTable();
            t.TableItems = Xml("<TableItems><TableItem Text='A' Row='1' Col='1' TableRow='1' TableCol='1'/></TableItems>");
            // TableStyle is set after TableItems and before the control has a handle.
            t.TableStyle = DsgTableStyle.Typ1;
            Form f = new Form();
            f.Controls.Add(t);
            f.Show();
            t.Arrange();
            // With Typ1 the items are placed inside a single Panel, not directly on the table.
            Assert.Contains(t.Controls.OfType<Panel>().Single().Controls.OfType<SlcTableItem>(), i => i.Text == "A");
            f.Dispose();
        }
    }
}
