/*
 * Represents an XML comment in the SVG tree by keeping the node's inner text and writing it back
 * as an XmlComment. Its Region is a fixed 1 by 1 rectangle at -1,-1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml;

namespace Svg {

	public class SvgCommentElement : SvgElement {
		private String text = "";
		private Region reg = new Region (new Rectangle(-1, -1, 1, 1));

		public SvgCommentElement(XmlNode xn) : base (xn) {

			text = xn.InnerText;
		}

		public SvgCommentElement() {
		}

		[Browsable(false)]
		public override Region Region {
			get {
				return reg;
			}
		}

		public override XmlNode FormatMe (XmlNode xn) {

			XmlDocument doc = xn.OwnerDocument;
			XmlComment el = doc.CreateComment(text);
			xn.AppendChild(el);
			return xn;
		}
	}
}
