/*
 * Converts a session's document list to XML and back. Format writes, under a Root element, one Doc
 * element with Name and File attributes for each session entry. Parse adds the listed documents to
 * a session.
 */
using System;
using System.Xml;
using GSys;
using DBs;

namespace GCad
{
	public class GSessionXmlFormat
	{
		public static unsafe XmlDocument Format(GSession session)
		{
			XmlDocument doc = null;
			// A null session gives a null document rather than an empty Root.
			if(session != null) {
				doc = new XmlDocument();
				XmlDeclaration decl = doc.CreateXmlDeclaration("1.0","UTF-16","");
				doc.AppendChild(decl);
				XmlElement root = doc.CreateElement("Root");
				doc.AppendChild(root);
            
				GSessionIterator g = new GSessionIterator(session);
				// The do-while runs only after MoveNext has found a first entry, so an empty
				// session yields just the declaration and an empty Root.
				if(g.MoveNext()) {
					OCAS.KOCXDEDoc *rte;
					XmlElement c;
					String file;
					do {
						rte = g.Current;
						c = doc.CreateElement("Doc");
						String name = new String(rte->name);
						c.SetAttribute("Name",name);
						file = new String(rte->file);
						c.SetAttribute("File",file);
						root.AppendChild(c);
					} while(g.MoveNext());
				}
			}
			return doc;
		}

		/// <summary>
		/// The reverse of Format: adds to the session every Doc element of the Root whose name the
		/// session does not hold yet.
		/// </summary>
		public static unsafe void Parse(GSession session, XmlDocument doc)
		{
			if(session == null || doc == null || doc.DocumentElement == null)
				return;
			foreach(XmlNode n in doc.DocumentElement.SelectNodes("Doc")) {
				XmlElement c = (XmlElement)n;
				KQName* name = GQBaseViewBox.DbName(c.GetAttribute("Name"));
				KQName* file = GQBaseViewBox.DbName(c.GetAttribute("File"));
				// Names already in the session are skipped, so parsing the same document twice
				// adds nothing.
				if(!session.Contains((KString*)((byte*)name + 12)))
					session.AddDoc((KString*)((byte*)name + 12), (KString*)((byte*)file + 12));
			}
		}

		private GSessionXmlFormat()
		{
		}

	}

}
