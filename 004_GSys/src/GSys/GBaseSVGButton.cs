/*
 * Applies an XML description to an SVG button. ExecStateFromXmlDoc first hands the element to
 * GSysCtrl, then scans the attributes for an action and the child elements for the SVG source,
 * alignments, SVG size, flat style and caption. Names are matched against the IdProp and IdAttr
 * member names, which the static constructor loads once into a shared GXmlEnumProps. Clicking also
 * notifies the nearest button container, and disposing drops the images before the base class
 * disposes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	public abstract class GBaseSVGButton : GSysButtonBase
	{
		/// <summary>
		/// The switch in ExecStateFromXmlDoc uses these members' positions as case numbers
		/// (PIdSource 0 through PIdTextToShow 5), so reordering them changes which branch handles
		/// which element.
		/// </summary>
		private enum IdProp
		{
			PIdSource,
			PIdImageAlign,
			PIdTextAlign,
			PIdSvgSize,
			PIdFlatStyle,
			PIdTextToShow
		}

		private enum IdAttr
		{
			AIdAction
		}

		static GBaseSVGButton()
		{
			GBaseSVGButton.InitStatic();
		}

		private void ClearImages()
		{
			base.ImageList = null;
			base.Image = null;
		}

		public void ShowHeaderText()
		{
			base.ShowHeaderText();
		}

		public void ClearHeaderText()
		{
			base.ClearHeaderText();
		}

		protected override void OnClick(EventArgs ea)
		{
			base.OnClick(ea);
			// The container is notified after the base click handlers have run.
			IButtonContainer buttonContainer = GSysSimpleButton.LookupButtonContainer(base.Parent);
			if (buttonContainer != null)
			{
				buttonContainer.ChildButtonClicked(this);
			}
		}

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			GSysCtrl.StateFromXmlDoc(inxml);
			int attrCount = ((inxml != null) ? inxml.Attrs : 0);
			// Attribute indices are 1-based, so the loop visits 1 through attrCount. A null
			// element or one with no attributes skips the loop.
			uint attrIndex = 1U;
			if (1U <= (uint)attrCount)
			{
				do
				{
					// Index 0 is AIdAction, the only attribute this button reacts to.
					if (GBaseSVGButton._Props.GetXmlAttr(attrIndex, inxml) == 0)
					{
						// AcIdExecute is passed to GetActionFromXml together with the element.
						this.ActionId = GSysMenuItem.GetActionFromXml(inxml, ActionId.AcIdExecute);
					}
					attrIndex += 1U;
				}
				while (attrIndex <= (uint)attrCount);
			}
			// Children are also numbered from 1. A null child element is wrapped as null before it
			// is matched.
			int childCount = ((inxml != null) ? inxml.Childs : 0);
			uint childIndex = 1U;
			if (1U <= (uint)childCount)
			{
				do
				{
					XmlElement xmlElement = inxml.NthXmlEle(childIndex);
					GXmlElement xmlWrapper = null;
					if (xmlElement != null)
					{
						xmlWrapper = new GXmlElement(xmlElement);
					}
					switch (GBaseSVGButton._Props.GetXmlProp(xmlWrapper))
					{
					case 0:
					{
						// The child's inner text is looked up through the database manager,
						// parsed, and searched for an element named "svg". If parsing fails or no
						// such element exists, SourceXml keeps its previous value.
						string text = Module1.GetDbsManager().LoadSysStr(xmlWrapper.InText);
						string rootName = "svg";
						GXmlElement gxmlElement = GXmlElement.TopFromString(text);
						GXmlElement gxmlElement2;
						if (gxmlElement == null)
						{
							gxmlElement2 = null;
						}
						else
						{
							gxmlElement2 = gxmlElement.FindNamedXmlEle(rootName);
						}
						if (gxmlElement2 != null)
						{
							base.SourceXml = gxmlElement2.XmlEle;
						}
						break;
					}
					case 1:
					{
						// The current alignment is passed in together with the element.
						ContentAlignment imageAlign = this.ImageAlign;
						this.ImageAlign = xmlWrapper.GetContentAln(imageAlign);
						break;
					}
					case 2:
					{
						ContentAlignment textAlign = this.TextAlign;
						this.TextAlign = xmlWrapper.GetContentAln(textAlign);
						break;
					}
					case 3:
					{
						// The current SVG width and height are handed to GSizeF along with the
						// element, and the result replaces both values.
						SizeF a = new SizeF(base.SvgWidth, base.SvgHeight);
						GSizeF gsizeF = new GSizeF(a, xmlWrapper);
						base.SvgWidth = gsizeF.W;
						base.SvgHeight = gsizeF.H;
						break;
					}
					case 4:
					{
						base.FlatStyle = xmlWrapper.GetFlatStyle();
						break;
					}
					case 5:
					{
						// The caption is read as a GLanString from the child, and its Value
						// becomes TextToShow.
						GLanString glanString = new GLanString(xmlWrapper);
						this.TextToShow = glanString.Value;
						break;
					}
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

		private static void InitStatic()
		{
			GBaseSVGButton._Props = new GXmlEnumProps();
			GBaseSVGButton._Props.Props = Enum.GetNames(typeof(GBaseSVGButton.IdProp));
			GBaseSVGButton._Props.Attrs = Enum.GetNames(typeof(GBaseSVGButton.IdAttr));
		}

		/// <summary>
		/// When disposing, the images are cleared first. The finally block still runs base disposal
		/// if clearing throws.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ClearImages();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private static GXmlEnumProps _Props;
	}
}
