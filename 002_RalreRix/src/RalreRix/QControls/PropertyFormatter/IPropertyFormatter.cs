using System.ComponentModel;
using System.Xml;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>Reads one property of a control from its DLP element and writes it back.</summary>
	public interface IPropertyFormatter
	{
		void Parse(XmlNode xn, PropertyDescriptor property, object c);
		void Format(XmlElement x1, PropertyDescriptor property, object c);
	}
}
