/*
 * A circular tolerance-band segment that adds a Radius, 50 by default, to the base end point. The
 * Rad column of the indexer and NthValString return it, and Equal copies it.
 */
using System;

namespace Apl
{
    public class GQTolBandSegCir2PR : GQTolBandSeg
    {

        private double _Radius;

        public GQTolBandSegCir2PR()
        {
            _Radius = 50f;
        }

        public Double Radius
        {
            get { return (this._Radius); }
            set { this._Radius = value; }
        }

        /// <summary>
        /// Rad returns Radius here where the base indexer would give 0; other columns go to the
        /// base.
        /// </summary>
        public override Double this[TypCol n]
        {
            get
            {
                Double val;

                if (n == TypCol.Rad)
                {
                    val = this._Radius;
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
                return "Cir2PR";
            }
        }





        public override GQTolBandSeg.SgType SegType
        {
            get
            {
                return GQTolBandSeg.SgType.Cir2PR;
            }
        }



        /// <summary>
        /// Only columns the base rejects reach the Rad check. Rad gives the formatted Radius with
        /// *ok true; any other column keeps "&lt;NA&gt;" and *ok false.
        /// </summary>
        public override unsafe string NthValString(GQTolBandSeg.TypCol n, bool* ok)
        {
            string s = base.NthValString(n, ok);
            if (!*ok)
            {
                *ok = (n == GQTolBandSeg.TypCol.Rad);
                if (*ok)
                {
                    double v = this._Radius;
                    s = FormatVal(v);
                }
            }
            return s;
        }


        public override void Equal(GQTolBandSeg b)
        {
            this.P2X = b.P2X;
            this.P2Y = b.P2Y;
            // A source of a different segment type supplies only the end point and leaves this
            // Radius as it was.
            GQTolBandSegCir2PR bsg = b as GQTolBandSegCir2PR;
            if (bsg != null) this._Radius = bsg._Radius;
        }

        private void InitInst()
        {
            _Radius = 50d;
        }
    }



}
