namespace GSys
{
    public partial class GSysTabControl
    {
        /// <summary>
        /// Takes the page out of the control's pages when it is there.
        /// </summary>
        protected void RemoveTabPageBase(GSysTabPage tp)
        {
            if (TabPages.Contains(tp))
                TabPages.Remove(tp);
        }
    }
}
