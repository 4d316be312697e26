/*
 * Color-picker counterpart of the button loader: it reads the same image, action, alignment, text
 * and picture-size settings from XML, but keeps the picture name and size local to each load.
 * Clicks are passed on to a parent button container. Writing state back only hands the element to
 * GSysCtrl.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Design;
using CyveRio.DsgControls;
using System.ComponentModel.Design;


namespace GSys
{
	/*
		GBaseColorPicker - generic behaviour helper for classes derived from ActionColorPicker.
			I keep it here, because it makes excessive use of the GXml stuff.
	*/
	public abstract class GBaseColorPicker : ActionColorPicker
	{
		static GBaseColorPicker()
		{
			InitStatic();
		}

		public GBaseColorPicker()
		{
		}//ctor


		protected override void OnClick(EventArgs  ea)
		{
			base.OnClick(ea);
			// Lets an enclosing container see the click after the picker's own handling.
			IButtonContainer  container = GSysSimpleButton.LookupButtonContainer(Parent);
			if(container != null)
				container.ChildButtonClicked(this);
		}

		//ExecStateFromXmlDoc
		protected override void ExecStateFromXmlDoc(GXmlElement  inxml)
		{
			GSize  picsize = null;
			// The size is read before GSysCtrl loads its state, so fitting uses the control's size
			// from the start of the load.
			GSize  srcsize = new GSize(Size);

			GSysCtrl.StateFromXmlDoc(inxml);
			GSysString  pnam = null;
			if(inxml != null)
			{
				for(uint xixml = 1; xixml <= inxml.Attrs; xixml ++)
				{
					switch(_Props.GetXmlAttr(xixml, inxml))
					{
					case (int)IdAttr.AIdImageList:
						{
							GImageList  gil = Module1.GetImageLists().GetImageList(inxml.GetSAttr("ImageList"));
							ImageList = gil.List;
							ImageIndex = inxml.GetImageIndex(gil, null);
						}//AIdImageList
						break;
					case (int)IdAttr.AIdImg:
						// Used only if no image list is set yet, so an ImageList attribute handled
						// earlier takes precedence.
						if(ImageList == null)
						{
							GImageList  gil = Module1.GetImageLists().List16;
							ImageList = gil.List;
							ImageIndex = inxml.GetImageIndex(gil, null);
						}//exict Img
						break;
					case (int)IdAttr.AIdImage:
						GSysString  stg = inxml.GetSAttr("Picture");
						Image = Module1.GetPictureList().GetPicture(stg);
						break;
					case (int)IdAttr.AIdPicture:
						pnam = inxml.GetSAttr("Picture");
						break;
					case (int)IdAttr.AIdAction:
						ActionId = GSysMenuItem.GetActionFromXml(inxml, ActionId.AcIdExecute);
						break;
					}//prop switch
				}//attr loop
				GXmlElement     elxml;
				for(uint xixml = 1; xixml <= inxml.Childs; xixml ++)
				{
					XmlElement  nth = inxml.NthXmlEle(xixml);
					elxml = null;
					if(nth != null)
						elxml = new GXmlElement(nth);
					switch(_Props.GetXmlProp(elxml))
					{
					case (int)IdProp.PIdFlatStyle:
						FlatStyle = elxml.GetFlatStyle();
						break;
					case (int)IdProp.PIdImageAlign:
						ContentAlignment  calgn = ImageAlign;
						ImageAlign = elxml.GetContentAln(calgn);
						break;
					case (int)IdProp.PIdTextAlign:
						calgn = TextAlign;
						TextAlign = elxml.GetContentAln(calgn);
						break;
					case (int)IdProp.PIdTextToShow:
						GLanString  lans = new GLanString(elxml);
						TextToShow = lans.Value;
						break;
					case (int)IdProp.PIdPictureSize:
						picsize = new GSize(elxml);
						break;
					}//prop switch
				}//loop over leafs
			}//has inxml
			// Without a positive picture size, the image is fitted with a 3-pixel margin, so 30 by
			// 20 gives 27 by 17; a null result keeps the current image. Unlike the button, nothing
			// is rescaled on resize.
			if(pnam != null)
			{
				Image  image = null;
				if(picsize != null
					&& picsize.W > 0 && picsize.H > 0)
				{
					image = Module1.GetDbsManager().GetScaledImage(pnam, picsize.W, picsize.H);
				}//has dims
				else
				{
					image = Module1.GetDbsManager().GetScaledImage(pnam, srcsize.W - 3, srcsize.H - 3);
				}//else no dem
				if(image != null)
					Image = image;
			}//has spec
		}//ExecStateFromXmlDoc


		//ExecStateToXmlDoc 
		protected override void  ExecStateToXmlDoc(GXmlElement  inxml, NumberFormat  fmt)
		{
			GSysCtrl.StateToXmlDoc(inxml, fmt);
		}//ExecStateToXmlDoc

		private static void  InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}

		/// <summary>
		/// These enums are separate from the button's. Their order must match the XML names that
		/// InitStatic registers through Enum.GetNames, and TermAction and FlatAppearance are not
		/// recognised here.
		/// </summary>
		private enum IdProp
		{
			PIdFlatStyle = 0,
			PIdImageAlign,
			PIdTextAlign,
			PIdTextToShow,
			PIdPictureSize
		}

		private enum IdAttr
		{
			AIdImageList = 0,
			AIdImg,
			AIdImage,
			AIdPicture,
			AIdAction
		}

		private static  GXmlEnumProps _Props;
	}//GBaseColorPicker
}//GSys
