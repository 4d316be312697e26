/*
 * Lists sensor kinds, with Unknown first so that it is the default.
 */
using System.Windows.Forms;

namespace CyveRio
{
    public enum SensorType { Unknown, TP2, TP200, RSP2, RSP3, TRX, PMM };
}
