/*
 * Holds a float rectangle plus an angle Phi, built from an unmanaged KSimpleBox pointer. It offers
 * accessors for the origin, the size and each single value, ordering by origin, and XML output.
 * ExecStateToXmlDoc writes X, Y, Width and Height into existing children matched by name through
 * the _Props table inherited from GBaseRect; Phi is not written to XML.
 */
using System;

namespace GSys
{
    public partial class GRectF : GBaseRect
    {
        private System.Drawing.RectangleF _Rect;
        private float _phi;
        /// <summary>
        /// The caller must pass a valid box pointer. Its fields are copied once by FromBox, and the
        /// pointer is not kept.
        /// </summary>
        public unsafe GRectF(KSimpleBox* box)
        {
            FromBox(box);
        }

        /// <summary>
        /// Returns a new PointF built from the stored values. Setting it changes only X and Y and
        /// leaves width and height as they were.
        /// </summary>
        public virtual System.Drawing.PointF Orig
        {
            get { return new System.Drawing.PointF(_Rect.X, _Rect.Y); }
            set 
            {
                _Rect.X = value.X;
                _Rect.Y = value.Y;
            }
        }
        /// <summary>
        /// Returns a new SizeF. Setting it changes only width and height and leaves the origin as
        /// it was.
        /// </summary>
        public virtual System.Drawing.SizeF Size
        {
            get { return new System.Drawing.SizeF(_Rect.Width, _Rect.Height); }
            set
            {
                _Rect.Width = value.Width;
                _Rect.Height = value.Height;
            }
        }
        public virtual float X
        {
            get { return _Rect.X; }
            set { _Rect.X = value; }
        }
        public virtual float Y
        {
            get { return _Rect.Y; }
            set { _Rect.Y = value; }
        }
        public virtual float W
        {
            get { return _Rect.Width; }
            set { _Rect.Width = value; }
        }
        public virtual float H
        {
            get { return _Rect.Height; }
            set { _Rect.Height = value; }
        }
        public virtual float Phi
        {
            get { return _phi; }
            set { _phi = value; }
        }
        public void SetSize(float w, float h)
        {
            W = w;
            H = h;
        }
        public void SetRect(float x0, float y0, float w, float h)
        {
            X = x0;
            Y = y0;
            W = w;
            H = h;
        }
        public void SetOrig(float x0, float y0)
        {
            X = x0;
            Y = y0;
        }

        /// <summary>
        /// Orders by origin only, X then Y, within RectTolerance; size and Phi are ignored, so
        /// rectangles with the same origin compare as 0.
        /// </summary>
        public override int CompareTo(object obj)
        {
            GRectF r;
            int iget = 0;
            r = obj as GRectF;
            if ( Math.Abs(this.X - r.X) > Module1.RectTolerance  ||  
                Math.Abs(this.Y - r.Y) > Module1.RectTolerance )
            {
               if ( this.X - r.X > Module1.RectTolerance )  iget = 1;
               else if ( this.X - r.X < -Module1.RectTolerance )  iget = -1;
               else if ( this.Y - r.Y > Module1.RectTolerance )  iget = 1;
               else if ( this.Y - r.Y < -Module1.RectTolerance )  iget = -1;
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
        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            GXmlElement gx;
            uint i;

            // The bound is evaluated again on every pass. A null element counts as 0 children and
            // skips the loop.
            for (i=1; i <= ((inxml == null)?0:inxml.Childs); i++)
            {
                System.Xml.XmlElement ex = inxml.NthXmlEle(i);
                gx = null;
                if (ex != null) gx = new GXmlElement(ex);
                switch (_Props.GetXmlProp(gx))
                {
                    case (int)IdProp.PIdX: gx.FmtInTxtVal(fmt, _Rect.X); break;
                    case (int)IdProp.PIdY: gx.FmtInTxtVal(fmt, _Rect.Y); break;
                    case (int)IdProp.PIdWidth: gx.FmtInTxtVal(fmt, _Rect.Width); break;
                    case (int)IdProp.PIdHeight: gx.FmtInTxtVal(fmt, _Rect.Height); break;
                }
            }
        }

        /// <summary>
        /// Takes x0 and y0 as the origin and xl and yl as width and height, casting each to float,
        /// and copies phi into _phi.
        /// </summary>
        private unsafe void FromBox(KSimpleBox* box)
        {
            System.Drawing.RectangleF r = new System.Drawing.RectangleF((float)box->x0, 
                                         (float)box->y0, (float)box->xl, (float)box->yl);

            _Rect = r;
            _phi = (float)box->phi;
        }
    }
}
