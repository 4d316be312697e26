/*
 * A tolerance-band segment with a Height, 0.025 by default, that is read through the Rad column
 * and copied by Equal between segments of this type. Its GetM1M2 shifts both x positions right by
 * Height instead of returning the end point.
 */
using System;

namespace Apl
{
    public class GQTolBandSegPar2PH : GQTolBandSeg
    {

        private double _Height;

        public GQTolBandSegPar2PH()
        {
            _Height = 0.025;
        }

        public Double Height
        {
            get { return (this._Height); }
            set { this._Height = value; }
        }

        public override Double this[TypCol n]
        {
            get
            {
                Double val;

                if (n == TypCol.Rad)
                {
                    val = this._Height;
                }
                else
                {

                    val = base[n];
                }


                return (val);
            }
        }


        public override string Text
        {
            get
            {
                return "Par2PH";
            }
        }




        public override GQTolBandSeg.SgType SegType
        {
            get { return GQTolBandSeg.SgType.Par2PH; }
        }



        public override unsafe string NthValString(GQTolBandSeg.TypCol n, bool* ok)
        {
            // Pos and Cor come from the base; Rad is formatted from Height only after the base has
            // set *ok to false.
            string s = base.NthValString(n, ok);
            if (!*ok)
            {
                *ok = (n == GQTolBandSeg.TypCol.Rad);
                if (*ok)
                {
                    double v = this._Height;
                    s = FormatVal(v);
                }
            }
            return s;
        }


        public override void Equal(GQTolBandSeg b)
        {
            this.P2X = b.P2X;
            this.P2Y = b.P2Y;
            GQTolBandSegPar2PH bsg = b as GQTolBandSegPar2PH;
            if (bsg != null) this._Height = bsg._Height;
        }


        /// <summary>
        /// The x outputs are P1X and P2X plus Height, and both y outputs are P2Y: with P1X = 1, P2X
        /// = 3, P2Y = 5 and Height 0.025 the outputs are 1.025, 3.025, 5 and 5. For a first segment
        /// P1X is 0, so xm1 equals Height.
        /// </summary>
        public override unsafe void GetM1M2(double* xm1, double* xm2, double* ym1, double* ym2)
        {
            double h = _Height;
            *xm1 = this.P1X + h;
            *xm2 = this.P2X + h;
            *ym1 = this.P2Y;
            *ym2 = this.P2Y;
        }

        private void InitInst()
        {
            _Height = 0.025;
        }
    }



}
