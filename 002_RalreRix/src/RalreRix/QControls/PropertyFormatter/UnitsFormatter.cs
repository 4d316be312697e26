/*
 * Stores a property's Util.Units value in a Units attribute, writing the short forms "in" and "um"
 * for inch and µm and mapping them back on reading.
 */
using System;
using System.ComponentModel;
using System.Xml;


namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Zusammenfassung für UnitsFormatter.
	/// </summary>
	public class UnitsFormatter : IPropertyFormatter
	{
		public UnitsFormatter()
		{
		}

		#region IPropertyFormatter Member
    
		public void Parse(XmlNode xn, PropertyDescriptor property, object c)
		{
			try
			{
				// A missing attribute makes GetNamedItem return null and the Value access throw.
				// That error, and any unknown or differently cased name, is swallowed, leaving the
				// property as it was.
				string val = xn.Attributes.GetNamedItem("Units").Value;
				if ((val != null) && (val=="in")){val="inch";}
				if ((val != null) && (val=="um")){val="µm";}
						property.SetValue(c,(CyveRio.DsgControls.Util.Units)Enum.Parse(typeof(CyveRio.DsgControls.Util.Units), val , false));
					}
			catch
			{}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c)
		{
			object val = property.GetValue(c);
			string strVal = val.ToString();
			if (strVal != null)
			{
				string strConv = strVal;
				if (strVal=="inch"){strConv = "in";}
				if (strVal=="µm"){strConv = "um";}
				x1.SetAttribute("Units", strConv);
			}
		}
		#endregion
	}
}
