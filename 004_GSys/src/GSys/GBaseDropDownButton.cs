/*
 * Loads a drop-down button's look and action from an XML element. Attributes choose an image list,
 * a listed image, a picture or an action, and child elements set flat style, alignments, shown
 * text, picture size and flat appearance. A static GXmlEnumProps, built once, matches those names
 * to the private enums. A picture named by a Picture attribute is resolved only after both loops,
 * so a PictureSize child anywhere in the element applies to it. Clicks are forwarded to the
 * nearest button container, and disposing clears the image list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GSys;
using CyveRio.DsgControls;

namespace GSys
{
public abstract class GBaseDropDownButton : ActionDropDownButtonBase
{
    /// <summary>
    /// InitStatic registers these member names in _Props in declaration order, and the switch
    /// statements compare against their integer casts.
    /// </summary>
    private enum IdProp
    {
      PIdFlatStyle,
      PIdImageAlign,
      PIdTextAlign,
      PIdTextToShow,
      PIdPictureSize,
      PIdFlatAppearance
    }
    ;

    private enum IdAttr
    {
      AIdImageList,
      AIdImg,
      AIdImage,
      AIdPicture,
      AIdAction
    }
    ;

    private static GXmlEnumProps _Props;


    /// <summary>
    /// Runs once per type before first use, so every instance shares one ready _Props.
    /// </summary>
    static GBaseDropDownButton()
    {
      InitStatic();
    }


    public GBaseDropDownButton()
      : base() { }


    private void ClearImageList()
    {
      ImageList = null;
    }

    /// <summary>
    /// The base click runs first. Then the nearest button container, if one is found, is told which
    /// button was clicked.
    /// </summary>
    protected override void OnClick(EventArgs ea)
    {
      base.OnClick(ea);

      IButtonContainer container =
    GSysSimpleButton.LookupButtonContainer( Parent );

      if( container != null )
        container.ChildButtonClicked( this );
    }

    protected override void ExecStateFromXmlDoc( GXmlElement inxml )
    {
      GXmlElement gvxml;
      GSize picsize = null;
      GSysString picstr = null;

      // The shared control state is read before the attributes specific to this button.
      GSysCtrl.StateFromXmlDoc( inxml );

      // Captures the current size before the loops. It is the fallback target size when no usable
      // PictureSize is given.
      GSize nsize = new GSize( Size );
      FlatAppearance flapp;

      // A null element gives zero iterations here and in the child loop. Attributes and children
      // are indexed from 1.
      int jmax =
    (inxml == null) ? 0 : inxml.Attrs;

      for( uint i = 1 ; i <= jmax ; i++ )
      {
        switch( _Props.GetXmlAttr( i, inxml ) )
        {
        case (int)IdAttr.AIdImageList:
          GImageList gimlist =
        Module1.GetImageLists().GetImageList
              (
        inxml.GetSAttr( "ImageList" )
              );

          ImageList = gimlist.List;
          ImageIndex = inxml.GetImageIndex( gimlist, null );

          break;

        // The 16-pixel list is used only when no image list is set yet. An ImageList attribute
        // handled later still replaces it.
        case (int)IdAttr.AIdImg:
          if( ImageList == null )
          {
        GImageList img16 = Module1.GetImageLists().List16;
            ImageList = img16.List;
            ImageIndex = inxml.GetImageIndex( img16, null );
          }

          break;

        // AIdImage looks up the picture at once. AIdPicture below only remembers the name for the
        // scaled lookup after the loops.
        case (int)IdAttr.AIdImage:
          GPictureList picture = Module1.GetPictureList();

          GSysString namestr = inxml.GetSAttr( "Picture" );
          Image = picture.GetPicture( namestr );

          break;

        case (int)IdAttr.AIdPicture:
          picstr =
          inxml.GetSAttr( "Picture" );
          break;

        case (int)IdAttr.AIdAction:
          // AcIdExecute is passed as the fallback action.
          ActionId = GSysMenuItem.GetActionFromXml(
            inxml, ActionId.AcIdExecute );

          break;
        }
      }


      int kmax =
    (inxml == null) ? 0 : inxml.Childs;

      for( uint i = 1 ; i <= kmax ; i++ )
      {
        // A missing child leaves gvxml null, and GetXmlProp receives that null.
        XmlElement child = inxml.NthXmlEle( i );

        gvxml = null;

        if( child != null )
          gvxml = new GXmlElement( child );

        switch( _Props.GetXmlProp( gvxml ) )
        {
        case (int)IdProp.PIdFlatStyle:
          FlatStyle = gvxml.GetFlatStyle();
          break;

        case (int)IdProp.PIdImageAlign:
          ContentAlignment ca1 = ImageAlign;
          ImageAlign = gvxml.GetContentAln( ca1 );
          break;

        case (int)IdProp.PIdTextAlign:
          ContentAlignment ca2 = TextAlign;
          TextAlign = gvxml.GetContentAln( ca2 );
          break;

        case (int)IdProp.PIdTextToShow:
          GLanString tstr = new GLanString( gvxml );
          TextToShow = tstr.Value;
          break;

        case (int)IdProp.PIdPictureSize:
          picsize = new GSize( gvxml );
          break;

        case (int)IdProp.PIdFlatAppearance:
          // Parses a separate FlatAppearance and copies its border and mouse colours and border
          // size onto the button's own one.
          flapp = new FlatAppearance( gvxml.XmlEle );

          Color bordcol = flapp.BorderColor;
          FlatAppearance.BorderColor = bordcol;
          FlatAppearance.BorderSize = flapp.BorderSize;

          Color mousecol = flapp.MouseOverBackColor;
          FlatAppearance.MouseOverBackColor = mousecol;

          Color mousedown = flapp.MouseDownBackColor;
          FlatAppearance.MouseDownBackColor = mousedown;

          break;
        }
      }


      // The picture is scaled to PictureSize when both sides are positive, or else to the button
      // size minus 3. Example: a 100x30 button with no PictureSize gives 97x27. A null image keeps
      // the previous Image.
      if( picstr != null )
      {
        Image im;

        if( (picsize != null) && (picsize.W > 0) && (picsize.H > 0) )
          im = Module1.GetDbsManager().GetScaledImage( picstr,
              picsize.W, picsize.H );
        else
          im = Module1.GetDbsManager().GetScaledImage( picstr,
              nsize.W - 3, nsize.H - 3 );

        if( im != null )
          Image = im;
      }
    }

    /// <summary>
    /// Writes only the shared control state. The image and appearance settings read above are not
    /// written back.
    /// </summary>
    protected override void ExecStateToXmlDoc( GXmlElement inxml, NumberFormat fmt )
    {
      GSysCtrl.StateToXmlDoc( inxml, fmt );
    }


    private static void InitStatic()
    {
      _Props = new GXmlEnumProps();

      _Props.Props = Enum.GetNames( typeof( IdProp ) );
      _Props.Attrs = Enum.GetNames( typeof( IdAttr ) );
    }

    /// <summary>
    /// When disposing, the image list is cleared first, and the finally block still disposes the
    /// base if clearing throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if( disposing )
        try {
            ClearImageList(); }
        finally {
          base.Dispose(true); }

      else base.Dispose(false);
    }
}
// GBaseDropDownButton

}
// GSys
