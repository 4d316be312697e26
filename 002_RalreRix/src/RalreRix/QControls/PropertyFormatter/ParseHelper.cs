/*
 * Three IPropertyFormatter implementations that move a single control property between XML and an
 * object through a PropertyDescriptor. Parse looks for a named child node and sets the property,
 * and any exception is swallowed so the property keeps its current value. Format appends the value
 * as a child element, except in FolderFormatter, whose Format writes nothing.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

using CyveRio.DsgControls;
using RalreRix.QControls.PropertyFormatter;
using RalreRix.QControls.Dialog;

namespace RalreRix.QControls.PropertyFormatter {
	#region PasswordCharFormatter

	public class PasswordCharFormatter : IPropertyFormatter {

		public PasswordCharFormatter() {
		}
		
		#region IPropertyFormatter implementation

		/// <summary>
		/// Only the first character is used, so "ab" gives 'a'; an absent or empty element leaves
		/// the property unchanged.
		/// </summary>
		public void Parse(XmlNode xn, PropertyDescriptor property, object c) {
			try {
				XmlNode xn2 = xn.SelectSingleNode("PasswordChar");
				if (xn2!=null) {
					string s=xn2.InnerText;
					if (s!=null && s.Length>0) 	property.SetValue(c,Convert.ToChar(s.Substring(0,1)));
				}
			}
			catch {}
		}

		/// <summary>
		/// The null character means no password character, so no element is written and a later
		/// Parse leaves the property alone.
		/// </summary>
		public void Format(XmlElement x1, PropertyDescriptor property, object c) {
			char passwordChar=(char) property.GetValue(c);
			if ((char) 0 !=passwordChar ) {
				XmlElement x2=x1.OwnerDocument.CreateElement("PasswordChar");
				x1.AppendChild(x2);
				x2.InnerText = passwordChar.ToString();
			}
		}
		#endregion
	}
	#endregion

	#region OrientationFormatter
	public class OrientationFormatter : IPropertyFormatter {
		public OrientationFormatter() {
		}
		
		#region IPropertyFormatter implementation

		/// <summary>
		/// The enum name is matched ignoring case; a missing node ends in the catch.
		/// </summary>
		public void Parse(XmlNode xn, PropertyDescriptor property, object c) {
			try {
				XmlNode xn2 = xn.SelectSingleNode("Orientation");
				string s=xn2.InnerXml;
				property.SetValue(c,(Orientation) Enum.Parse(typeof(System.Windows.Forms.Orientation), s,true));
			}
			catch {}
		}

		/// <summary>
		/// Always writes the enum's name, which Parse reads back.
		/// </summary>
		public void Format(XmlElement x1, PropertyDescriptor property, object c) {
			object o=property.GetValue(c);
			XmlElement x2=x1.OwnerDocument.CreateElement("Orientation");
			x1.AppendChild(x2);
			x2.InnerText = o.ToString();
		}
		#endregion
	}
	#endregion

	#region FolderFormatter
	public class FolderFormatter : IPropertyFormatter {
		public FolderFormatter() {
		}
		
		#region IPropertyFormatter implementation

		/// <summary>
		/// Only a true flag has an effect: it switches the FileNameBox to folder selection, while
		/// false or a missing node leaves DialogStyle unchanged.
		/// </summary>
		public void Parse(XmlNode xn, PropertyDescriptor property, object c) {
			string s=null;
			try {
				XmlNode xn2 = xn.SelectSingleNode("Folder");
				if (xn2!=null) {
					s=xn2.InnerXml;
					bool b=CyveRio.DsgControls.Util.GetBoolQ(s, false);
					if (b) {
						FileNameBox fnb=(FileNameBox) c;
						if (fnb!=null) fnb.DialogStyle=FileDialogStyle.Folder;
					}
				}
			}
			catch {}
		}

		public void Format(XmlElement x1, PropertyDescriptor property, object c) {
		}
		#endregion
	}
	#endregion
}
