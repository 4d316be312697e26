/*
 * Exercises the QControls editors on XML built in memory. It checks the prescript editor's
 * key-field and object grids when the key fields are sorted. It checks the item-list editor when a
 * second list replaces the first. It also checks that a BindTo command list keeps its text through
 * its XML write and parse methods.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using RalreRix.QControls;
using Xunit;

namespace RalreRix.Tests
{
    public class QControlEditTests
    {
        // Key fields sorted in the grid: the objects shown and removed are those of the row picked.
        [Fact]
        public void SortedKeyFieldShowsAndDeletesItsOwnObjects()
        {
            XmlDocument d = new XmlDocument();
            d.LoadXml("<QPrescript><KField KF_String='B'><Object Typ='T' Name='ob'/></KField>"
                + "<KField KF_String='A'><Object Typ='T' Name='oa'/></KField></QPrescript>");
            using (Form f = new Form())
            {
                EditQPrescript e = new EditQPrescript(600);
                e.QPrescript = new QPrescript(d.DocumentElement);
                f.Controls.Add(e);
                f.Show();
                // The grids are read through their field names dataGrid1 and dataGrid2, so
                // renaming those fields in the editor breaks this test.
                DataGrid g1 = (DataGrid)Priv.Get(e, "dataGrid1");
                DataGrid g2 = (DataGrid)Priv.Get(e, "dataGrid2");
                DataTable kf = (DataTable)g1.DataSource;
                // Sorting on QPreKFString puts the A field first in the view, although it is
                // second in the XML and the table. The selection and deletion below go through the
                // view, so they must act on A and leave B.
                kf.DefaultView.Sort = "QPreKFString";
                // Moving the current cell to row 1 and back to row 0 forces a change of current
                // row. The object grid is then expected to show the objects of the A field, whose
                // first object is oa.
                g1.CurrentCell = new DataGridCell(1, 0);
                g1.CurrentCell = new DataGridCell(0, 0);
                Assert.Equal("oa", ((DataTable)g2.DataSource).Rows[0][1]);
                // Deleting view row 0 removes the A field, so the prescript's first remaining item
                // must be B, still holding its own object ob.
                kf.DefaultView[0].Delete();
                QPrescriptItem left = (QPrescriptItem)e.QPrescript.Items[0];
                Assert.Equal("B", left.KF_String);
                Assert.Equal("ob", ((QPrescriptItemObject)left.Objects[0]).Name);
            }
        }

        static ItemList List(string xml)
        {
            XmlDocument d = new XmlDocument();
            d.LoadXml(xml);
            return new ItemList(d.DocumentElement);
        }

        // An item list with language texts loaded after one with a shared text keeps its language texts.
        [Fact]
        public void LanguageTextsSurviveLoadAfterSharedTextList()
        {
            EditItemList e = new EditItemList(400);
            // The first list has a plain text item and the second only a de language text. After
            // the second is assigned to the same editor, that language text must still be present.
            e.ItemList = List("<ItemList Pairs='True'><Item Value='1'>One</Item></ItemList>");
            e.ItemList = List("<ItemList Pairs='True'><Item Value='1'><de>Eins</de></Item></ItemList>");
            Assert.Equal("Eins", ((ItemListItem)e.ItemList.Items[0]).LngList["de"]);
        }

        // A command with a comparison is saved and read back as written.
        [Fact]
        public void CommandWithComparisonSurvivesSave()
        {
            BindTo b = new BindTo(typeof(RalreRix.QControls.Dialog.TextBox));
            // The "<" in the command must come back unchanged after FormatToExecute writes it into
            // the element and ParseToExecute reads it.
            b.ToExecute.Add("IF(A<B)");
            XmlDocument d = new XmlDocument();
            d.LoadXml("<TextBox/>");
            b.FormatToExecute(d.DocumentElement);
            BindTo r = new BindTo(typeof(RalreRix.QControls.Dialog.TextBox));
            r.ParseToExecute(d.DocumentElement);
            Assert.Equal("IF(A<B)", r.ToExecute[0]);
        }
    }
}
