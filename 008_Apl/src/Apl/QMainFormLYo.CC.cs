/*
 * Keeps the layout state of a main window. The constructor stores the window and calls InitInst,
 * which builds a context menu and a configuration name allocated through Module1. SaveAs and the
 * parameterless SaveConfigInDB both work on that stored name. ApplyLayout loads window state from
 * an XML element and reports visibility bits. Dispose follows the IDisposable pattern.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GSys;
using GDef;
using DBs;

namespace Apl
{
    public partial class GQMainFormLyo : System.IDisposable
    {
        private GSysMainWindow _mw;
        private GSysContextMenu _ContextMenu;
        private bool _Dirty;
        /// <summary>
        /// Points into a 100-byte block from Module1.@new that QNameConstruct sets up; it stays
        /// null if that allocation returned null.
        /// </summary>
        private unsafe KQName *_cnfnam;

        public GQMainFormLyo(GSysMainWindow mw)
        {
            _mw = mw;           
            // InitInst runs here so that _cnfnam and the context menu exist before any save or
            // menu call.
            InitInst();

        }

        public virtual unsafe bool Dirty { get { return _Dirty; } }
        public bool UseDesktopBounds { set { _mw.UseDesktopBounds = value; } }

        public void ShowContextMenu(Control ctr, Point p) 
        {
            GSysContextMenu mu = _ContextMenu;
            if (mu != null)
            {
                // The menu state is refreshed before each showing; if there is no menu, nothing
                // happens.
                mu.UpdateState();
                _ContextMenu.Show(ctr, p);
            }
        }

        public unsafe bool SaveAs(KQName* name)
        {
            // Dirty becomes true even when the save below fails.
            _Dirty = true;

            // The remembered name changes only when the database save succeeds; otherwise false is
            // returned. A null name passes null in place of a name.
            if (SaveConfigInDB(name))
            {
                KName* cfnme = name != null ? &(name->Name) : null;
                Module1.NameAssign(&(_cnfnam->Name), cfnme);
                Module1.QNameAssignBlock(_cnfnam, (KIQNamBlk*)name);
                return true;
            }
            return false;
        }
        public unsafe bool SaveConfigInDB()    { return SaveConfigInDB(_cnfnam); }

        private unsafe void InitInst()
        {
            _ContextMenu = new GContextMenu((GXmlElement)null);
            KQName* buf = (KQName*)Module1.@new(100);
            bool done = false;
            KQName* cnfnam;
            try
            {
                cnfnam = (buf != null) ? Module1.QNameConstruct(buf, 1) : null;
                done = true;
            }
            finally
            {
                // The buffer is freed only if QNameConstruct threw; on success it is not freed here.
                if (!done)
                    Module1.delete(buf);
            }
            _cnfnam = cnfnam;
        }

        private unsafe bool ApplyLayout(GXmlElement top, int* bits)
        {
            bool ret = (top != null);   
            if (ret)
            {
                // Layout data comes from the child at index 1. If top or that child is null, false
                // is returned and *bits is left unchanged.
                GXmlElement e = top.get_XmlEleAt(1);
                ret = (e != null);
                if (ret)
                {
                    _mw.StateFromXmlDoc(e);
                    *bits = _mw.GetVisibility();
                }
            }
            return ret;
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because Dispose(true) has already done the cleanup.
            System.GC.SuppressFinalize(this);
        }
    }
}
