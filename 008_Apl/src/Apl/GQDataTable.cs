/*
 * A data table that, whichever constructor runs, installs a GQDscDataBuffer as its data buffer and
 * names itself "MyTable".
 */
using System.Windows.Forms;

using GSys;
using GDef;

namespace Apl
{
    /// <summary>
    /// Summary description for GQDataTable.
    /// </summary>
    public class GQDataTable : GDataTable
    {
        #region CONSTRUCTORS/DESTRUCTOR
        public GQDataTable() : base()
        {
        // If InitInst throws, the half-built table is disposed before the exception is passed on.
        try { InitInst();

        }catch { Dispose();  throw; }

        }

        /// <summary>
        /// xml
        /// </summary>
        public GQDataTable(GXmlElement xml) : base(xml)
        {
        try { InitInst();

        }catch { Dispose();  throw; }

        }
        #endregion CONSTRUCTORS/DESTRUCTOR
		private void InitInst()
		{
            _DataBuf = new GQDscDataBuffer();
            TableName = "MyTable";
		}
    } // GQDataTable
}
