/*
 * Builds a data column whose initial state is read from the given XML element during construction.
 */
using System.Reflection;
using System.Windows.Forms;
using GSys;

namespace GDef
{
    [DefaultMember("Item")]
    public class GDataColumn : GSysDataColumn
    {
        public GDataColumn(GXmlElement xml)
            : base()
        {
            ExecStateFromXmlDoc(xml);
        }
    }
}
