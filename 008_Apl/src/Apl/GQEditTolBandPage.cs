/*
 * Builds the tolerance-band editor from a display that fills the page and a list view docked at
 * its top; the two controls hold references to each other, and both are reachable through
 * read-only properties.
 */
using System.Windows.Forms;
using Calveto;
using GSys;

namespace Apl
{
    /// <summary>
    /// Tolerance-band editor: the segment list (top) and the drawing of the band (below).
    /// </summary>
    public class GQEditTolBandPage : GSysSWFControl
    {
        private GQTolBandDisplay _Display;

        private GQTolBandListView _ListView;

        public GQEditTolBandPage(GXmlElement xml)
        {
            _Display = new GQTolBandDisplay();
            _Display.Dock = DockStyle.Fill;
            _ListView = new GQTolBandListView(_Display, xml);
            // The display is created first so the list view can receive it in its constructor;
            // only then can the display be handed the list view back.
            _Display.ListView = _ListView;
            _ListView.Dock = DockStyle.Top;
            // Adding the Fill control before the Top one lets WinForms docking give the list view
            // its top strip and leave the rest to the display.
            Controls.Add(_Display);
            Controls.Add(_ListView);
        }

        public GQTolBandDisplay Display { get { return _Display; } }

        public GQTolBandListView ListView { get { return _ListView; } }
    }
}
