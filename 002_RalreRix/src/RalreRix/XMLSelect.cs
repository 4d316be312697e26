/*
 * Dialog that lets the user pick one of six type names with radio buttons and exposes the current
 * choice through XmlType. Each CheckedChanged handler writes its own name only when its button
 * becomes checked, and the OK button's DialogResult closes the form so the caller can then read
 * XmlType.
 */
using System;
using System.Windows.Forms;

namespace RalreRix
{
    public partial class XMLSelect : Form
    {
        string xmlType;
        public string XmlType
        {
            get { return xmlType; }
        }

        public XMLSelect()
        {
            InitializeComponent();
            // The designer checked rbtXML before wiring its handler, so this raises no
            // CheckedChanged; the default is therefore assigned directly below.
            rbtXML.Checked = true;
            xmlType = "XML";
        }

        private void rbtXML_CheckedChanged(object sender, EventArgs e)
        {
            // The same event fires when this button is unchecked, and this guard keeps that from
            // overwriting the newly chosen type.
            if (rbtXML.Checked == true)
                xmlType = "XML";
        }

        private void rbtItemList_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtItemList.Checked == true)
                xmlType = "ItemList";
        }

        private void rbtQKey_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtQKey.Checked == true)
                xmlType = "QKey";
        }

        private void rbtQPrescript_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtQPrescript.Checked == true)
                xmlType = "QPrescript";
        }

        private void rbtTableHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtTableHeader.Checked == true)
                xmlType = "TableHeader";
        }

        private void rbtColorTable_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtColorTable.Checked == true)
                xmlType = "ColorTable";
        }

    }
}
