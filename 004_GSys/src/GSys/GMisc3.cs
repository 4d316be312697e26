/*
 * Holds XML name tables and screen-drawing helpers. GXmlProps maps element and attribute names to
 * indices through two GIdxString tables built from strings. GBaseRect and GRect keep a rectangle
 * that is ordered by position and written into child elements named after the IdProp members.
 * GRevArrow and GRevFrame draw reversible arrow and rubber-band outlines in screen coordinates
 * over a control. Drawing the same shape twice erases it, so each keeps a flag telling whether its
 * shape is currently shown.
 */
using System;
using System.Xml;

namespace GSys
{
   public class GXmlProps
   {
      /// <summary>
      /// Attribute-name table; while it is null, every attribute lookup yields 0.
      /// </summary>
      private GIdxString _attrs;
      private int _nattrs;
      private GIdxString _props;
      private int _nprops;

      public GXmlProps()
      {
         _attrs = null;
         _props = null;
         _nattrs = 0;
         _nprops = 0;
      }

      public virtual int NAttrs
      {
         get { return _nattrs; }
      }

      public virtual int NProps
      {
         get { return _nprops; }
      }

      /// <summary>
      /// Replaces the table and caches its item count for NAttrs.
      /// </summary>
      public void MakeAttrs(string s)
      {
         GIdxString tmp = new GIdxString(s);
         _attrs = tmp;
         _nattrs = tmp.Items;
      }

      public void MakeProps(string s)
      {
         GIdxString tmp = new GIdxString(s);
         _props = tmp;
         _nprops = tmp.Items;
      }

      public int GetAttr(GSysString s)
      {
         uint i = 0;
         GIdxString tmp = _attrs;
         if (tmp != null)
            i = tmp.Index(s);
         return (int) i;
      }

      public int GetPropA(GSysString s)
      {
         uint i = 0;
         GIdxString tmp = _props;
         if (tmp != null)
            i = tmp.Index(s);
         return (int) i;
      }

      /// <summary>
      /// An element whose RdO attribute is true yields 0, the same value as an unset table, so
      /// read-only entries are not mapped to a property.
      /// </summary>
      public int GetXmlRWProp(GXmlElement x)
      {
         int r;
         if (x.GetBoolAttr("RdO", false))
            r = 0;
         else
            r = GetXmlProp(x);
         return r;
      }

      /// <summary>
      /// Looks up the element's own name in the property table; a null element, one without an
      /// XmlElement, or an unset table gives 0.
      /// </summary>
      public int GetXmlProp(GXmlElement x)
      {
         int p = 0;
         if (x != null && x.XmlEle != null)
         {
            GSysString n = x.Name;
            uint i = 0;
            GIdxString tmp = _props;
            if (tmp != null)
               i = tmp.Index(n);
            p = (int) i;
         }
         return p;
      }

      /// <summary>
      /// Takes the name of the n-th attribute of x and looks it up in the attribute table; n is
      /// passed to NthAttrName unchanged.
      /// </summary>
      public int GetXmlAttr(uint n, GXmlElement x)
      {
         int a = 0;
         if (x != null && x.XmlEle != null)
         {
            GSysString name = x.NthAttrName((int) n);
            uint i = 0;
            GIdxString tmp = _attrs;
            if (tmp != null)
               i = tmp.Index(name);
            a = (int) i;
         }
         return a;
      }

      private void Init()
      {
         _attrs = null;
         _props = null;
         _nattrs = 0;
         _nprops = 0;
      }
   }

   public abstract class GBaseRect : GXmlImExport, IComparable
   {
      /// <summary>
      /// Shared by all rectangle types; its property names are the IdProp member names in value
      /// order, PIdX to PIdHeight.
      /// </summary>
      static protected GXmlEnumProps _Props;

      protected enum IdProp
      {
         PIdX = 0,
         PIdY = 1,
         PIdWidth = 2,
         PIdHeight = 3
      };

      static GBaseRect()
      {
         _Props = new GXmlEnumProps();
         _Props.Props = Enum.GetNames(typeof(IdProp));
      }

      public abstract int CompareTo(object obj);

   }

   public partial class GRect : GBaseRect
   {
      private System.Drawing.Rectangle _Rect;

      /// <summary>
      /// The XML state is applied after rc is stored, so values read from xml override those in rc.
      /// </summary>
      public GRect(System.Drawing.Rectangle rc, GXmlElement xml)
         : base()
      {
         _Rect = rc;
         ExecStateFromXmlDoc(xml);
      }

      public GRect(System.Drawing.Rectangle rc)
         : base()
      {
         _Rect = rc;
      }

      public virtual System.Drawing.Rectangle Rect
      {
         get { return _Rect; }
      }

      public virtual int X
      {
         get { return _Rect.X; }
         set { _Rect.X = value; }
      }

      public virtual int Y
      {
         get { return _Rect.Y; }
         set { _Rect.Y = value; }
      }

      public virtual int Width
      {
         get { return _Rect.Width; }
         set { _Rect.Width = value; }
      }
      public virtual int Height
      {
         get { return _Rect.Height; }
         set { _Rect.Height = value; }
      }

      /// <summary>
      /// Orders by X, then by Y. Size is ignored, so rectangles at the same location compare equal.
      /// Example: (3,5) against (3,2) has equal X and a Y difference of 3, giving 1. obj must be a
      /// GRect, because the cast result is used without a null check.
      /// </summary>
      public override int CompareTo(object obj)
      {
         GRect xpos;
         int c = 0;
         xpos = obj as GRect;
         if ((X-xpos.X) != 0 || (Y-xpos.Y) != 0)
         {
            if ((X-xpos.X) > 0)
               c = 1;
            else if ((X-xpos.X) < 0)
               c = -1;
            else if ((Y-xpos.Y) > 0)
               c = 1;
            else if ((Y-xpos.Y) < 0)
               c = -1;
         }
         return c;
      }

      //IXmlImEx

      public override void StateFromXmlDoc(GXmlElement inxml)
      {
         ExecStateFromXmlDoc(inxml);
      }

      public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
      {
         ExecStateToXmlDoc(inxml, fmt);
      }

      /// <summary>
      /// Writes each rectangle value into the existing child element named for it. Children with
      /// other names are left alone and missing children are not created. Child indices start at 1
      /// and run up to Childs.
      /// </summary>
      protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
      {
         XmlElement xele;
         GXmlElement xml;
         uint i;
         int ce;
         if (inxml == null)
            ce = 0;
         else
            ce = inxml.Childs;
         for (i = 1; i <= ce; i++)
         {
            xele = inxml.NthXmlEle(i);
            xml = null;
            if (xele != null)
               xml = new GXmlElement(xele);
            else
               continue;
            // A null child would map to 0, which is PIdX, so it is skipped before the switch.
            switch (_Props.GetXmlProp(xml))
            {
               case (int) IdProp.PIdX:
                  xml.FmtInTxtVal(fmt, _Rect.X);
                  break;
               case (int) IdProp.PIdY:
                  xml.FmtInTxtVal(fmt, _Rect.Y);
                  break;
               case (int) IdProp.PIdWidth:
                  xml.FmtInTxtVal(fmt, _Rect.Width);
                  break;
               case (int) IdProp.PIdHeight:
                  xml.FmtInTxtVal(fmt, _Rect.Height);
                  break;
            }
         }
      }
   }
}

//...................................   GRevArrow

//  A rubber arrow to tell what you will see by dropping ...

public class GRevArrow
{
   System.Windows.Forms.Control _c;
   /// <summary>
   /// The tip is kept in screen coordinates, as ControlPaint's reversible drawing requires.
   /// </summary>
   System.Drawing.Point _Tip;
   /// <summary>
   /// True while the arrow is on screen; drawing again at the same place would erase it.
   /// </summary>
   bool _drawn;

   public GRevArrow(System.Windows.Forms.Control c)
   {

      _c = c;       // refrence to curr display screen
      _drawn = false;   // just to remember drwn in this Instance
   }

   /// <summary>
   /// The shaft runs 20 pixels to the right of the tip and the barbs sit 5 to the right and 3
   /// pixels above and below, so the arrow points left.
   /// </summary>
   public virtual System.Drawing.Point End
   {
      get 
      {
         System.Drawing.Point tmp = _Tip;
         tmp.X += 20; // full size
         return tmp;  
      }
   }
   public virtual System.Drawing.Point UpperBarb
   {
      get 
      {
         System.Drawing.Point tmp = _Tip;
         tmp.X += 5;
         tmp.Y += 3;
         return tmp;  
      }
   }
   public virtual System.Drawing.Point LowerBarb
   {
      get 
      {
         System.Drawing.Point tmp = _Tip;
         tmp.X += 5;
         tmp.Y -= 3;
         return tmp;  
      }
   }

   /// <summary>
   /// Erases the arrow at its old place if it is shown, then draws it with its tip at mp, which is
   /// given in the control's client coordinates.
   /// </summary>
   public void DrawArrow(System.Drawing.Point mp)
   {
      SetOrig(mp);
      DrawRevArrow();
      _drawn = true;
   }

   /// <summary>
   /// Drawing again at the current tip erases the arrow; nothing happens when it is not shown.
   /// </summary>
   public void DrawArrow()   // erase arrow from current pos ...
   {
      if (_drawn)
      {
         _drawn = false;
         DrawRevArrow();
      }
   }
   /// <summary>
   /// Draws at mp without first erasing a previous arrow, so callers must erase it themselves or
   /// the old arrow stays on screen.
   /// </summary>
   public void PaintArrow(System.Drawing.Point mp)
   {
      System.Drawing.Point p;
      p = _c.PointToScreen(mp);
      _Tip = p;
      DrawRevArrow();
      _drawn = true;
   }

   // privates: 

   private void SetOrig(System.Drawing.Point mp)
   {
      System.Drawing.Point p;
      //  erase prev
      if (_drawn)
      {
         _drawn = false;   // drawn after this sequ
         DrawRevArrow();   // erase prev
      }
      //  new one
      p = _c.PointToScreen(mp);
      _Tip = p;
   }

   /// <summary>
   /// The control's background color lets ControlPaint pick a line color that contrasts with it.
   /// </summary>
   private void DrawRevArrow()
   {
      System.Drawing.Color c;
      c = _c.BackColor;
      System.Windows.Forms.ControlPaint.DrawReversibleLine(_Tip, End, c);
      c = _c.BackColor;
      System.Windows.Forms.ControlPaint.DrawReversibleLine(_Tip, UpperBarb, c);
      c = _c.BackColor;
      System.Windows.Forms.ControlPaint.DrawReversibleLine(_Tip, LowerBarb, c);
   }
}

//.....................................   GRevFrame

public class GRevFrame
{
   System.Windows.Forms.Control _c;
   /// <summary>
   /// Location is the drag origin, and Width and Height are the signed distance to the current
   /// point, so they may be negative.
   /// </summary>
   System.Drawing.Rectangle _Rect;
   bool _drawn;

   public GRevFrame(System.Windows.Forms.Control c)
   {
      _c = c;       // refrence to curr display screen
      _drawn = false;   // just to remember drwn in this Instance
   }

   public System.Windows.Forms.Control Control
   {
      get { return _c; }
   }

   /// <summary>
   /// Negative sizes count as valid; only a zero width or height, as after DrawBox(), makes the
   /// frame invalid.
   /// </summary>
   public virtual bool Valid
   {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
      get { return _Rect.Width!=0 && _Rect.Height!=0 ; }
   }

   /// <summary>
   /// Example: origin (100,50) dragged to (60,80) stores width -40 and height 30, and the box
   /// becomes X 60, Y 50, width 40, height 30.
   /// </summary>
   public System.Drawing.Rectangle GetBox()
   {
      System.Drawing.Rectangle tmp;
      tmp = _Rect;
      if (tmp.Width < 0)
      {  tmp.X += tmp.Width;
         tmp.Width = System.Math.Abs(tmp.Width);
      }
      if (tmp.Height < 0)
      {  tmp.Y += tmp.Height;
         tmp.Height = System.Math.Abs(tmp.Height);
      }
      return tmp;
   }

   /// <summary>
   /// Erases any shown frame and zeroes its size before moving the origin. smp must already be in
   /// screen coordinates, because no conversion happens here.
   /// </summary>
   public void SetOrig(System.Drawing.Point smp)
   {
      DrawBox();     // old frame to end
      _Rect.Location = smp;       // on point smp
   }

   /// <summary>
   /// Erases the previous frame, then stretches the frame from the origin to smp and draws it.
   /// </summary>
   public void DrawBox(System.Drawing.Point smp)
   {
      System.Drawing.Color c;
      if (_drawn)
      {
         _drawn = false;   // drawn after this sequ
         c = _c.BackColor;
         System.Windows.Forms.ControlPaint.DrawReversibleFrame(
            _Rect,
            c,
            System.Windows.Forms.FrameStyle.Thick);
      }
      _drawn = true;
      _Rect.Width = smp.X - _Rect.Location.X;
      _Rect.Height = smp.Y - _Rect.Location.Y;
      c = _c.BackColor;
      System.Windows.Forms.ControlPaint.DrawReversibleFrame(
         _Rect,
         c,
         System.Windows.Forms.FrameStyle.Thick);
   }

   /// <summary>
   /// Erases the frame and zeroes its size, so Valid becomes false while the origin stays where it
   /// was.
   /// </summary>
   public void DrawBox()
   {
      System.Drawing.Color c;
      if (_drawn)
      {
         _drawn = false;   // drawn after this sequ
         c = _c.BackColor;
         System.Windows.Forms.ControlPaint.DrawReversibleFrame(
            _Rect,
            c,
            System.Windows.Forms.FrameStyle.Thick);
      }
      _Rect.Width = 0;
      _Rect.Height = 0;
   }

   // privates: 

   private void DrawFrame()
   {
      System.Drawing.Color c;
      c = _c.BackColor;
      System.Windows.Forms.ControlPaint.DrawReversibleFrame(
         _Rect, 
         c, 
         System.Windows.Forms.FrameStyle.Thick);
   }
}
