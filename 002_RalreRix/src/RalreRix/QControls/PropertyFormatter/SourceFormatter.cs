using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;



namespace RalreRix.QControls.PropertyFormatter {
	/// <summary>
	/// Summary description for SourceFormatter.
	/// </summary>
	public class SourceFormatter : IPropertyFormatter {
		/// <summary>
		/// Initializes a new instance of the <see cref="SourceFormatter"/> class.
		/// Erstellt eine neue Instanz der Klasse SourceFormatter.
		/// </summary>
		public SourceFormatter() {
		}

		/// <summary>
		/// Read the text from an XML-Node and write it to the proberty of the objekt.
		/// Lies den Text aus dem XML-Node und lege ihn im gegebenen Objekt ab.
		/// </summary>
		/// <param name="xn">The XmlNode that contains the source-data.</param>
		/// <param name="property">The PropertyDescriptor to use.</param>
		/// <param name="c">The object with the attribute to change.</param>
		public void Parse(XmlNode xn, PropertyDescriptor property, object c) {
			string s = null;
			try {
				XmlNode sourceNode = xn.SelectSingleNode("Source"); //get the source node
				s = sourceNode.InnerText;
			}
			catch{ //This is in the case where there's no source node
			}

			// Always set, so a missing Source node clears the property to null instead of keeping
			// its value.
			property.SetValue(c, s); //set the source property at the object
		}

		/// <summary>
		/// Write the property of an object to an XML-Element.
		/// Schreibe das gegebene Attribut des Objektes in das gegebene XML-Element.
		/// </summary>
		/// <param name="x1">The XmlElement to write to.</param>
		/// <param name="property">The property of the object to read.</param>
		/// <param name="c">The object with the attribute to read.</param>
		public void Format(XmlElement x1, PropertyDescriptor property, object c) {
			//read the contents of the given property of the given object
			object o = property.GetValue(c);
			// A non-string value counts as absent, like null.
			string s = o as string;

			// Null and empty text write no element. Parse reads that back as null, so an empty
			// string comes back as null.
			if(s != null && s.Length>0) {

				//create a new Element
				XmlElement xe = x1.OwnerDocument.CreateElement("Source"); //the source is contained in a sepparate Node called "Source"
				x1.AppendChild(xe);
				xe.InnerText = s;
			}
		}

	}
}
