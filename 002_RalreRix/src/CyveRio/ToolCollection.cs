/*
 * Fills a sorted list of Tool objects from XML. A string is parsed into a document, each Tool node
 * under ToolCollection is parsed into a Tool, and that Tool is stored under its QuindosName.
 */
namespace CyveRio
{
    using System.Collections;
    using System.Resources;
    using System.Xml;

    public class ToolCollection : SortedList
    {
        private string _qdsName;

        public ToolCollection()
        {

        }

        public ToolCollection(string qdsName)
        {
            _qdsName = qdsName;
        }

        public void Parse(string xmlStr)
        {
            if (!string.IsNullOrEmpty(xmlStr))
            {
                XmlDocument xDoc = new XmlDocument();
                // With a null resolver, no external DTDs or entities are fetched while loading.
                xDoc.XmlResolver = null;
                bool goon = true;
                // Malformed XML is ignored, and the collection is left unchanged.
                try
                {
                    xDoc.LoadXml(xmlStr);
                }
                catch
                {
                    goon = false;
                }
                if (goon)
                {
                    this.Parse(xDoc);
                }
            }
        }

        public void Parse(XmlDocument xDoc)
        {
            // The path is relative to the root element, so ToolCollection must be a direct child
            // of that root.
            XmlNode root = xDoc.DocumentElement.SelectSingleNode("ToolCollection");
            if (root != null)
            {
                XmlNodeList pages = root.SelectNodes("Tool");
                foreach (XmlNode pageNode in pages)
                {
                    this.Parse(pageNode);
                }
            }
        }

        public void Parse(XmlNode xNode)
        {
            if (xNode != null)
            {
                Tool tool = new Tool();
                tool.Parse(xNode);
                // Tools without a QuindosName are skipped. SortedList.Add throws ArgumentException
                // on a duplicate name.
                if (!string.IsNullOrEmpty(tool.QuindosName))
                {
                    this.Add(tool.QuindosName, tool);
                }
            }
        }
    }
}
