using System.IO;
using System.Xml;

namespace ValteTec.Resources
{
	/// <summary>
	/// Reads the XML files embedded in this assembly under ValteTec.Resources.
	/// </summary>
	public class ResourceHelper
	{
		/// <summary>
		/// The embedded document of that name, or null when there is none.
		/// </summary>
		public static XmlDocument LoadXml(string name)
		{
			Stream stm = typeof(ResourceHelper).Assembly.GetManifestResourceStream(typeof(ResourceHelper), name);
			if (stm == null)
				return null;
			using (stm)
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(stm);
				return doc;
			}
		}
	}
}
