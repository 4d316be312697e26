/*
 * Holds the designer's background picture: the loaded image, the rectangle it is drawn into, a
 * hide flag and an opacity in percent. DesignPanel.DrawBackImage draws Image into Box with ImgAtt
 * and skips the draw when Hide is set. Changing Opacity rebuilds the color matrix inside the one
 * ImageAttributes instance, so later draws pick up the new transparency.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Svg
{

   /// <summary>
   /// Klasse <c>DesignBackImage</c> gibt Hintergrund und Imagezeichenattribute preis
   /// </summary>
   public class DesignBackImage
   {
      private Image _backImage=null;
      private string _fileName=null;
      private Rectangle _box;
      private ImageAttributes _imgAtt;
      private bool _hide = false;
      /// <summary>
      /// Starting opacity in percent; the constructor applies it.
      /// </summary>
      private int _opacity = 60;

      public DesignBackImage()
      {
         // Must be created before SetOpacity, which writes its matrix into this object.
         this._imgAtt = new ImageAttributes();
         this.SetOpacity(_opacity);
      }

      public string FileName
      {
         get
         {  return _fileName;  }
         set
         { 
            _fileName=value;
            // An empty string clears the image; any other name replaces it with the file loaded by
            // Image.FromFile.
            if (_fileName != "")
            {
               // falls der Name nicht existiert, wird eine Exception geworfen
               this._backImage = Image.FromFile(_fileName);
               return;
            }
            this._backImage = null;
         }
      }

      public bool Hide
      {
         get{ return _hide; }
         set{ _hide=value; }
      }


      public Image Image
      {
         get{ return _backImage; }
         set{ _backImage=value; }
      }

      public Rectangle Box
      {
         get{ return _box; }
         set{ _box=value;   }
      }

      public int Opacity
      {
         get{ return _opacity; }
         set
         {
            _opacity=value;
            SetOpacity(_opacity);
         }
      }

      public ImageAttributes ImgAtt
      {
         get{ return _imgAtt; }
      }

      /// <summary>
      /// Setzt die Deckkraft des Hintergrundbildes (0 - 100)
      /// </summary>
      private void SetOpacity(float op)
      {
         if (op > 100) op = 100;
         if (op < 0) op = 0;
         // Out-of-range input is clamped first, so 60 gives an alpha factor of 0.6 and 150 gives
         // 1.0.
         float val = (float) op / 100f;
         // Create the color matrix for the opacity value.
         ColorMatrix colorMatrix = new ColorMatrix(
            new float[][]{
                            new float[]{1,0,0,0,0},
                            new float[]{0,1,0,0,0},
                            new float[]{0,0,1,0,0},
                            new float[]{0,0,0,val,0},
                            new float[]{0,0,0,0,1}});
         // Only the alpha diagonal differs from identity, so colors stay unchanged and only
         // transparency scales.
         this._imgAtt.SetColorMatrix(colorMatrix,
            ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
      }
   }
}
