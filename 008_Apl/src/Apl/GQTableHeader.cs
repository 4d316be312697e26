/*
 * A table header whose column configuration is stored in the database under a name held in an
 * unmanaged KQName. InitInst allocates and constructs that name buffer. SaveAs stores the
 * configuration under a new name and then copies the name into the buffer, and SaveConfigInDB
 * without an argument saves under the current name. LoadConfigFromDB parses stored XML and applies
 * one element of it. Dispose takes two paths: when disposing, the context menu is disposed and
 * unmanaged data released; otherwise only the unmanaged data is released.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using CyveRio;

using DBs;
using GSys;
using GDef;

namespace Apl
{
    public partial class GQTableHeader : GSysTableHeader
    {
        /// <summary>
        /// Set up in InitInst with a 100-byte allocation, and overwritten in place by SaveAs.
        /// </summary>
        public unsafe KQName* _CurrentConfigName;
        public GQTableHeader(Font hf, float hh, SizeF csz)
            : base(hf, hh, csz)
        {
            bool bOk = false;
            try
            {
                InitInst();
                bOk = true;
            }
            finally
            {
                if (!bOk)
                    base.Dispose(true);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SaveAs(KQName* name)
        {
            // Column bounds are refreshed first so the stored configuration reflects the current
            // layout.
            UpdColumnBounds();
            if (SaveConfigInDB(name))
            {
                // The name is copied only after a successful save, so a failed SaveAs keeps the
                // previous configuration name.
                Module1.QNameConstruct(_CurrentConfigName, name, 1);
                return true;
            }
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SaveConfigInDB()
        {
            return SaveConfigInDB(_CurrentConfigName);
        }
        public unsafe void GetStdHdrNameStr(KString* qna)
        {
            GetQueueName(qna);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe bool LoadConfigFromDB(KQName* name)
        {
            bool ok = false;
            // A string that does not parse, or has no element at index 1, makes the method return
            // false without changing state.
            GXmlElement xml = GXmlElement.TopFromString(GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs(NameText(name)));
            if (xml != null)
            {
                GXmlElement xml1 = xml.get_XmlEleAt(1);
                if (xml1 != null)
                {
                    ExecStateFromXmlDoc(xml1);
                    ok = true;
                }
            }
            return ok;
        }

        private unsafe void InitInst()
        {
            _ContextMenu = new GContextMenu(null);
            // A null allocation leaves the name pointer null. If construction throws, the buffer
            // is freed and the exception rethrown, so nothing leaks.
            KQName* p = (KQName*)Module1.@new(100);
            try
            {
                p = p != null ? Module1.QNameConstruct(p, 1) : null;
            }
            catch
            {
                Module1.delete(p);
                throw;
            }
            _CurrentConfigName = p;
        }
        private void DisposeManaged()
        {
            GSysContextMenu con = _ContextMenu;
            if (con != null)
                con.Dispose();
            _ContextMenu = null;
            ReleaseUnmanaged();
        }
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool a)
        {
            // The true path runs for explicit disposal and the false path for finalization, where
            // managed objects such as the menu are not touched.
            if (a)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    // The finally block makes sure base disposal runs even if DisposeManaged
                    // throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            } 
        }
    }
}
