/*
 * Translates UI strings and control texts from an XML document supplied through LngXml. Under its
 * LanguageStrings element, String entries map a key to per-language child elements, and nested
 * Control entries mirror a control tree, each holding Text and ToolTip children keyed by language
 * code. ActiveLng picks which child is read and raises events before and after a switch.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace RensaTec	{
	/// <summary>
	/// Only controls implementing this get their translated tooltip, set through the exposed
	/// ToolTip component; other controls only get Text.
	/// </summary>
	public interface IToolTip{
		ToolTip toolTip 
		{
			get;
		}
	}

	public class LngUtil	{
		public delegate void ActiveLngHandler(string lng);
		public static event ActiveLngHandler ActiveLngChanged;
		public static event ActiveLngHandler BeforeActiveLngChanged;
		private static string lngFile = @"C:\Q7Databases\SDB\all\ContextMenues\AlignableLng.xml";
		private static string activeLng = "en";
		private static XmlDocument lngXml;

		private static void OnActiveLngChanged(string lng) {
			if(ActiveLngChanged != null) {
				ActiveLngChanged(lng);
			}
		}

		private static void OnBeforeActiveLngChanged(string lng) {
			if(BeforeActiveLngChanged != null) {
				BeforeActiveLngChanged(lng);
			}
		}

		/// <summary>
		/// Write-only; while unset, GetLng returns its argument unchanged and
		/// SetLanguageDependStrings does nothing.
		/// </summary>
		public static XmlDocument LngXml{
			set{
				lngXml = value;
			}
		}
		public static string ActiveLng	{
			get{
				return activeLng;
			}
			// Null or empty values are ignored; otherwise both events fire, the first with the old
			// code and the second with the new one, even when they are equal.
			set{
				if (value != null && value.Length > 0) {
					OnBeforeActiveLngChanged(activeLng);
					activeLng = value;
					OnActiveLngChanged(activeLng);
				}
			}
		}
		
		public static string GetLng(string str){
			if(lngXml != null) {
				XmlNode xLS = lngXml.DocumentElement.SelectSingleNode("LanguageStrings");
				XmlNodeList xSl = xLS.SelectNodes("String");
				string name = null;
				foreach (XmlNode xSt in xSl) {
					if (xSt.NodeType != XmlNodeType.Comment) {
						try {
							name = xSt.Attributes.GetNamedItem("Name").InnerXml;
						}catch{}
						if (name != null && name == str) {
							// The translation is the child element named after the active code; if
							// it is missing, the key itself is returned.
							XmlElement xStLng   = xSt[activeLng];
							return (xStLng != null) ? xStLng.InnerXml : str;
						}
					}
				}
			}
			return str;
		}

		public static void SetLanguageDependStrings(Control obj){
			SetLanguageDependStrings(obj, null);
		}
		public static void SetLanguageDependStrings(Control obj, string ext){
		// Setzt die Label-Namen neu entsprechend des aktiven Xml-Tags.

			if(obj != null && lngXml != null) {
				XmlNode xRt = lngXml.DocumentElement;
				XmlNode xLS = xRt.SelectSingleNode("LanguageStrings");
				SetLanguageDependStrings(xLS, obj, true, ext);
			}
		}

		public static bool SetLanguageDependStrings(XmlNode xLS, Control obj, bool found, string ext){
			string exts = ext == null ? "" : ext.ToString();
			// Only the top-level control gets the suffix: control "btnOk" with ext "Edit" looks
			// for Control[@Name='btnOk_Edit'], while its children are searched under that element
			// by their plain names.
			string objName = exts.Length > 0 ? obj.Name+'_'+exts : obj.Name;
			XmlNode xCtrl = xLS.SelectSingleNode("descendant::Control[@Name='"+objName+"']");
			// A missing entry is appended as an empty Control element, so the in-memory document
			// gains a slot for it, and the call reports false.
			if(xCtrl == null && objName.Length > 0) {
				found = false;
				xCtrl = lngXml.CreateElement("Control");
				XmlElement xEl = (XmlElement)xCtrl;
				xEl.SetAttribute("Name" , objName);
				xLS.AppendChild(xCtrl);
			}
			if(xCtrl != null) {
				SetText(obj, xCtrl);
				XmlNode xToolTips = xCtrl.SelectSingleNode("ToolTip");
				if (xToolTips != null) {
					XmlElement xToolTip;
					xToolTip = xToolTips[activeLng];
					if (xToolTip != null) {
						string ttxt;
						ttxt = xToolTip.InnerText.Trim();
						if (ttxt.Length > 0) {
							IToolTip it = obj as IToolTip;
							if(it != null) {
								it.toolTip.SetToolTip(obj, ttxt);
							}
						}
					}
				}
				// Children use the parent's element as scope; the result stays true only if every
				// entry in the subtree already existed.
				foreach(Control c in obj.Controls){
					found &= SetLanguageDependStrings(xCtrl, c, found, null);
				}
			}
			return found;
		}

		private static void SetText(Control obj, XmlNode xObj){
		// Setzt die Label-Namen neu entsprechend des aktiven Xml-Tags.
			XmlNode xTexts = xObj.SelectSingleNode("Text");
			if (xTexts != null) {
				XmlElement xText;

				xText = xTexts[activeLng];
				if (xText != null) {
					string ttxt;
					ttxt = xText.InnerText.Trim();
					if (ttxt.Length > 0) {
						obj.Text = ttxt;
					}
				}
			}
		}
	}
}
