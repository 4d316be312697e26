using GSys;
using Drareno.Services;

namespace GDef
{
    /// <summary>SVG editor page of the main window (GMainWindow.AddGEditSvgPage).</summary>
    public class GEditSvgPage : GSysEditSvgPage
    {
        public GEditSvgPage(IDBsMgr mgr) : base(mgr) { }
    }

    /// <summary>Dialog designer page of the main window (GMainWindow.AddGEditDlgPage).</summary>
    public class GEditDlgPage : GSysEditSvgPage
    {
        public GEditDlgPage(IDBsMgr mgr) : base(mgr) { }
    }

    /// <summary>Wrist-angle page of the main window (GMainWindow.AddGWristAnglePage).</summary>
    public class GWristAnglePage : GSysEditSvgPage
    {
        public GWristAnglePage(IDBsMgr mgr) : base(mgr) { }
    }

    /// <summary>Slice-lines page of the main window (GMainWindow.AddGSlcLinesPage).</summary>
    public class GSlcLinesPage : GSysEditSvgPage
    {
        public GSlcLinesPage(IDBsMgr mgr) : base(mgr) { }
    }
}
