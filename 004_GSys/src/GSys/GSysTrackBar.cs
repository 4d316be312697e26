/*
 * Track bar control that builds a shared keyword table once, in its static constructor, before any
 * instance is created.
 */
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
    public class GSysTrackBar : TrackBar
    {
        private enum KeywordId : int
        {
            IdText = 1,
            IdToolTipText = 2,
            IdStyle = 3
        }

        private static GIdxString _kwds;
        private int _Id;
        private KeywordId MakeGetXmlNameId;

        static GSysTrackBar()
        {
            InitStatic();
        }

        public GSysTrackBar()
        {
        }

        public GSysTrackBar(XmlElement xmle)
        {
        }

        private static void InitStatic()
        {
            // The keywords are fixed-width 14-character fields, in the same order as KeywordId.
            _kwds = new GIdxString("Text          ToolTipText   Style         ");
        }
    }
}
