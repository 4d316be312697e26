/*
 * Button base that configures itself from an XML element. Attributes set the image list, picture,
 * action and termination action; child elements set flat style, alignments, text, picture size and
 * flat-appearance colors. A picture named in the XML is scaled through the database manager,
 * either to a fixed size from the XML or to fit the button, and the fit is redone whenever the
 * button is resized. Clicks are also reported to any button container found through the parent.
 */
namespace GSys
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Xml;
	using CyveRio.DsgControls;

/*
	GBaseButton  - base class for GDsgButton.
 */
	public abstract class GBaseButton : TabHeaderButtonBase
	{
		/// <summary>
		/// Shared by all instances; maps XML attribute and child names to the enum values below.
		/// </summary>
		private static  GXmlEnumProps  _Props;

		/// <summary>
		/// Member order matters: InitStatic registers Enum.GetNames, which lists names in value
		/// order, and the switch cases compare lookup results with these values, so a new member
		/// must be appended with its matching XML name.
		/// </summary>
		private enum IdProp
		{
			PIdFlatStyle = 0,
			PIdImageAlign,
			PIdTextAlign,
			PIdTextToShow,
			PIdPictureSize,
			PIdFlatAppearance
		}

		private enum IdAttr
		{
			AIdImageList = 0,
			AIdImg,
			AIdImage,
			AIdPicture,
			AIdAction,
			AIdTermAction
		}

		static GBaseButton()
		{
			InitStatic();
		}//GBaseButton::static_ctor

		public GBaseButton()
		{
			try
			{
				// Starts with no termination action until XML supplies one.
				TermActionId = ActionId.AcIdNoAction;
			}//try
			catch
			{
				base.Dispose(true);//all resources
				throw;
			}//exception
		}//ctor

		public    ActionId     TermActionId
		{
			get
			{
				return  _TermActionId;
			}
			set
			{
				_TermActionId = value;
			}
		}


		public void  ShowHeaderText()
		{
			base.ShowHeaderText();
		}

		public void  ClearHeaderText()
		{
			base.ClearHeaderText();
		}

		protected override void  OnClick(EventArgs  ea)
		{
			base.OnClick(ea);
			IButtonContainer  container = GSysSimpleButton.LookupButtonContainer(Parent);
			if(container != null)
				container.ChildButtonClicked(this);
		}

		protected override void  OnSizeChanged(EventArgs  ea)
		{
			SetImage(true);
			base.OnSizeChanged(ea);
		}

		/// <summary>
		/// With a positive fixed size, the image is scaled only on a load, because resizing the
		/// button does not change it. Otherwise it is fitted inside the button with a 3-pixel
		/// margin, so 40 by 24 gives 37 by 21. A null result leaves the current image in place.
		/// </summary>
		private  void  SetImage(bool  sizechanged)
		{
			Image  image = null;
			if(_Picnam != null)
			{
				if(_PicSize != null
					&& _PicSize.W > 0 && _PicSize.H > 0)
				{
					if(!sizechanged)
						image = Module1.GetDbsManager().GetScaledImage(_Picnam, _PicSize.W, _PicSize.H);
				}//has dims
				else
				{
					GSize  outerSzS = new GSize(Size);
					image = Module1.GetDbsManager().GetScaledImage(_Picnam, outerSzS.W - 3, outerSzS.H - 3);
				}//else no dem
				if(image != null)
					Image = image;
			}//has spec
		}//SetImage

		//ExecStateFromXmlDoc
		protected override void  ExecStateFromXmlDoc(GXmlElement  inxml)
		{
			GSysCtrl.StateFromXmlDoc(inxml);
			GSysString  stg;
			// Cleared so a picture from an earlier load does not carry over when the new XML omits
			// it.
			_Picnam = null;
			if(inxml != null)
			{
				// Attributes and children are numbered from 1 here.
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
						// Falls back to the List16 image list only when no image list is set yet,
						// so an ImageList attribute handled earlier wins.
						if(ImageList == null)
						{
							GImageList  gil = Module1.GetImageLists().List16;
							ImageList = gil.List;
							ImageIndex = inxml.GetImageIndex(gil, null);
						}//exict Img
						break;
					case (int)IdAttr.AIdImage:
						stg = inxml.GetSAttr("Picture");
						Image = Module1.GetPictureList().GetPicture(stg);
						break;
					case (int)IdAttr.AIdPicture:
						_Picnam = inxml.GetSAttr("Picture");
						break;
					case (int)IdAttr.AIdAction:
						ActionId = GSysMenuItem.GetActionFromXml(inxml, ActionId.AcIdExecute);
						break;
					case (int)IdAttr.AIdTermAction:
						// An empty or unknown TermAction ends up as no action rather than
						// undefined.
						TermActionId = ActionId.AcIdNoAction;
						stg = inxml.GetSAttr("TermAction");
						if(stg != null && stg.Value.Length > 0)
						{
							TermActionId = GSysMenuItem.Action(stg);
						}//has tac
						if(TermActionId == ActionId.AcIdUndefined)
							TermActionId = ActionId.AcIdNoAction;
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
						_PicSize = new GSize(elxml);
						break;
					case (int)IdProp.PIdFlatAppearance:
						FlatAppearance flap = new FlatAppearance(elxml.XmlEle);
						Color  colr;
						colr = flap.BorderColor;
						this.FlatAppearance.BorderColor = colr;
						this.FlatAppearance.BorderSize = flap.BorderSize;
						colr = flap.MouseOverBackColor;
						this.FlatAppearance.MouseOverBackColor = colr;
						colr = flap.MouseDownBackColor;
						this.FlatAppearance.MouseDownBackColor = colr;
						break;
					}//prop switch
				}//loop over leafs
			}//has inxml
			// Runs after both loops so that the picture name and size from this load are both
			// known.
			SetImage(false);
		}//ExecStateFromXmlDoc


		//ExecStateToXmlDoc
		protected override void  ExecStateToXmlDoc(GXmlElement  inxml, NumberFormat  fmt)
		{
			// Only an existing FlatStyle child is rewritten; no elements are added for other
			// properties.
			GSysCtrl.StateToXmlDoc(inxml, fmt);
			GXmlElement     elxml;
			if(inxml != null)
			{
				for(uint xixml = 1; xixml <= inxml.Childs; xixml ++)
				{
					XmlElement  nth = inxml.NthXmlEle(xixml);
					elxml = null;
					if(nth != null)
						elxml = new GXmlElement(nth);
					switch(_Props.GetXmlProp(elxml))
					{
					case (int)IdProp.PIdFlatStyle:
						GFlatStyle.FmtStyle(FlatStyle, elxml.XmlEle);
						break;
					}//prop switch
				}//loop over leafs
			}//has inxml
		}//ExecStateToXmlDoc

		private static void  InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
			_Props.Attrs = Enum.GetNames(typeof(IdAttr));
		}

		protected override void  Dispose(bool  a)
		{
			if(a)
			{
				try
				{
					InstDispose();
				}//try
				finally
				{
					// Runs in finally so the control is still released if clearing the images
					// throws.
					base.Dispose(true);
				}//finally
			}
			else
				base.Dispose(false);
		}//Dispose

		private void  InstDispose()
		{
			ImageList = null;
			Image = null;
		}

		private  GSysString  _Picnam;
		private  GSize       _PicSize;
		private  ActionId     _TermActionId;
	}//GBaseButton
}//GSys
