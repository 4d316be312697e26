/*
 * Builds an XmlDocument from a KOCXDEDoc: a "Doc" root element that FormatDoc fills with the
 * document's content. Each group goes through FormatGroup, which tries the shape formatter, then
 * the composite formatter, and otherwise writes an "Unknown" element whose text is the group's
 * hash code. CreateGroupElement creates and appends every group element.
 */
using System;
using System.Xml;
using GDef;
using GCad;

namespace GCad
{
	public partial class GGroupXmlFormat
	{
		private GGroupXmlFormat()
		{
		}

//********************************************************
// Static methods
		public unsafe static XmlDocument Format(OCAS.KOCXDEDoc* doc)
		{
			XmlDocument doc2 = null;
			// A null document yields null, not an empty XML document.
			if ( doc != null )
			{
				doc2 = new XmlDocument();
				XmlDeclaration dec =
					doc2.CreateXmlDeclaration("1.0", "Unicode", "");
				doc2.AppendChild(dec);
				XmlElement root = doc2.CreateElement("Doc");
				doc2.AppendChild(root);
				FormatDoc(root, doc);
			}
			return doc2;
		}

		///////////////////////////////////////////////////////
		private static long ParseHashCode(string s)
		{
			// Reads the string as hexadecimal, so "1F" gives 31; text that is not hex or is out of
			// range makes Int64.Parse throw.
			long code = Int64.Parse(s, 
				System.Globalization.NumberStyles.HexNumber);
			return code;
		}

		///////////////////////////////////////////////////////
		private unsafe static void FormatGroup(XmlElement node, OCAS.KOCGroup* grp)
		{
			bool fmted = FormatShapeGroup(node, grp);
			if ( ! fmted )
			{	fmted = FormatCompositeGroup(node, grp);
			}
			if ( ! fmted )
			{	fmted = FormatUnknownGroup(node, grp);
			}
		}

		///////////////////////////////////////////////////////
		private unsafe static bool FormatUnknownGroup(XmlElement node, OCAS.KOCGroup* grp)
		{
			XmlElement grpNode = null;
			grpNode = CreateGroupElement(node, grp, "Unknown");
			long code = grp->_hashCode;
			grpNode.InnerText = FormatHashCode(code);
			// Always reports success, so FormatGroup's chain ends here at the latest.
			return true;
		}

		///////////////////////////////////////////////////////
		private unsafe static XmlElement CreateGroupElement(XmlElement node, 
			OCAS.KOCGroup* grp, string name)
		{
			XmlElement grpNode = null;
			string  grpName = null;
			XmlDocument doc = null; 
			doc = node.OwnerDocument;
			grpNode = doc.CreateElement(name);
			// A group with an empty name gets no Name attribute at all.
			grpName = new string(grp->_name);
			if ( grpName.Length > 0)
			{	grpNode.SetAttribute("Name", grpName);
			}
			node.AppendChild(grpNode);
			return grpNode;
		}
	}
}
