/*
 * Writes a non-empty string property as a DsgName attribute. Parse does nothing, so reading XML
 * never sets the property.
 */
using System.Xml;
using System.ComponentModel;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for DsgNameFormatter.
	/// </summary>
	public class DsgNameFormatter : IPropertyFormatter
	{
		#region constructor
		public DsgNameFormatter()
		{
		}
		#endregion
		#region IPropertyFormatter Members

		public void Parse(System.Xml.XmlNode xn, System.ComponentModel.PropertyDescriptor property, object c)
		{
		}

		public void Format(System.Xml.XmlElement x1, System.ComponentModel.PropertyDescriptor property, object c)
		{
			object ob = property.GetValue(c);
			string s = ob as string;
			if((s !=null) && (s.Length>0))
				x1.SetAttribute("DsgName", s);
		}
		#endregion
	}
}
