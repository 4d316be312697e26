namespace GSys
{
    public partial class GSysTabControl
    {
        /// <summary>
        /// Takes the page out of the control's pages when it is there. A page that holds the focus
        /// hands it to the tab control first, so the form does not look for the next control while
        /// the page is going.
        /// </summary>
        protected void RemoveTabPageBase(GSysTabPage tp)
        {
            if (!TabPages.Contains(tp))
                return;
            if (tp.ContainsFocus)
                Focus();
            TabPages.Remove(tp);
        }
    }
}
