/*
 * Holds one key field as strings plus a language container and converts it to and from a KField
 * element. Parse fills in only what the element carries, so missing attributes keep the values
 * already set. Format always writes every attribute, the FieldTyps child and its Language element,
 * even when they are empty.
 */
using System;
using System.Xml;
using CyveRio.DsgControls;

namespace RalreRix.QControls
{
	/// <summary>
	/// One key field of a QKey, stored as a KField element like a QPrescriptItem: KF_String,
	/// InUse and Length attributes, a FieldTyps child with FieldTyp and Cat and the texts in
	/// Language.
	/// </summary>
	public class QKeyItem
	{
		private string kfString = "";
		/// <summary>
		/// InUse defaults to "0", and Parse also maps an empty InUse attribute to "0".
		/// </summary>
		private string inUse = "0";
		private string length = "";
		private string fieldTyp = "";
		private string cat = "";
		private LanguageContainer lc = new LanguageContainer();

		public QKeyItem()
		{
		}

		public QKeyItem(XmlNode xn)
		{
			Parse(xn);
		}

		public string KF_String { get { return kfString; } set { kfString = value; } }
		public string InUse { get { return inUse; } set { inUse = value; } }
		public string Length { get { return length; } set { length = value; } }
		public string FieldTyp { get { return fieldTyp; } set { fieldTyp = value; } }
		public string Cat { get { return cat; } set { cat = value; } }
		public LanguageContainer Lc { get { return lc; } set { lc = value; } }

		public void Parse(XmlNode xn)
		{
			XmlElement el = xn as XmlElement;
			if (el == null) return;
			if (el.HasAttribute("KF_String")) kfString = el.GetAttribute("KF_String");
			if (el.HasAttribute("InUse")) inUse = el.GetAttribute("InUse") == "" ? "0" : el.GetAttribute("InUse");
			if (el.HasAttribute("Length")) length = el.GetAttribute("Length");
			// Without a FieldTyps child, FieldTyp, Cat and the texts keep their values. With one,
			// a missing FieldTyp or Cat attribute becomes empty, because GetAttribute returns an
			// empty string for an absent attribute.
			XmlElement ft = el.SelectSingleNode("FieldTyps") as XmlElement;
			if (ft != null)
			{
				fieldTyp = ft.GetAttribute("FieldTyp");
				cat = ft.GetAttribute("Cat");
				XmlNode languageNode = ft.SelectSingleNode("Language");
				if (languageNode != null)
				{
					// Errors in the language texts are swallowed, so the rest of the field still
					// loads.
					try { lc.Parse(languageNode); }
					catch {}
				}
			}
		}

		public void Format(XmlNode xn)
		{
			XmlElement el = xn.OwnerDocument.CreateElement("KField");
			xn.AppendChild(el);
			el.SetAttribute("KF_String", kfString);
			el.SetAttribute("InUse", inUse);
			el.SetAttribute("Length", length);
			XmlElement ft = xn.OwnerDocument.CreateElement("FieldTyps");
			el.AppendChild(ft);
			ft.SetAttribute("FieldTyp", fieldTyp);
			ft.SetAttribute("Cat", cat);
			XmlElement langEl = xn.OwnerDocument.CreateElement("Language");
			ft.AppendChild(langEl);
			lc.Format(langEl);
		}
	}
}
