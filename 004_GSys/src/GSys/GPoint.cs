/*
 * Wraps an integer System.Drawing.Point with X and Y access, ordering and XML state exchange.
 * Values written to XML go only into child elements the element already has, matched by name
 * through the _Props table set up in GBasePoint. The constructor that takes an element reads state
 * from it right after storing the point.
 */
using System;

namespace GSys
{
    public partial class GPoint : GBasePoint
    {
        private System.Drawing.Point _Point;
        public GPoint(System.Drawing.Point pt, GXmlElement xml)
        {
            _Point = pt;
            ExecStateFromXmlDoc(xml);
        }
        public GPoint(System.Drawing.Point pt)
        {
            _Point = pt;
        }
        /// <summary>
        /// Point is a struct, so the getter returns a copy and changes made to it do not reach
        /// _Point; use X and Y to modify the stored value.
        /// </summary>
        public virtual System.Drawing.Point Point
        {
            get { return _Point; }
        }
        public virtual int X 
        {
            get { return _Point.X; }
            set { _Point.X = value; }
        }
        public virtual int Y 
        {
            get { return _Point.Y; }
            set { _Point.Y = value; }
        }
        /// <summary>
        /// Orders by X first, then Y. For example, (3,5) against (3,2) has equal X and a Y
        /// difference of 3, so the result is 1. Identical points give 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            GPoint p;
            int iget = 0;
            p = obj as GPoint;
            if (Math.Abs(this.X - p.X) > 0  ||  Math.Abs(this.Y - p.Y) > 0)
            {
                if ( this.X - p.X > 0 )  iget = 1;
                else if ( this.X - p.X < 0 )  iget = -1;
                else if ( this.Y - p.Y > 0 )  iget = 1;
                else if ( this.Y - p.Y < 0 )  iget = -1;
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
        /// Fills existing child elements named X or Y with the formatted coordinate. It creates no
        /// elements, and children with other names are left unchanged. A null element gives a count
        /// of 0 and writes nothing.
        /// </summary>
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gx;
            uint i;
            int cnt = (inxml == null) ? 0 : inxml.Childs;

            for (i=1;   i <= (uint)cnt;   i++)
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
