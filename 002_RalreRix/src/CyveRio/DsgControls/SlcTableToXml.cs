/*
 * Turns the text into an XmlDocument by running an SlcScanner over it and recording what it finds.
 * Under Root, a TableItems element gets one TableItem per token, with its text and positions, plus
 * the scanner's overall counts. A TableTexts element then gets one TableText per literal. Any
 * exception yields null.
 */
using System.Xml;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// For Slc Table to Xml.
	/// </summary>
	public class SlcTableToXml
	{
		public static XmlDocument GetSlcTableXml(string txt)
		{
			// Uses a typ of 1 when the caller gives none.
			return GetSlcTableXml(txt,1);
		}
		
		public static XmlDocument GetSlcTableXml(string txt,int typ)
		{
			// This changes the calling thread's culture, and the change stays in effect after this
			// method returns.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

			XmlDocument doc;
			
			try
			{
				doc = new XmlDocument();
				doc.PrependChild(doc.CreateXmlDeclaration("1.0","","yes"));
			
				XmlElement Root = doc.CreateElement("Root");
				doc.AppendChild(Root);
			
				SlcScanner scanner = new SlcScanner(txt,typ);

				XmlElement TableItems = doc.CreateElement("TableItems");
				Root.AppendChild(TableItems);
			
				foreach (SlcToken t in scanner.Tokens) 
				{
					XmlElement TableItem = doc.CreateElement("TableItem");
					TableItems.AppendChild(TableItem);
					TableItem.SetAttribute("Text",t.Text);
					TableItem.SetAttribute("Row",t.Row.ToString());
					TableItem.SetAttribute("Col", t.Col.ToString());
					TableItem.SetAttribute("TableRow",t.TableRow.ToString());
					TableItem.SetAttribute("TableCol",t.TableCol.ToString());
				}
			
				TableItems.SetAttribute("TableRows",scanner.TableRows.ToString());
				TableItems.SetAttribute("TableCols",scanner.TableCols.ToString());
				TableItems.SetAttribute("Rows",scanner.Rows.ToString());
				TableItems.SetAttribute("Cols",scanner.Cols.ToString());
				
				XmlElement TableTexts = doc.CreateElement("TableTexts");
				// For example, a typ of 2 gives the value "Typ2".
				TableTexts.SetAttribute("Typ","Typ"+typ.ToString());
				Root.AppendChild(TableTexts);
				
				foreach (SlcLiteral l in scanner.Literals) 
				{
					XmlElement TableText = doc.CreateElement("TableText");
					TableTexts.AppendChild(TableText);
					TableText.SetAttribute("Text", l.Text);
					TableText.SetAttribute("Row",l.Row.ToString());
					TableText.SetAttribute("Col",l.Col.ToString());
				}
				
			}
			catch
			{
				// Callers get null rather than a partly built document, so they must check for it.
				doc = null;
			}

			return doc;
		}
	}
}
