/*
 * A circular tolerance-band segment that adds a Height, 0.025 by default, to the base end point.
 * Height is read through the Rad column of the indexer and NthValString, and Equal copies it.
 */
using System;

namespace Apl
{
    public class GQTolBandSegCir2PH : GQTolBandSeg
    {

        private double _Height;

        public GQTolBandSegCir2PH()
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
                return "Cir2PH";
            }
        }



        public override GQTolBandSeg.SgType SegType
        {
            get { return GQTolBandSeg.SgType.Cir2PH; }
        }



        /// <summary>
        /// The base handles Pos and Cor; Rad is tried only when the base reports *ok false. Rad
        /// gives the formatted Height, and any other column keeps "&lt;NA&gt;" with *ok false.
        /// </summary>
        public override unsafe string NthValString(GQTolBandSeg.TypCol n, bool* ok)
        {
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
            // Height is copied only from another Cir2PH; from any other type this segment keeps
            // its own Height.
            GQTolBandSegCir2PH bsg = b as GQTolBandSegCir2PH;
            if (bsg != null) this._Height = bsg._Height;
        }

        private void InitInst()
        {
            _Height = 0.025;
        }
    }
}
