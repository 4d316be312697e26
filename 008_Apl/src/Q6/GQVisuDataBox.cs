/*
 * A control that draws the measurement result for the active line of the owning page.
 * UseEleDataText parses XML text into the three column headers, screen-scaled left margins,
 * per-line decimal counts and per-line labels, which the drawing code then uses. Painting is
 * passed to DoPaint and mouse presses are passed to the parent page.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Q6
{
    /// <summary>
    /// Die Zeichenbox für das Ergbnis eines Messdurchganges in der gewählten ActiveLine.
    /// </summary>
    public partial class GQVisuDataBox : Control
    {
        /// <summary>StringFormat für alle Zeichenroutinen.</summary>
        private static StringFormat _SF;
        /// <summary>
        /// Textdarstellung  der Box.
        /// </summary>
        string[] _EleText;
        string _TableHeader;
        string _ActHeader;
        string _NomHeader;
        string _TrAHeader;
        /// <summary>Das Junktim zu der Tabelle wo das Ergbnis herkommt </summary>
        GQVisuMeasPage _Parent;
        /// <summary>Dezimalstellung des Textdarstellung.</summary>
        private int[] _Dscs;
        private int _ActLeftMargin;
        private int _NomLeftMargin;
        private int _TrALeftMargin;
        private uint _Lines;

        /// <summary>Die Größe eines Zeichens in der Box.</summary>
        protected SizeF _CharBox;
        protected float _ExtraW;

        #region Konstruktion und Initalisierung
        /// <summary>
        /// Konstruktion- und Initialisierungsvarianten
        /// </summary>
        static GQVisuDataBox()
        {
            InitStatic();
        }
       
        public GQVisuDataBox(GQVisuMeasPage p)
        {
            _Parent = p;
            InitInst();      
        }
        #endregion
      
       public GSys.GSysMainWindow SysMainWnd
        {
            get
            {
                return Bws.MainUIForm;
            }
        }
        public float CharWidth
        {
            get
            {
                return _CharBox.Width;
            }
        }
        public float CharHeight
        {
            get
            {
                return _CharBox.Height;
            }
        }
        public float LineHeight
        {
            get
            {
                // Leaves a 10% gap between lines: a character height of 20 gives a line height of
                // 22.
                return CharHeight * 1.1f;
            }
        }
        /// <summary>
        /// Initialisierung mit dem Inhalt einer XML-Datei am Programmstart.
        /// </summary>
        public void UseEleDataText(string xmlstr)
        {
            int i;
            uint k;

            // The Act, Nom, TrA and Text lookups below all search the element at position 1 under
            // the parsed top element.
            GSys.GXmlElement xtxt = GSys.GXmlElement.TopFromString(xmlstr).get_XmlEleAt(1);
            GSys.GSysMainWindow MainWnd = SysMainWnd;

            int cw = GSys.GSysMainWindow.ScreenW;

            GSys.GXmlElement eln, xtx;
             GSys.GXmlElement xte, xae, xne;
            GSys.GLanString laz, lnm, ltc, elt;

            xae = xtxt.FindNamedXmlEle("Act");
            // A missing Act element or LeftMargin attribute falls back to 100 units of a 1600-wide
            // reference screen.
            _ActLeftMargin = xae == null ? 100 : xae.GetI4Attr("LeftMargin", 100);
            // Scales the margin to the real screen width, multiplying before the integer division:
            // 100 on a 1920-wide screen gives 100*1920/1600 = 120.
            _ActLeftMargin = _ActLeftMargin * cw / 1600;
            laz = new GSys.GLanString(xae);
            _ActHeader = laz.S;


            xne = xtxt.FindNamedXmlEle("Nom");
            _NomLeftMargin = xne == null ? 200 : xne.GetI4Attr("LeftMargin", 200);
            _NomLeftMargin = _NomLeftMargin * cw / 1600;
            ltc = new GSys.GLanString(xne);
            _NomHeader = ltc.S;


            xte = xtxt.FindNamedXmlEle("TrA");
            _TrALeftMargin = xte == null ? 300 : xte.GetI4Attr("LeftMargin", 300);
            _TrALeftMargin = _TrALeftMargin * cw / 1600;
            lnm = new GSys.GLanString(xte);
            _TrAHeader = lnm.S;

            xtx = xtxt.FindNamedXmlEle("Text");
            // Caps the number of text lines at 15: a Text element with 20 children gives 15.
            uint n0t15 = (uint)((i = xtx.Childs) < 15 ? i : 15);
            _Lines = n0t15;

            // Clears decimal slots 0 to 15, so _Dscs must hold at least 16 entries before this
            // runs.
            k = 0;
            do
                _Dscs[k] = 0;
            while (++k < 16);
            // Lines are 1-based, so child k fills slot k and slot 0 is not set here. The if guard
            // stops the do-while from running once when Text has no children.
            k = 1;
            if (k <= n0t15)
                do
                {
                    eln = xtx.get_XmlEleAt(k);
                    _Dscs[k] = eln.DscAttr();
                    elt = new GSys.GLanString(eln);
                    _EleText[k] = elt.S;
                }
                while (++k <= n0t15);
        }
        /// <summary>Outscourcing der Zeichenroutine</summary>
        protected override void OnPaint(PaintEventArgs ea)
        {
            DoPaint(ea);
        }
        protected override void OnMouseDown(MouseEventArgs ea)
        {


            // Passes the click to the owning page.
            _Parent.OnMouseDown(ea);
        }
    }
}
