/*
 * Applies per-language texts from stored XML to a Windows Forms control and its child controls,
 * keyed by the control's type name. RestoreLanguage loads the stored XML and hands it to Parse,
 * which walks it with ParseControl, matching elements to child controls by Name. If nothing is
 * stored, or loading or parsing throws, Format and FormatControl build a template from the live
 * control tree and save it under the same key.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using GSys;

namespace GCad
{
	/// <summary>
	/// Zusammenfassung für GDialogXmlFormat.
	/// </summary>
	public class GDialogXmlFormat
	{
	
		/// <summary>
		/// Element names for the language slots under each Text node; the static constructor fills
		/// the first three entries.
		/// </summary>
		private static String[] LANGUAGES = new String[(int)IdLan.NUMLAN];
		
		static GDialogXmlFormat()
		{
			LANGUAGES[0] = "en";
			LANGUAGES[1] = "de";
			LANGUAGES[2] = "fr";
		}

		private GDialogXmlFormat()
		{
		}
	
		public static void RestoreLanguage(Control ctrl)
		{
			String locale = GLanString.GetLanString(GLanString.LanId);
			
			String ctrlType = ctrl.GetType().Name;
			// Truncates to 16 characters, the same cut Format applies to QdsName, so the key and
			// the saved attribute agree.
			if (ctrlType.Length >= 16) ctrlType = ctrlType.Substring(0, 16);
			
			GSysString idTree = new GSysString("XML:"+ctrlType);
			GSysString dataString = GSysDllStatic.Static.DBsMgr.LoadXmlStr(idTree );
			
			bool isOk = false;
			if (dataString!=null && dataString.Length > 0)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, external resources referenced by the stored XML are not
					// fetched while loading.
					doc.XmlResolver = null;
					doc.LoadXml(dataString.S);
					Parse(doc, ctrl, locale);
					isOk = true;
				} catch (Exception exc)
				{
					Console.Write("[GDialogXmlFormat::RestoreLanguage] LoadXml failed!\ncaught {0}", exc.ToString());
				
				}
			}
			// Also reached when Parse throws partway, after some texts may already be set; the
			// saved template then replaces the stored XML.
			if (!isOk)
			{
				try
				{
					XmlDocument doc = GDialogXmlFormat.Format(ctrl);
					TextWriter writer = new StringWriter();
					doc.Save(writer);
					GSysDllStatic.Static.DBsMgr.SaveXmlStr(idTree , writer.ToString());
					
				} catch (Exception exc)
				{
					Console.Write("[GDialogXmlFormat::RestoreLanguage] SaveXml failed!\ncaught {0}", exc.ToString());
				
				} 
			}
		}
		
		private static XmlDocument Format(Control ctrl)
		{
			XmlDocument doc = null;
			
			if (ctrl != null)
			{
				doc = new XmlDocument();
				
				// The declaration states encoding "Unicode", but the text is saved into a
				// StringWriter and stored as a string.
				XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "Unicode", "");
				doc.AppendChild(declaration);
				
				XmlElement eleRoot = doc.CreateElement("Root");
				doc.AppendChild(eleRoot);
				
				FormatControl(eleRoot, ctrl);
				
				// The first child is missing when the top control has an empty Name, and then no
				// QdsName is written.
				XmlElement element = eleRoot.FirstChild as XmlElement;
				if (element != null)
				{
					String ctrlType = ctrl.GetType().Name;

					// max 16 Digits 
					if (ctrlType.Length >= 16)
						ctrlType = ctrlType.Substring(0, 16);
					
					element.SetAttribute("QdsName", ctrlType);
				}
			}
			return(doc);
		}
		
		private static void Parse(XmlDocument doc, Control ctrl, String lan)
		{
			if (doc != null)
			{
				XmlElement eleRoot = doc["Root"];
				if (eleRoot!=null)
				{
					XmlElement element = eleRoot["Control"];
					if (element != null)
					{
						ParseControl(element, ctrl, lan);
					}
				}
			}
		}
		
		private static void FormatControl(XmlElement node, Control ctrl)
		{
			// A control with an empty Name is skipped together with its whole subtree, because
			// parsing can only match controls by Name.
			if (ctrl != null && ctrl.Name.Length > 0)
			{
				XmlDocument doc = node.OwnerDocument;

				XmlElement element = doc.CreateElement("Control");
				node.AppendChild(element);
				element.SetAttribute("Name", ctrl.Name);
				
				if (ctrl.Text!=null && ctrl.Text.Length > 0)
				{
					XmlElement eleTexts = doc.CreateElement("Text");
					element.AppendChild(eleTexts);

					// Every language slot starts with the current text, e.g. a button's "OK" under
					// en, de and fr.
					for (int i=0; i<LANGUAGES.Length; i++)
					{
						XmlElement eleTexti = doc.CreateElement(LANGUAGES[i]);
						eleTexti.InnerText = ctrl.Text;
						eleTexts.AppendChild(eleTexti);
					}
				}
				
				if (ctrl.Controls.Count>0)
				{
					XmlElement eles = doc.CreateElement("Controls");
					element.AppendChild(eles);

					for (int i=0; i<ctrl.Controls.Count; i++)
					{
						Control ctrli = ctrl.Controls[i];
						FormatControl(eles, ctrli);
					}
				}
			}
		}
		
		private static void ParseControl(XmlElement node, Control ctrl, String lan)
		{
			if (ctrl != null && ctrl.Name.Length > 0)
			{
				XmlElement eleTexts = node["Text"];
				if (eleTexts != null)
				{
					// A missing element for the current locale leaves the control's text
					// unchanged.
					XmlElement eleTexti = eleTexts[lan];
					if (eleTexti != null)
					{
						ctrl.Text = eleTexti.InnerText;
					}
				}

				XmlElement eles = node["Controls"];
				if (eles != null && eles.ChildNodes!=null)
				{
					for (int i=0; i<eles.ChildNodes.Count; i++)
					{
						XmlElement elei = eles.ChildNodes.Item(i) as XmlElement;
						if (elei != null)
						{
							String name = elei.GetAttribute("Name");
							
							Control ctrls = null;
							
							// Takes the first child whose Name equals the attribute, so with
							// duplicate names only the first is updated; elements with no matching
							// control are ignored.
							for (int j=0; ctrls==null && j<ctrl.Controls.Count; j++)
							{
								ctrls = ctrl.Controls[j];
								if (ctrls != null && ! ctrls.Name.Equals(name))
								{
									ctrls = null;
								}
							}
							
							if (ctrls != null)
							{
								ParseControl(elei, ctrls, lan);
							}
						}
					}
				}
			}
		}
	} // class
	

} //namespace
