/*
 * Holds active tolerance, warning and deviation settings for a GKQDBUVS record and turns them into
 * limits on a native colour table. The oTol, uTol and freq setters update a cached field and also
 * write the record through SetRVal, while their getters read only the cache. RefreshDevFromAct
 * raises a refresh flag, IsToRefresh reports it and RefreshDone clears it. A static table maps
 * LTF-prefixed names to ActiveTextFlags.
 */
using System;
using Apl;
using DBs;
using GCad;
using GSys;
using K = Module1;
using OCAS;
using static GCad.Cad.DbConstants;
using static GCad.GCadAcno2dData;

namespace GCad
{
    public unsafe partial class GCadAcno2dData : GKQDBUVS
    {
        #region Static Data Table

        public enum ActiveTextFlags {
            LTFnone = -1,
            LTFoTol = 0,
            LTFuTol,
            LTFmax
        };

        private static GEnumProp _ActiveTextFlags;

        /// <summary>
        /// A non-negative result is used as a position in Enum.GetValues, which orders members by
        /// unsigned value just like the Enum.GetNames list in Props, so the two line up: oTol,
        /// uTol, max, then none, because -1 sorts last as unsigned. Index 3 therefore gives
        /// LTFnone, and a negative result is cast straight to the enum, so -1 also gives LTFnone.
        /// </summary>
        private static ActiveTextFlags ActiveTextFlag(GSysString s) {
            int i = (int)_ActiveTextFlags.GetPropA(s);
            return i >= 0 ? (ActiveTextFlags)Enum.GetValues(typeof(ActiveTextFlags)).GetValue(i) : (ActiveTextFlags)i;
        }

        private static void InitStatic()
        {
            _ActiveTextFlags = new GEnumProp();
            _ActiveTextFlags.Prefix = "LTF";
            _ActiveTextFlags.Props = Enum.GetNames(typeof(ActiveTextFlags));
        }

        /// <summary>
        /// Running InitStatic from the static constructor fills the name table before any instance
        /// or static member is used.
        /// </summary>
        static GCadAcno2dData() { InitStatic();  }

        #endregion Static Data Table

        public GCadAcno2dData(KQName* n) : base(n)
        {
            var isOk = false;
            try {
                InitInMemory();
                InitInst();
                isOk = true;
            }
            finally {
                // This calls the base implementation directly, bypassing this class's override, so
                // DisposeInst is not run for an instance whose setup failed.
                if (!isOk) base.Dispose(true);
            }
        }

        public bool IsToRefresh() { return _refreshDevAct; }

        #region Public Access Methods

        public virtual double oTol {
            set { _ActiveoTol = value; SetRVal(24868, value);}
            get { return _ActiveoTol; }
        }

        public virtual double uTol {
            set { _ActiveuTol = value; SetRVal(25124,value); }
            get { return _ActiveuTol; }
        }
        
        public virtual int freq {
            set { _ActiveFreq = value; SetRVal(26148,value); }
            get { return _ActiveFreq; }
        }

        public virtual int magni { get { return _ActiveMagni; } }
        public virtual int warn { get { return _ActiveWarn; } }

        public virtual bool SPK { get { return _ActiveSPK; } }
        public virtual bool SPC { get { return _ActiveSPC; } }
        public virtual ActiveTextFlags TxtFlag
        {
            get { return _ActiveTextFlag; }
        }
        
        public void SetTxtFlag(int f) { _ActiveTextFlag = (ActiveTextFlags)f; }

        public virtual bool cnctSpik { get { return SPC; } }

        /// <summary>
        /// True only when both SPK and SPC are false.
        /// </summary>
        public virtual bool noDev { get { return (!SPK && !SPC)? true: false; } }

        public virtual bool noCLP { get { return _noCLP; } set { _noCLP = value; } }

        public virtual string ClrNam 
        {
            get
            {
                // Reads a char pointer stored 28 bytes into the object at _DevColorXml and copies
                // the null-terminated text into a new managed string.
                return new string(*(char**)((byte*)(_DevColorXml) + 28));
            }
        }

        public virtual KQName* EleNamAct 
        { 
            get { return _EleAct; }
        }

        public virtual KQName* PrbNam
        {
            get { return _Prb; }
        }

        public virtual KOCColorTable* ColorTbl
        {
            get { return _DevColorTbl; }
        }

        public void UpdateColorTable()
        {
            {
                double val;
                val = 0.0; K.ColorTableSetLimit(ColorTbl, (uint)ColorMap.ERR, val);
            }
            {
                double val, val2;
                val2 = _ActiveoTol; K.ColorTableSetLimit(ColorTbl, (uint)ColorMap.OTol, val2);
                val = _ActiveuTol; K.ColorTableSetLimit(ColorTbl, (uint)ColorMap.UTol, val);

                // _ActiveWarn acts as a percentage of each tolerance: warn 80 with oTol 0.5 sets
                // the OWarn limit to 80 * 0.5 / 100 = 0.4.
                val = _ActiveWarn * _ActiveoTol / 100.0; K.ColorTableSetLimit(ColorTbl, (uint)ColorMap.OWarn, val);
                val = _ActiveWarn * _ActiveuTol / 100.0; K.ColorTableSetLimit(ColorTbl, (uint)ColorMap.UWarn, val);
            }

            {
                K.bhmb(ColorTbl);
                K.bhmc(ColorTbl);
            }
        }
        #endregion

        public void RefreshDevFromAct() { _refreshDevAct = true;}
        public void RefreshDone() { _refreshDevAct = false;}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeInst();
                }
                finally { 
                    // Because it sits in finally, the base cleanup still runs when DisposeInst
                    // throws.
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
