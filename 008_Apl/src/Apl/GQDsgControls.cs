using GSys;

namespace Apl
{
    /// <summary>
    /// The program's design table of XML dialogs, as GDBsMgr.NewDsgTable hands it out.
    /// </summary>
    public class GQDsgTable : GDsgTable
    {
        public GQDsgTable(GXmlElement xml) : base(xml)
        {
        }
    }

    /// <summary>
    /// The program's menu text box of XML dialogs, as GDBsMgr.NewDsgMenuTextBox hands it out.
    /// </summary>
    public class GQDsgMenuTextBox : GDsgMenuTextBox
    {
        public GQDsgMenuTextBox(GXmlElement xml) : base(xml)
        {
        }
    }
}
