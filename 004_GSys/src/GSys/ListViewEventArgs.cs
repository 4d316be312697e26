using System;

namespace GSys
{
    /// <summary>Selection change of a list view page: the source page id and the marked items.</summary>
    public class ListViewSelectChangeEventArgs : SourcePIdEventArgs
    {
        public GSysItemBuffer _ItemBuffer = null;
        public ListViewSelectChangeEventArgs(int pid, GSysItemBuffer pb) : base(pid)
        {
            _ItemBuffer = pb;
        }
    }

    /// <summary>Menu action raised on a list view page.</summary>
    public class ListViewMenuItemActionEventArgs : EventArgs
    {
        public GMenuItemActionInfo ActionInfo;
        public GSysMenuItem MenuItem;
        public ListViewMenuItemActionEventArgs(GSysMenuItem mi, GMenuItemActionInfo mia)
        {
            MenuItem = mi;
            ActionInfo = mia;
        }
    }
}
