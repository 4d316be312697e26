using GSys;

namespace GDef
{
    /// <summary>List view page of the main window (GMainWindow.AddGListView).</summary>
    public class GListView : GSysListView
    {
        public GListView(GXmlElement xmle) : base(xmle) { }
    }
}
