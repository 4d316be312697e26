namespace GSys {
public partial class GSysTabPage
{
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
