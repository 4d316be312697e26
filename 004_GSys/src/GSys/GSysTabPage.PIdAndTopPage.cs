namespace GSys {
public partial class GSysTabPage
{
    /// <summary>Page id under the short name 008 uses; the same value as PageId.</summary>
    public int PId { get { return PageId; } }

    /// <summary>
    /// True when this page is the selected page of the tab control that holds it.
    /// </summary>
    private bool CheckIfTopPage()
    {
        System.Windows.Forms.TabControl tc = HostTabControl;
        return tc != null && tc.SelectedTab == this;
    }
}
}
