/*
 * Wraps a float System.Drawing.PointF with coordinate access, its distance from the origin,
 * tolerance-based ordering and XML state exchange. State goes through child elements matched by
 * name in GBasePoint's _Props table, and the constructor reads state from the given element after
 * storing the point.
 */
using System;

namespace GSys
{
    public partial class GPointF : GBasePoint
    {
        private System.Drawing.PointF _Point;
        public GPointF(System.Drawing.PointF pt, GXmlElement xml) 
        { 
            _Point = pt;
            ExecStateFromXmlDoc(xml);
        }
        public virtual float X 
        {
            get { return _Point.X; }
            set { _Point.X = value; }
        }
        public virtual float Y 
        {
            get { return _Point.Y; }
            set { _Point.Y = value; }
        }
        /// <summary>
        /// Squares in double precision, so (3,4) gives sqrt(9 + 16) = 5.
        /// </summary>
        public double Magnitude()
        {
            return Math.Sqrt((double)Y*Y + (double)X*X);
        }

        /// <summary>
        /// Coordinates within PointTolerance of each other count as equal, so near points compare as 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            GPointF p;
            int iget = 0;
            p = obj as GPointF;
            if ( System.Math.Abs(X - p.X) > Module1.PointTolerance  ||  
                System.Math.Abs(Y - p.Y) > Module1.PointTolerance )
            {
               // Once either coordinate differs by more than the tolerance, X decides when its
               // difference exceeds the tolerance in either direction; otherwise Y decides.
               if ( X - p.X > Module1.PointTolerance )  iget = 1;
               else if ( X - p.X < -Module1.PointTolerance )  iget = -1;
               else if ( Y - p.Y > Module1.PointTolerance )  iget = 1;
               else if ( Y - p.Y < -Module1.PointTolerance )  iget = -1;
            }
            return iget;
        }
        public override void StateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }
        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }
        /// <summary>
        /// Writes X and Y only into matching children that already exist; no elements are added,
        /// and a null element writes nothing.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gx;
            uint i;
            int cnt = (inxml == null) ? 0 : inxml.Childs;

            for (i = 1; i <= (uint)cnt; i++)
            {
                System.Xml.XmlElement ex = inxml.NthXmlEle(i);
                gx = null;
                if (ex != null)
                    gx = new GXmlElement(ex);
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdX: gx.FmtInTxtVal(fmt, _Point.X); break;
                    case (int)IdProp.PIdY: gx.FmtInTxtVal(fmt, _Point.Y); break;
                }
            }
        }
    }
}
