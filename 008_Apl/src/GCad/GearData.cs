/*
 * Declares three GKQDBUVS wrappers, GCadGearData, GCadScrCmpData and GCadSprocketData, that expose
 * a record's real values as double properties. Each constructor binds the name through the base
 * and then calls Load, disposing the object if Load throws. Every property reads and writes
 * directly through GetRVal and SetRVal with a fixed key and keeps no cached copy. The same key can
 * mean different things per class: 24868 is Tnbr, Lea and Tnbr in the three classes.
 */
#nullable disable warnings

using System.Drawing.Printing;
using Apl;
using DBs;
using GCad;
using GSys;

namespace GCad
{
    //that's GCadGearData.
    public partial class GCadGearData : GKQDBUVS
    {
        /// <summary>
        /// Load runs after the base constructor has bound the name; if it throws, this class's
        /// Dispose(true) releases the base before the exception propagates.
        /// </summary>
        public unsafe GCadGearData(KQName* n) : base(n)
        {
            var isOk = false;
            try {
                Load();
                isOk = true;
            }
            finally {
                if (!isOk) Dispose(true);
            }
        }

        void bitf()
        {
        }

        // Data access apis.

        public virtual double Tnbr { set { SetRVal(24868, value);} get { return GetRVal(24868);} }
        /// <summary>
        /// Each setter writes the record at once through SetRVal, so every assignment is its own
        /// call with no batching.
        /// </summary>
        public virtual double Modul { set { SetRVal(25124, value);} get { return GetRVal(25124);} }
        public virtual double Ndp { set { SetRVal(25380, value);} get { return GetRVal(25380);} }

        /// <summary>
        /// MBall and OldMBall use keys out of declaration order (28708 and 25636), so the key, not
        /// the position, ties a property to its value.
        /// </summary>
        public virtual double MBall { set { SetRVal(28708, value);} get { return GetRVal(28708);} }
        public virtual double OldMBall { set { SetRVal(25636, value);} get { return GetRVal(25636);} }

        public virtual double Beta { set { SetRVal(25892, value);} get { return GetRVal(25892);} }
        public virtual double Width { set { SetRVal(26148, value);} get { return GetRVal(26148);} }

        public virtual double AddModFac { set { SetRVal(26404, value);} get { return GetRVal(26404);} }
        public virtual double DTip { set { SetRVal(26660, value);} get { return GetRVal(26660);} }
        public virtual double DRoot { set { SetRVal(26916, value);} get { return GetRVal(26916);} }

        public virtual double ZUpface { set { SetRVal(27172, value);} get { return GetRVal(27172);} }

        /// <summary>
        /// AddMod (27428) and AddModFac (26404) are stored under separate keys.
        /// </summary>
        public virtual double AddMod { set { SetRVal(27428, value);} get { return GetRVal(27428);} }

        public virtual double DBall { set { SetRVal(27684, value);} get { return GetRVal(27684);} }

        public virtual double RTipArc { set { SetRVal(28196, value);} get { return GetRVal(28196);} }
        public virtual double RRootArc { set { SetRVal(28452, value);} get { return GetRVal(28452);} }

        public virtual double Tseg { set { SetRVal(29476, value);} get { return GetRVal(29476);} }

        protected override void Dispose(bool disposing)
        {
            // With nothing in the try, disposing goes straight to base.Dispose(true), and the
            // false path leaves all cleanup to the base.
            if (disposing)
            {
                try
                {
                }
                finally { 
                    base.Dispose(true);
                }
            }
            else
            {

                base.Dispose(false);
            }
        }
    }
}

namespace GCad
{
    //that's GCadScrCmpData.
    public partial class GCadScrCmpData : GKQDBUVS
    {
        /// <summary>
        /// Built the same way as GCadGearData: the base binds the name, then Load runs, and
        /// Dispose(true) is called if Load throws.
        /// </summary>
        public unsafe GCadScrCmpData(KQName* n) : base(n)
        {
            var isOk = false;
            try {
                Load();
                isOk = true;
            }
            finally {
                if (!isOk) Dispose(true);
            }
        }

        void bitn()
        {
        }

        // Data access apis.
        public virtual double Lea { set { SetRVal(24868, value);} get { return GetRVal(24868);} }
        public virtual double Pit { set { SetRVal(25124, value);} get { return GetRVal(25124);} }
        public virtual double Tdm { set { SetRVal(25380, value);} get { return GetRVal(25380);} }
        public virtual double Rdm { set { SetRVal(25636, value);} get { return GetRVal(25636);} }
        public virtual double Pdm { set { SetRVal(25892, value);} get { return GetRVal(25892);} }
        public virtual double Len { set { SetRVal(26148, value);} get { return GetRVal(26148);} }
        /// <summary>
        /// Keys jump from 26404 (D1l) to 27428 (D1z), and from 28196 (D2) to 28708 (D2l); no
        /// property here uses the keys in between.
        /// </summary>
        public virtual double D1l { set { SetRVal(26404, value);} get { return GetRVal(26404);} }
        public virtual double D1z { set { SetRVal(27428, value);} get { return GetRVal(27428);} }
        public virtual double D1 { set { SetRVal(27684, value);} get { return GetRVal(27684);} }
        public virtual double D2z { set { SetRVal(27940, value);} get { return GetRVal(27940);} }
        public virtual double D2 { set { SetRVal(28196, value);} get { return GetRVal(28196);} }
        public virtual double D2l { set { SetRVal(28708, value);} get { return GetRVal(28708);} }
        /// <summary>
        /// D1b and D2b take keys 28964 and 29220, after D2l, instead of sitting next to D1 and D2.
        /// </summary>
        public virtual double D1b { set { SetRVal(28964, value);} get { return GetRVal(28964);} }
        public virtual double D2b { set { SetRVal(29220, value);} get { return GetRVal(29220);} }
        public virtual double D1al { set { SetRVal(29476, value);} get { return GetRVal(29476);} }
        public virtual double D1a { set { SetRVal(29732, value);} get { return GetRVal(29732);} }
        public virtual double D2al { set { SetRVal(29988, value);} get { return GetRVal(29988);} }
        public virtual double D2a { set { SetRVal(30244, value);} get { return GetRVal(30244);} }

        protected override void Dispose(bool disposing)
        {
            // Disposing only forwards to the base, exactly as in GCadGearData.
            if (disposing)
            {
                try
                {
                }
                finally { 
                    base.Dispose(true);
                }
            }
            else
            {

                base.Dispose(false);
            }
        }
    }
}


namespace GCad
{
    //that's GCadSprocketData.
    public partial class GCadSprocketData : GKQDBUVS
    {
        /// <summary>
        /// Built the same way: base binding, then Load, with Dispose(true) if Load throws.
        /// </summary>
        public unsafe GCadSprocketData(KQName* n) : base(n)
        {
            var isOk = false;
            try {
                Load();
                isOk = true;
            }
            finally {
                if (!isOk) Dispose(true);
            }
        }

        void bitp()
        {
        }

        // Data access apis.
        public virtual double Tnbr { set { SetRVal(24868, value);} get { return GetRVal(24868);} }
        public virtual double DRoll { set { SetRVal(25124, value);} get { return GetRVal(25124);} }
        /// <summary>
        /// Key 25380 holds DRoot here but Ndp in GCadGearData, and 25636 holds DTip here but
        /// OldMBall there.
        /// </summary>
        public virtual double DRoot { set { SetRVal(25380, value);} get { return GetRVal(25380);} }
        public virtual double DTip { set { SetRVal(25636, value);} get { return GetRVal(25636);} }

        public virtual double Rad1 { set { SetRVal(25892, value);} get { return GetRVal(25892);} }
        public virtual double Chi { set { SetRVal(26148, value);} get { return GetRVal(26148);} }
        public virtual double Rad2 { set { SetRVal(26404, value);} get { return GetRVal(26404);} }
        public virtual double Gamma { set { SetRVal(26660, value);} get { return GetRVal(26660);} }
        /// <summary>
        /// ZUpface uses key 26916 here but 27172 in GCadGearData, where 26916 belongs to DRoot.
        /// </summary>
        public virtual double ZUpface { set { SetRVal(26916, value);} get { return GetRVal(26916);} }
        public virtual double ZLowface { set { SetRVal(27172, value);} get { return GetRVal(27172);} }
        public virtual double FaseC { set { SetRVal(27428, value);} get { return GetRVal(27428);} }

        public virtual double Rad3 { set { SetRVal(27684, value);} get { return GetRVal(27684);} }
        public virtual double Rad4 { set { SetRVal(27940, value);} get { return GetRVal(27940);} }
        public virtual double DShaft { set { SetRVal(28196, value);} get { return GetRVal(28196);} }
        public virtual double TAng { set { SetRVal(28452, value);} get { return GetRVal(28452);} }
        public virtual double ZMid { set { SetRVal(28708, value);} get { return GetRVal(28708);} }

        /// <summary>
        /// Width here uses key 29220, while Width in GCadGearData uses 26148.
        /// </summary>
        public virtual double TWdth { set { SetRVal(28964, value);} get { return GetRVal(28964);} }
        public virtual double Width { set { SetRVal(29220, value);} get { return GetRVal(29220);} }


        protected override void Dispose(bool disposing)
        {
            // Disposing forwards only to the base, since this class has no cleanup of its own.
            if (disposing)
            {
                try
                {
                }
                finally { 
                    base.Dispose(true);
                }
            }
            else
            {

                base.Dispose(false);
            }
        }
    }
}
