using System.IO;
using GSys;

namespace Apl
{
    public partial class GQWatcher
    {
        private FileSystemEventArgs _LastEvent;

        /// <summary>The last file event the watcher signalled.</summary>
        public FileSystemEventArgs LastEvent { get { return _LastEvent; } }

        public int EventFlagNumber { get { return _EvfNbr; } }

        /// <summary>A file event is kept and signalled to the interpreter through its event flag.</summary>
        private unsafe void Signal(FileSystemEventArgs e)
        {
            _LastEvent = e;
            if (_ips != null)
                Module1.IpSetEventFlag(_ips, _EvfNbr);
        }

        protected virtual void WatcherCreated(FileSystemEventArgs e) { Signal(e); }
        protected virtual void WatcherDeleted(FileSystemEventArgs e) { Signal(e); }
        protected virtual void WatcherChanged(FileSystemEventArgs e) { Signal(e); }
        protected virtual void WatcherRenamed(RenamedEventArgs e) { Signal(e); }
    }

    public partial class GQWaitWatcher
    {
        /// <summary>A change of the watched file ends the wait like a rename does.</summary>
        public void OnChanged(object source, FileSystemEventArgs e)
        {
            OnRenamed(source, null);
        }
    }

    internal partial class GQInfoLogItm
    {
        /// <summary>
        /// Entries are logged once the main UI and its log views exist.
        /// </summary>
        private static bool GQLGF(LogEnums what)
        {
            return GQ6Static.UIs != null && GQ6Static.UIs.MainUI != null && LogId != 0;
        }
    }

    public partial class GQToolCollectionView
    {
        /// <summary>
        /// The collection is the page XML's ToolCollection element, kept in a Root as the DB keeps it:
        /// one item per tool, labelled with its QuindosName and tagged with its element.
        /// </summary>
        private void InitInst(GXmlElement top)
        {
            _TypeOfItems = typeof(GXmlElement);
            _ToolCollectionDoc = new GXmlDocument();
            System.Xml.XmlElement root = _ToolCollectionDoc.InitRoot();
            GXmlElement tc = top.FindNamedXmlEle("ToolCollection");
            if (tc == null)
                return;
            System.Xml.XmlElement c = _ToolCollectionDoc.ImportElement(tc);
            root.AppendChild(c);
            foreach (System.Xml.XmlNode n in c.ChildNodes)
            {
                System.Xml.XmlElement e = n as System.Xml.XmlElement;
                if (e != null)
                    Items.Add(new System.Windows.Forms.ListViewItem(e.GetAttribute("QuindosName")) { Tag = new GXmlElement(e) });
            }
        }
    }
}
