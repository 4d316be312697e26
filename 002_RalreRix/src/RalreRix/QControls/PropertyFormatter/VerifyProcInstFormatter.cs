/*
 * Reads and writes a list of command strings as a VerifyProcInst element holding one Command child
 * per string. Format writes nothing for a null or empty list. Parse replaces the property only
 * when the element exists and has children, so a list saved empty leaves the target's current list
 * in place on load.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Collections.Specialized;
using System.Windows.Forms;
using RalreRix.QControls.Dialog;

namespace RalreRix.QControls.PropertyFormatter
{
	/// <summary>
	/// Summary description for VerifyProcInstFormatter.
	/// </summary>
	public class VerifyProcInstFormatter:IPropertyFormatter
	{
		#region Constructors

		public VerifyProcInstFormatter()
		{
		}

		#endregion Constructors

		#region Overrides

		#endregion Overrides

		#region Events

		#endregion Events

		#region Methods

		#endregion Methods

		#region IPropertyFormatter Members

		public void Parse(XmlNode xn, PropertyDescriptor property, object c){
			try{
				StringCollection comList = new StringCollection();
				XmlNode vpiNd = xn.SelectSingleNode("VerifyProcInst");
				if ((vpiNd != null) && (vpiNd.HasChildNodes)){
					string cmd;
					foreach(XmlNode cmdNd in vpiNd.ChildNodes){
						// Children with other names are passed over, so a VerifyProcInst element
						// holding only those sets an empty list.
						if (cmdNd.Name == "Command") {
							// InnerXml keeps the escapes that InnerText would decode; they are
							// undone by hand below.
							cmd = cmdNd.InnerXml;
							// Turns the three escapes back into plain characters. "&amp;" is
							// replaced first, so "&amp;lt;" becomes "&lt;" and then "<".
							cmd = cmd.Replace("&amp;","&");
							cmd = cmd.Replace("&lt;","<");
							cmd = cmd.Replace("&gt;",">");
							comList.Add(cmd);
						}
					}
					property.SetValue(c,comList);
				}
			}
			catch{
				// do nothing
   		}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c){
			XmlElement vpiNd, cmdNd;

			object pv = property.GetValue(c);
			if (pv != null) {
				// Format has no catch, so a value that is not a StringCollection makes this cast
				// throw to the caller.
				StringCollection sc = (StringCollection)pv;
				if (sc != null && sc.Count > 0) {
					vpiNd = x1.OwnerDocument.CreateElement("VerifyProcInst");
					x1.AppendChild(vpiNd);
					foreach(string cmd in sc){
						cmdNd = vpiNd.OwnerDocument.CreateElement("Command");
						vpiNd.AppendChild(cmdNd);
						cmdNd.InnerText = cmd;
					}
				}
			}
		}

		#endregion
	}
}
