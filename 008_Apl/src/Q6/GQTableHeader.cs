/*
 * Table header whose column layout is saved to and loaded from the database under a native KQName
 * held in _cnfnam. InitInst, run by the constructor, creates the context menu and gets the name
 * from Module.rjy on an 84-byte block. SaveAs refreshes column bounds before saving.
 * LoadConfigFromDB parses XML obtained from Module.tgo and applies the element at index 1.
 */
using System.Drawing;
using DBs;
using Kabel.Admin;
using GDef;
using GSys;

namespace Q6
{
    public partial class GQTableHeader : GSysTableHeader
    {
        /// <summary>
        /// Null if Module.@new returned null in InitInst.
        /// </summary>
        public unsafe KQName* _cnfnam;

        public GQTableHeader(Font hf, float hh, SizeF csz): base( hf, hh, csz)
        {
            InitInst();
        }

        /// <summary>
        /// Returns false if the save fails; _cnfnam is updated to the new name only when
        /// SaveConfigInDB succeeds.
        /// </summary>
        unsafe public bool SaveAs(KQName* name)
        {
            // Runs before saving so the stored layout reflects the current column bounds.
            UpdColumnBounds();
            if (SaveConfigInDB(name))
            {
                // Module.rka gets _cnfnam first and the new name second.
                Module.rka(_cnfnam, name);
                return true;
            }

            return false;
        }

        unsafe public bool SaveConfigInDB()
        {
            // Saves under the name currently held in _cnfnam.
            return SaveConfigInDB( _cnfnam);
        }

        unsafe protected bool LoadConfigFromDB(KQName* name)
        {
            bool ok;

            GXmlElement xml = GXmlElement.TopFromString(Module.tgo(name));
            // A null result from TopFromString makes the load fail without changing the header
            // state.
            ok = (xml != null);

            if (ok)
            {
                GXmlElement xml1 = xml.get_XmlEleAt( 1);
                // A document with no element at index 1 also returns false, and nothing is
                // applied.
                ok = (xml1 != null);
                if (ok)
                {
                    ExecStateFromXmlDoc(xml1);
                }
            }

            return ok;
        }

        // only at the end InitInst and public methods ---------------------
        unsafe private void InitInst()
        {
            _ContextMenu = new GContextMenu((GXmlElement) null);
            KQName* x;
            // The local holds the raw block until Module.rjy returns; a throw leaves created false
            // so the finally deletes it.
            x = (KQName*)Module.@new(84u);
            bool created = false;
            try
            {
                x = (x != null)
                        ? Module.rjy(x, 1)
                        : null;
                created = true;
            }
            finally
            {
                if (!created)
                {
                    Module.delete(x);
                }
            }
            _cnfnam = x;
        }
    }
}
