using GDef;
using GSys;

namespace Q6
{
    /// <summary>
    /// Tab page whose state is restored from an XML element. A null element leaves the default
    /// state.
    /// </summary>
    public class GQVisuEvalPage : GSysTabPage
    {
        protected GQVisuEvaEle _VisuEvaEle;

        public GQVisuEvalPage(GXmlElement xml)
        {
            InitInst(xml);
        }

        public GQVisuEvaEle VisuEvaEle
        {
            get { return _VisuEvaEle; }
        }

        private void InitInst(GXmlElement xml)
        {
            if (xml != null)
            {
                ExecStateFromXmlDoc(xml);
            }
        }
    }
}
