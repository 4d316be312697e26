/*
 * Abstract segment of a tolerance band, kept in a doubly linked chain in which each segment stores
 * only its own end point P2. A segment's start point P1 is read from its predecessor's P2 and P3
 * from its successor's P2, so changing one end point also changes its neighbours' geometry; a
 * missing neighbour reads as 0. CreateSeg maps a segment type to a concrete subclass, and Clone
 * uses it together with Equal to copy a segment's values without its links. The TypCol indexer and
 * NthValString give column-style access, which subclasses extend with their own value.
 */
using GSys;
using System;
using Calveto;

namespace Apl
{
    public abstract partial class GQTolBandSeg
    {
        /// <summary>
        /// These numeric values are returned through the Typ column, so renumbering changes what
        /// that column reads.
        /// </summary>
        public enum SgType
        {
            None = 0,
            Line = 1,
            Cir2PH = 2,
            Cir2PR = 3,
            Cir3P = 4,
            Par2PH = 5,
            Par2PS = 6,
            Par3P = 7,
        }
        /// <summary>
        /// Column selectors: the base indexer answers Pos, Cor and Typ, and NthValString answers
        /// only Pos and Cor.
        /// </summary>
        public enum TypCol
        {
            None = 0,
            Pos = 1,
            Cor = 2,
            Rad = 3,
            Smt = 4,
            Typ = 5,
        }

        private GQTolBandSeg _Prev;
        private GQTolBandSeg _Succ;
        private Double _P2X;
        private Double _P2Y;
        public GQTolBandSeg()
        {
            this._Prev = null;
            this._Succ = null;
        }

        public abstract string Text
        {
            get;
        }

        public abstract SgType SegType
        {
            get;
        }

        /// <summary>
        /// None, and any value without its own case, falls to the default branch and yields a Line
        /// segment.
        /// </summary>
        public static GQTolBandSeg CreateSeg(SgType sgt)
        {

            GQTolBandSeg s;
            switch (sgt)
            {

                case SgType.Cir2PH:

                    s = new GQTolBandSegCir2PH();

                    break;

                case SgType.Cir2PR:

                    s = new GQTolBandSegCir2PR();

                    break;

                case SgType.Cir3P:

                    s = new GQTolBandSegCir3P();

                    break;

                case SgType.Par2PH:

                    s = new GQTolBandSegPar2PH();

                    break;

                case SgType.Par2PS:

                    s = new GQTolBandSegPar2PS();

                    break;

                case SgType.Par3P:

                    s = new GQTolBandSegPar3P();

                    break;

                default:

                    s = new GQTolBandSegLine();

                    break;
            }

            return (s);

        }

        public GQTolBandSeg Prev
        {
            get { return (this._Prev); }
            set { this._Prev = value; }
        }

        public GQTolBandSeg Succ
        {
            get { return (this._Succ); }
            set { this._Succ = value; }
        }

        /// <summary>
        /// IndexerName exposes the indexer as Val to other .NET languages; a column without a case
        /// here, such as Rad, reads as 0.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Val")]
        public virtual Double this[TypCol n]
        {
            get
            {
                Double val = 0;
                switch (n)
                {
                    case TypCol.Pos:

                        val = this._P2X;

                        break;

                    case TypCol.Cor:

                        val = this._P2Y;

                        break;

                    case TypCol.Typ:

                        val = (Double)this.SegType;

                        break;
                }

                return (val);

            }
        }

        /// <summary>
        /// True for every segment except the first in a chain; it is virtual, so a subclass can
        /// replace the rule.
        /// </summary>
        public virtual Boolean Ok
        {

            get { return (this._Prev != null); }
        }

        public Boolean First
        {

            get { return (this._Prev == null); }
        }

        public Boolean Last
        {

            get
            {

                return (this._Succ == null);

            }
        }

        public Boolean NotAtEnd
        {

            get
            {

                return ((this._Prev != null) && (this._Succ != null));

            }
        }

        /// <summary>
        /// The start point is the predecessor's end point; with no Prev, P1X and P1Y both read 0.
        /// </summary>
        public virtual Double P1X
        {

            get
            {

                Double v = 0;

                GQTolBandSeg e = this._Prev;

                if (e != null)
                {

                    v = e._P2X;

                }

                return (v);

            }
        }

        public virtual Double P1Y
        {

            get
            {

                Double v = 0;

                GQTolBandSeg e = this._Prev;

                if (e != null)
                {

                    v = e._P2Y;

                }

                return (v);

            }
        }

        public Double P2X
        {

            get
            {

                return (this._P2X);

            }

            set
            {

                this._P2X = value;

            }
        }

        public Double P2Y
        {

            get
            {

                return (this._P2Y);

            }

            set
            {

                this._P2Y = value;

            }
        }

        /// <summary>
        /// P3 is the successor's end point; for the last segment it reads as (0, 0).
        /// </summary>
        public virtual Double P3X
        {

            get
            {

                Double v = 0;

                GQTolBandSeg e = this._Succ;

                if (e != null)
                {

                    v = e._P2X;

                }

                return (v);

            }
        }

        public virtual Double P3Y
        {

            get
            {

                Double v = 0;

                GQTolBandSeg e = this._Succ;

                if (e != null)
                {

                    v = e._P2Y;

                }

                return (v);

            }
        }

        /// <summary>
        /// Slope from P1 to P2: with P1 = (1, 2) and P2 = (3, 6), dx = 2 and the slope is (6 - 2) /
        /// 2 = 2. A first segment, or a vertical step where dx = 0, gives 0 instead of dividing.
        /// </summary>
        public virtual Double SteigL
        {

            get
            {

                Double st = 0;

                if (this._Prev != null)
                {

                    Double dx = this._P2X - P1X;

                    if (System.Math.Abs(dx) > 0)
                    {

                        st = (this._P2Y - P1Y) / dx;

                    }
                }

                return (st);
            }
        }

        public virtual Double SteigR
        {

            get
            {

                return this.SteigL;

            }
        }

        /// <summary>
        /// Writes P2 to all four outputs without checks, so every pointer must point to a writable
        /// double.
        /// </summary>
        public virtual unsafe void GetM1M2(Double* xm1, Double* xm2, Double* ym1, Double* ym2)
        {

            *xm1 = this._P2X;

            *xm2 = this._P2X;

            *ym1 = this._P2Y;

            *ym2 = this._P2Y;

        }

        /// <summary>
        /// Copies only the end point; Prev and Succ are left untouched.
        /// </summary>
        public virtual void Equal(GQTolBandSeg b)
        {

            this._P2X = b._P2X;

            this._P2Y = b._P2Y;

        }

        public virtual String MakeButtonText()
        {

            return this.Text;
        }

        /// <summary>
        /// Draws a straight line from P1 to P2, so a segment without a predecessor is drawn from
        /// (0, 0).
        /// </summary>
        public virtual void PaintSeg(System.Drawing.Graphics gc, GSPLinPlot plot, System.Drawing.Pen pen)
        {

            Double y = this._P2Y;

            Double x = this._P2X;

            plot.DrawLine(gc, pen, this.P1X, this.P1Y, x, y);

        }

        /// <summary>
        /// Sets *ok to true for Pos and Cor and formats that coordinate. For any other column it
        /// sets *ok to false and returns "&lt;NA&gt;", and subclasses test that flag before
        /// formatting their own column.
        /// </summary>
        public virtual unsafe String NthValString(TypCol n, Boolean* ok)
        {

            *ok = true;

            String s;

            switch (n)
            {
                case TypCol.Pos:
                    s = FormatVal(this._P2X);
                    break;
                case TypCol.Cor:
                    s = FormatVal(this._P2Y);
                    break;
                default:
                    *ok = false;
                    s = "<NA>";
                    break;
            }

            return s;

        }

        /// <summary>
        /// The copy has the same concrete type and values but null links, so it counts as both
        /// First and Last until it is linked.
        /// </summary>
        public GQTolBandSeg Clone()
        {

            GQTolBandSeg b = CreateSeg(this.SegType);

            b.Equal(this);

            return (b);
        }

        private void InitInst()
        {
            this._Prev = null;
            this._Succ = null;
        }
    }



}
