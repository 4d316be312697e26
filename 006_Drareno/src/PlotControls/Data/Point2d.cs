/*
 * A tagged point with float x and y coordinates. Sorting uses CompareTo, which orders by x alone,
 * while equality and hashing come from PointBase and use only the tag.
 */
using System;
using System.Text;

namespace Drareno.PlotControls.Data
{
  public class Point2d : PointBase, IComparable
  {
    #region Private Members
    private float _x;
    private float _y;
    #endregion

    #region Constructors / Destructor
    internal Point2d(float x, float y)
      : base(0)
    {
      Set(x, y);
    }
    
    public Point2d(int tag, float x, float y)
      : base(tag)
    {
      Set(x, y);
    }
                                                
    /// <summary>
    /// The copy gets the same tag and coordinates but starts unselected, since SetPoint copies only
    /// X and Y; Copy behaves the same.
    /// </summary>
    public Point2d(Point2d orig)
      : base(orig.Tag)
    {
      SetPoint(orig);
    }
    #endregion

    #region Members
    public float X
    {
      get
      {
        return _x;
      }
      
      set
      {
        _x = value;
      }
    }

    public float Y
    {
      get
      {
        return _y;
      }
      
      set
      {
        _y = value;
      }
    }
    #endregion

    #region Methods
    public override void Set(object obj)
    {
      base.Set(obj);
      // A non-Point2d argument resets the coordinates to 0, 0 after the selection is copied.
      SetPoint(obj as Point2d);
    }
    
    private void SetPoint(Point2d pt)
    {
      if(null != pt) {
        X = pt.X;
        Y = pt.Y;
      } else {
        X = 0;
        Y = 0;
      }
    }
    
    public void Set(float x, float y)
    {
      X = x;
      Y = y;
    }
    
    public Point2d Copy()
    {
      return new Point2d(this);
    }

    public int CompareTo(object obj)
    {
      // Y is ignored, so points with equal x compare as 0; a non-Point2d argument throws
      // InvalidCastException.
      Point2d pt = (Point2d)obj;
      return _x.CompareTo(pt.X);
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append( (Selected) ? '*' : '[' );
      sb.Append("x=");
      sb.Append(Utils.Format(_x, 3));
      sb.Append("; y=");
      sb.Append(Utils.Format(_y, 3));
      sb.Append( (Selected) ? '*' : ']' );

      return sb.ToString();
    }
    #endregion
  }
}
