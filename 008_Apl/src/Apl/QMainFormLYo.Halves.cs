using System.Collections.Generic;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// The missing half of the layout helper: standard layouts and named configurations are kept as
    /// window-state XML in the DB manager's strings ("Layout" + number, or the configuration's name).
    /// </summary>
    public partial class GQMainFormLyo
    {
        /// <summary>Visibility bits of the standard layout when none was stored: the four-view layout.</summary>
        public const int StandardBits = 30;

        private readonly Dictionary<int, int> _Bits = new Dictionary<int, int>();

        private static string LayoutKey(int which) { return "Layout" + which; }

        private static unsafe string NameText(KQName* name)
        {
            if (name == null) return null;
            int p = *(int*)((byte*)name + 12 + 16);
            return p == 0 ? null : new string((sbyte*)p);
        }

        private static GSys.GDBsMgr Mgr { get { return GSysDllStatic.Static.DBsMgr; } }

        /// <summary>The window writes the state of the elements it is given: its containers, bounds and window state.</summary>
        private const string StateTemplate = "<Form><PPXplorer Visible=\"\"/><MainW Visible=\"\"/><DBXplorer Visible=\"\"/>" +
            "<LeftW Visible=\"\"/><RightW Visible=\"\"/><PropsW Visible=\"\"/><DialogW Visible=\"\"/>" +
            "<DesktopBounds><X/><Y/><Width/><Height/></DesktopBounds><WindowState/></Form>";

        private string CurrentState()
        {
            GSysString s = _mw.StateToXmlString(new GSysString(StateTemplate));
            // The state comes as a document; the layout holds its Form element.
            return s != null ? "<Layout>" + s.Value.Substring(s.Value.IndexOf("<Form")) + "</Layout>" : null;
        }

        /// <summary>
        /// Applies standard layout which and returns its visibility bits.
        /// </summary>
        public unsafe int RestoreLayout(int which)
        {
            int bits;
            string xml = Mgr.LoadSysStringFromDBs(LayoutKey(which));
            if (string.IsNullOrEmpty(xml) || !ApplyLayout(GXmlElement.TopFromString(xml), &bits))
                bits = _Bits.ContainsKey(which) ? _Bits[which] : StandardBits;
            return bits;
        }

        public void ModifyStandardLayout(int which, int bits)
        {
            _Bits[which] = bits;
            _Dirty = true;
        }

        public bool SaveLayout(int tosave)
        {
            string xml = CurrentState();
            if (xml == null) return false;
            Mgr.SaveSysStringToDBs(LayoutKey(tosave), xml);
            _Dirty = false;
            return true;
        }

        /// <summary>
        /// Makes the configuration stored under name standard layout which.
        /// </summary>
        public unsafe bool CopyToStandardLayout(KQName* name, int which)
        {
            string xml = Mgr.LoadSysStringFromDBs(NameText(name));
            if (string.IsNullOrEmpty(xml)) return false;
            Mgr.SaveSysStringToDBs(LayoutKey(which), xml);
            return true;
        }

        public unsafe bool SaveConfigInDB(KQName* name)
        {
            string key = NameText(name);
            string xml = CurrentState();
            if (string.IsNullOrEmpty(key) || xml == null) return false;
            Mgr.SaveSysStringToDBs(key, xml);
            return true;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing && _ContextMenu != null)
            {
                _ContextMenu.Dispose();
                _ContextMenu = null;
            }
            if (_cnfnam != null)
            {
                Module1.QNameDestroy(_cnfnam);
                Module1.delete(_cnfnam);
                _cnfnam = null;
            }
        }
    }
}
