/*
 * Creates the static StringFormat shared by all drawing in every box, centring text vertically;
 * the static constructor runs this once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Q6
{
    partial class GQVisuDataBox
    {
       #region Zeichneinitialisierungen
        /// <summary>
        /// StringFormie Initialisierung.
        /// </summary>
        private static void InitStatic()
        {
            _SF = new StringFormat();
            _SF.LineAlignment = StringAlignment.Center;
        }

        #endregion
    }
}
