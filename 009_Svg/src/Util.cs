using System;
using System.Drawing;

namespace Svg
{
   /// <summary>
   /// Konstanten, die die Zoomfunktion im Designer einschränken.
   /// </summary>
   public sealed class Scaling
   {
      private Scaling()
      {}

      public static readonly float ScreenScale = 3.937008f;
      // max 800 %
      public static readonly double DefaultMaxScale = 8.0;
      // min 12,5 %    
      public static readonly double DefaultMinScale = 0.125;
   }

   public class Util
   {
      private Util()
      {}

      /// <summary>
      /// Berechnet, ob ein Punkt innerhalb des angegebenen Umkreises liegt
      /// </summary>
      public static bool Near(Point p1, Point p2, double distance)
      {
         int dx = p1.X - p2.X;
         int dy = p1.Y - p2.Y;
         // Euclidean distance, inclusive: points 3 and 4 apart on the two axes are 5 apart, so a
         // distance of 5 counts as near.
         double r = Math.Sqrt(dx*dx+dy*dy);
         return r <= distance;
      }

      /// <summary>
      /// Füllt eine Kreisfläche
      /// </summary>
      public static void FillCircle(Graphics g, Point center, int dia,
         Color c)
      {
         using(SolidBrush b = new SolidBrush(c))
         {
            // center is used as the top-left of the bounding square, so the disc's middle lies
            // dia/2 to the right of it and dia/2 below it.
            g.FillPie(b, center.X, center.Y, dia, dia, 0, 360);
         }
      }

      /// <summary>
      /// Füllt eine Rechteckfläche
      /// </summary>
      public static void FillRectangle(Graphics g, Point center, 
         int width, int height, Color c)
      {
         using(SolidBrush b = new SolidBrush(c))
         {
            // center is the top-left corner here as well.
            g.FillRectangle(b, center.X, center.Y, width, height);
         }
      }

      /// <summary>
      /// Testet ob die angegebene Grenze im Wertebereich ist
      /// </summary>
      public static int Range(int val, int min, int max)
      {
         int l = Math.Min(min, max); // Range doesn't work if min > max
         int u = Math.Max(min, max);
         // Range(5, 10, 0) clamps into 0..10 and returns 5, and Range(-3, 0, 10) returns 0. The
         // mouse handlers rely on this when a drawing is under one pixel wide and the upper bound
         // drops below the lower.
         return Math.Min(Math.Max(l, val), u);
      }
   }
}
