/*
 * A tab page whose list box fills the page and lists the symbol names of the evaluations held by a
 * GQVisuEvaEle, which is taken from a GQEditEvaPage through the write-only EditEvaPage property.
 * UpdateFromEvas rebuilds that list and then repaints the page and its child controls. The list
 * stays empty until a non-null element has been set and a refresh has been called.
 */
using System.Windows.Forms;
using GDef;
using GSys;

namespace Apl
{
    public class GQVisuEvalPage : GSysTabPage
    {
        protected GQVisuEvaEle _VisuEvaEle;

        private ListBox _Symbols;

        public GQVisuEvalPage(GXmlElement xml)
        {
            InitInst(xml);
        }

        public GQVisuEvaEle VisuEvaEle
        {
            get { return _VisuEvaEle; }
        }

        /// <summary>
        /// The evaluation table page whose evaluations this page shows.
        /// </summary>
        public GQEditEvaPage EditEvaPage
        {
            set { _VisuEvaEle = value != null ? value.VisuEvaEle : null; }
        }

        /// <summary>
        /// Lists the symbols (names) of the shown evaluations, one per line.
        /// </summary>
        public void UpdateSymbolList()
        {
            _Symbols.Items.Clear();
            if (_VisuEvaEle == null)
                return;
            // Indices run from 1 to CountEvas inclusive, and null entries are skipped, so the list
            // can have fewer lines than CountEvas.
            for (uint n = 1; n <= _VisuEvaEle.CountEvas; n++)
            {
                GKQEva eva = _VisuEvaEle.get_EvaAtn(n);
                if (eva != null)
                    _Symbols.Items.Add(eva.EsyNameStr());
            }
        }

        public void UpdateFromEvas()
        {
            UpdateSymbolList();
            Invalidate(true);
        }

        private void InitInst(GXmlElement xml)
        {
            _Symbols = new ListBox();
            _Symbols.Dock = DockStyle.Fill;
            Controls.Add(_Symbols);
            if (xml != null)
            {
                ExecStateFromXmlDoc(xml);
            }
        }
    }
}
