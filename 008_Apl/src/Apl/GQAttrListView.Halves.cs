using System.Windows.Forms;
using GSys;

namespace Apl
{
    /// <summary>
    /// The missing half of the attribute list: the shown object, and the list items built from the
    /// object type's attribute-list XML (one child element per attribute: its Name, and its
    /// descriptor Dsc, a number or a one- or two-letter code, whose value the object gives).
    /// </summary>
    public partial class GQAttrListView
    {
        protected GQDscData _QDscData;

        protected void CreateListItems(string xmls)
        {
            Items.Clear();
            GXmlElement top = string.IsNullOrEmpty(xmls) ? null : GXmlElement.TopFromString(xmls);
            if (top == null)
                return;
            for (uint i = 1; i <= (uint)top.Childs; i++)
            {
                GXmlElement a = top.get_XmlEleAt(i);
                if (a == null)
                    continue;
                GSysString nam = a.GetSAttr("Name");
                ListViewItem it = new ListViewItem(nam != null && nam.Value != null ? nam.Value : a.Name.Value);
                int dsc;
                GSysString d = a.GetSAttr("Dsc");
                string val = "";
                if (ActiveObjOk && d != null && (int.TryParse(d.Value, out dsc) || (dsc = d.IntDsc()) != 0))
                {
                    GSysString v = _QDscData.ToString(dsc);
                    val = v != null ? v.Value : "";
                    it.Tag = dsc;
                }
                it.SubItems.Add(val);
                Items.Add(it);
            }
        }
    }
}
