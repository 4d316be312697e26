using GSys;
using CyveRio;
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

    /// <summary>
    /// Wrist-angle page of the main window (GMainWindow.AddGWristAnglePage): the tools of the named
    /// collection at their wrist angles, saved back by Exit; with the page members its host tab
    /// page calls.
    /// </summary>
    public class GWristAnglePage : AngleSelector, IHasPId
    {
        public GWristAnglePage(IDBsMgr mgr) : base(mgr) { }

        public GSysTabPage HostTabPage { get { ITabPageRef r = Parent as ITabPageRef; return r == null ? null : r.TabPage; } }
        public override bool FocusInOnPage() { return HostTabPage != null && HostTabPage.IsNotTheFocusPage && HostTabPage.FocusInOnPage(); }
        public virtual void MakeFocusPage() { if (HostTabPage != null) HostTabPage.MakeFocusPage(); }
        public virtual void MakeTopPage() { if (HostTabPage != null) HostTabPage.MakeTopPage(); }
        public virtual void HidePage() { if (HostTabPage != null) HostTabPage.HidePage(); }

        // IHasPId
        private bool _EventsEnabled = true;
        public virtual int PageId { get; set; }
        public virtual int TabOrder { get; set; }
        public virtual bool EventsEnabled { get { return _EventsEnabled && !IsDisposed; } set { _EventsEnabled = value; } }
        public virtual string P1Text { get { return HostTabPage != null ? HostTabPage.P1Text : null; } set { if (HostTabPage != null) HostTabPage.P1Text = value; } }
        public virtual string P10Text { get { return HostTabPage != null ? HostTabPage.P10Text : null; } set { if (HostTabPage != null) HostTabPage.P10Text = value; } }
        public virtual string P11Text { get { return HostTabPage != null ? HostTabPage.P11Text : null; } set { if (HostTabPage != null) HostTabPage.P11Text = value; } }
        public virtual void UpdContainerHeader() { if (HostTabPage != null) HostTabPage.UpdContainerHeader(); }
        public virtual void OnPageSelected() { }
        public virtual void OnPageDeselected() { }
        public virtual bool ClosePage() { return false; }
        public virtual void BeforeDeletePage() { }
    }

    /// <summary>
    /// Slice-lines page of the main window (GMainWindow.AddGSlcLinesPage): the lines of the named
    /// source text, the chosen ones appended to the destination by Exit; with the page members its
    /// host tab page calls.
    /// </summary>
    public class GSlcLinesPage : LinesSelector, IHasPId
    {
        public GSlcLinesPage(IDBsMgr mgr) : base(mgr) { }

        public GSysTabPage HostTabPage { get { ITabPageRef r = Parent as ITabPageRef; return r == null ? null : r.TabPage; } }
        public override bool FocusInOnPage() { return HostTabPage != null && HostTabPage.IsNotTheFocusPage && HostTabPage.FocusInOnPage(); }
        public virtual void MakeFocusPage() { if (HostTabPage != null) HostTabPage.MakeFocusPage(); }
        public virtual void MakeTopPage() { if (HostTabPage != null) HostTabPage.MakeTopPage(); }
        public virtual void HidePage() { if (HostTabPage != null) HostTabPage.HidePage(); }

        // IHasPId
        private bool _EventsEnabled = true;
        public virtual int PageId { get; set; }
        public virtual int TabOrder { get; set; }
        public virtual bool EventsEnabled { get { return _EventsEnabled && !IsDisposed; } set { _EventsEnabled = value; } }
        public virtual string P1Text { get { return HostTabPage != null ? HostTabPage.P1Text : null; } set { if (HostTabPage != null) HostTabPage.P1Text = value; } }
        public virtual string P10Text { get { return HostTabPage != null ? HostTabPage.P10Text : null; } set { if (HostTabPage != null) HostTabPage.P10Text = value; } }
        public virtual string P11Text { get { return HostTabPage != null ? HostTabPage.P11Text : null; } set { if (HostTabPage != null) HostTabPage.P11Text = value; } }
        public virtual void UpdContainerHeader() { if (HostTabPage != null) HostTabPage.UpdContainerHeader(); }
        public virtual void OnPageSelected() { }
        public virtual void OnPageDeselected() { }
        public virtual bool ClosePage() { return false; }
        public virtual void BeforeDeletePage() { }
    }
}
