/*
 * A tree node that keeps a reference to the XmlElement it was created with.
 */
using System.Windows.Forms;
using System.Xml;
using Svg;

namespace CyveRio.DsgControls
{
    internal class XmlTreeNode : TreeNode
    {
        private XmlElement _xmlEle;

        internal XmlTreeNode(string text, XmlElement ele)
            : base(text)
        {
            _xmlEle = ele;
        }
    }
}
