/*
 * Reads a web browser's XML state. GSysCtrl first applies the whole element, then each child
 * element is matched by name against the IdProp names held in a static GXmlEnumProps.
 * PIdBorderStyle derives a new border style from the current one, PIdUrl navigates to the child's
 * text, and other children are ignored.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
	public abstract class GBaseWebBrowser : GSysWebBrowserBase
	{
		private static GXmlEnumProps _Props;

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			GSysCtrl.StateFromXmlDoc(inxml);
			int childCount = ((inxml != null) ? inxml.Childs : 0);
			// Child indices run from 1 to childCount inclusive. A null element or an element
			// without children does nothing.
			uint childIndex = 1U;
			if (1U <= (uint)childCount)
			{
				do
				{
					System.Xml.XmlElement xmlElement = inxml.NthXmlEle(childIndex);
					GXmlElement xmlWrapper = null;
					if (xmlElement != null)
					{
						xmlWrapper = new GXmlElement(xmlElement);
					}
					int xmlProp = GBaseWebBrowser._Props.GetXmlProp(xmlWrapper);
					if (xmlProp != 0)
					{
						if (xmlProp == 1)
						{
							// Uri(string) throws for text that is not a valid absolute URI, and
							// that exception leaves this method uncaught.
							Uri uri = new Uri(xmlWrapper.InText);
							base.Url = uri;
						}
					}
					else
					{
						BorderStyle borderStyle = base.BorderStyle;
						base.BorderStyle = GBorderStyle.Style(borderStyle, xmlWrapper);
					}
					childIndex += 1U;
				}
				while (childIndex <= (uint)childCount);
			}
		}

		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			GSysCtrl.StateToXmlDoc(inxml, fmt);
		}

		static GBaseWebBrowser()
		{
			GBaseWebBrowser.InitStatic();
		}

		private static void InitStatic()
		{
			GBaseWebBrowser._Props = new GXmlEnumProps();
			GBaseWebBrowser._Props.Props = Enum.GetNames(typeof(GBaseWebBrowser.IdProp));
		}

		private enum IdProp
		{
			PIdBorderStyle,
			PIdUrl
		}
	}
}
