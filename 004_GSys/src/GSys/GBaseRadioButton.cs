/*
 * A radio button that takes its look from an XML element. Attributes choose an image list, an
 * image or picture names, and child elements set flat style, alignments, appearance, picture size
 * and a checked back colour. Attribute and child names are matched against the IdAttr and IdProp
 * enums through one static GXmlEnumProps table, built once by the static constructor. Loading
 * first hands the element to GSysCtrl, then resets the picture names and checked colour before
 * reading them again. Saving is left entirely to GSysCtrl. Clicks are also reported to an
 * enclosing button container when one is found.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CyveRio;

namespace GSys
{
public abstract class GBaseRadioButton : ActionButtonBase
{
   /// <summary>
   /// The table stores the enum names in declaration order, and the switch cases compare its
   /// results with the enum values, so the names and cases stay matched only while member order is
   /// kept.
   /// </summary>
   private static GXmlEnumProps _Props;

   protected GSysString _picnam;
   protected GSysString _picnamChecked;
   protected GSize _pictureSize;
   protected Color _BackColorChecked;

   enum IdProp
   {
      PIdFlatStyle,
      PIdImageAlign,
      PIdTextAlign,
      PIdCheckAlign,
      PIdAppearance,
      PIdPictureSize,
      PIdBackColorChecked
   }
   enum IdAttr
   {
      AIdImageList,
      AIdImage,
      AIdPicture,
      AIdPictureChecked
   }

   static GBaseRadioButton()
   {
      InitStatic();
   }

   public GBaseRadioButton()
   {
      // If setup throws, the partly built control is disposed and the exception is rethrown.
      try
      {
	 InitInst();
      }
      catch (Exception)
      {
	 Dispose(true);
	 throw;
      }
   }

   private void KillLocalData()
   {
      // Only detaches the image list from the control; the list object is not disposed here.
      base.ImageList=null;
   }

   protected override void OnClick(EventArgs ea)
   {
      // Base click handling runs first, then the container, if any, learns which child was
      // clicked.
      base.OnClick(ea);
      IButtonContainer c=GSysSimpleButton.LookupButtonContainer(Parent);
      if (c!=null)  c.ChildButtonClicked(this);
   }

   protected override void ExecStateFromXmlDoc(GXmlElement inxml)
   {
      GSysCtrl.StateFromXmlDoc(inxml);
      _picnam=null;
      _picnamChecked=null;
      _BackColorChecked=Color.Empty;
      {
	 // A null element gives a count of zero, so both loops are skipped; attributes and children
	 // are indexed from 1.
	 int c=inxml==null ? 0 : inxml.Attrs;
	 for (uint i=1; i<=c; i++)
	 {
	    switch (_Props.GetXmlAttr(i, inxml))
	    {
	    case (int)IdAttr.AIdImageList:
	       {
		  // The named list is resolved from the module's shared image lists, and the image index
		  // is read from the same element using that list.
		  GImageLists ims=Module1.GetImageLists();
		  GSysString s=inxml.GetSAttr("ImageList");
		  GImageList im=ims.GetImageList(s);
		  base.ImageList=im.List;
		  base.ImageIndex=inxml.GetImageIndex(im, null);
	       }
	       break;
	    case (int)IdAttr.AIdImage:
	       {
		  GPictureList ps=Module1.GetPictureList();
		  GSysString s=inxml.GetSAttr("Picture");
		  base.Image=ps.GetPicture(s);
	       }
	       break;
	    case (int)IdAttr.AIdPicture:
	       {
		  // Picture names are only stored here; the PictureSize child, or a subclass, turns them
		  // into images.
		  _picnam=inxml.GetSAttr("Picture");
	       }
	       break;
	    case (int)IdAttr.AIdPictureChecked:
	       {
		  _picnamChecked=inxml.GetSAttr("PictureChecked");
	       }
	       break;
	    default:
	       break;
	    }
	 }
      }
      {
	 int c=inxml==null ? 0 : inxml.Childs;
	 for (uint i=1; i<=c; i++)
	 {
	    XmlElement xe=inxml.NthXmlEle(i);
	    GXmlElement ox=null;
	    // A child is wrapped only when it exists; otherwise null is what gets passed to the
	    // lookup.
	    if (xe!=null)  ox=new GXmlElement(xe);
	    switch (_Props.GetXmlProp(ox))
	    {
	    case (int)IdProp.PIdFlatStyle:
	       {
		  FlatStyle=ox.GetFlatStyle();
	       }
	       break;
	    case (int)IdProp.PIdImageAlign:
	       {
		  // The current alignment is passed to GetContentAln as the value to keep.
		  ContentAlignment w=ImageAlign;
		  ImageAlign=ox.GetContentAln(w);
	       }
	       break;
	    case (int)IdProp.PIdTextAlign:
	       {
		  ContentAlignment w=base.TextAlign;
		  base.TextAlign=ox.GetContentAln(w);
	       }
	       break;
	    case (int)IdProp.PIdCheckAlign:
	       {
		  ContentAlignment w=CheckAlign;
		  CheckAlign=ox.GetContentAln(w);
	       }
	       break;
	    case (int)IdProp.PIdAppearance:
	       {
		  Appearance=ox.GetAppearance();
	       }
	       break;
	    case (int)IdProp.PIdPictureSize:
	       {
		  GSize pictureSize=new GSize(ox);
		  _pictureSize=pictureSize;
		  // Attributes are read before children, so _picnam already holds this element's Picture
		  // name. The scaled image replaces Image only when scaling returns one.
		  Image im=Module1.GetDbsManager().GetScaledImage(_picnam, pictureSize.W, pictureSize.H);
		  if (im!=null)
		  {
		     Image=im;
		  }
	       }
	       break;
	    case (int)IdProp.PIdBackColorChecked:
	       {
		  GSysString s=ox.SysInText;
		  Color clr=Module1.GetColors().GetColor(s);
		  // The colour is only stored here; GDsgRadioButton applies it when the checked state
		  // changes.
		  _BackColorChecked=clr;
	       }
	       break;
	    default:
	       break;
	    }
	 }
      }
   }

   protected override void ExecStateToXmlDoc(GXmlElement inxml,
      NumberFormat fmt)
   {
      GSysCtrl.StateToXmlDoc(inxml, fmt);
   }

   private void InitInst()
   {
      _picnam=null;
      _picnamChecked=null;
      _BackColorChecked=Color.Empty;
   }

   private static void InitStatic()
   {
      // Runs once for the type, before the first instance is built.
      _Props=new GXmlEnumProps();
      _Props.Props=Enum.GetNames(typeof(IdProp));
      _Props.Attrs=Enum.GetNames(typeof(IdAttr));
   }

   protected override void Dispose(bool disposing)
   {
      // Local data is released only on explicit disposal, and the finally block makes sure base
      // disposal still runs if that step throws.
      if (disposing)
      {
	 try
	 {
	    KillLocalData();
	 }
	 finally
	 {
	    base.Dispose(disposing);
	 }
      }
      else  base.Dispose(disposing);
   }

}//class GBaseRadioButton
}//namespace
