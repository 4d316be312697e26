using System.Xml;

namespace CyveRio.Common.Xml
{
	/// <summary>
	/// XML document of a database object: a Root element holding one named object element.
	/// </summary>
	public class CXmlDocument : XmlDocument
	{
		/// <summary>
		/// Starts the document anew as &lt;Root&gt;&lt;name QdsName="qdsName"/&gt;&lt;/Root&gt; and
		/// returns the inner element.
		/// </summary>
		public XmlElement InitRootAndFirstNode(string name, string qdsName)
		{
			RemoveAll();
			XmlElement root = CreateElement("Root");
			AppendChild(root);
			XmlElement first = CreateElement(name);
			first.SetAttribute("QdsName", qdsName);
			root.AppendChild(first);
			return first;
		}

		public string SaveToString()
		{
			return OuterXml;
		}
	}
}
