using System;
using System.Globalization;
using System.Runtime.InteropServices;
using DBs;
using GSys;

namespace Apl
{
    /// <summary>
    /// The half of GQDscData that stood in Q6 (GQMainUI.cs) and the GSysDscData members every data class
    /// shares: the kernel's descriptor data is read through the typed getters and setters.
    /// </summary>
    public abstract unsafe partial class GQDscData
    {
        private bool _IsReadOnly;

        /// <summary>
        /// The kernel's descriptor data of the object; null where the class keeps its data itself.
        /// </summary>
        public virtual KADscData* DscData { get { return null; } }

        /// <summary>
        /// XML source of the attribute list for the attributes panel; null when the type has none.
        /// </summary>
        public virtual string GetAttrListXml() { return null; }

        public virtual bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return _IsReadOnly; }
            [param: MarshalAs(UnmanagedType.U1)] set { _IsReadOnly = value; }
        }

        /// <summary>Numeric input only (no expressions) in the table cells.</summary>
        public virtual bool ParseNumOnly
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return false; }
            [param: MarshalAs(UnmanagedType.U1)] set { }
        }

        public virtual bool IsDirty { [return: MarshalAs(UnmanagedType.U1)] get { return false; } }

        public virtual bool IsClean { [return: MarshalAs(UnmanagedType.U1)] get { return !IsDirty; } }

        public virtual void Dispose() { GC.SuppressFinalize(this); }

        /// <summary>
        /// XML source of the attribute list of data type t, kept by the DB manager as "AttrList" + type.
        /// </summary>
        protected static string GetTypeAttrListXml(TypeId.QDaTy t)
        {
            return GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs("AttrList" + t);
        }

        public virtual void XmlXport(GXmlElement xml) { }

        public virtual void XmlImport(GXmlElement xml) { }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetNVal(int dsc, KString* ks) { return false; }

        /// <summary>The string value of a descriptor into ks; false when it has none.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetKSVal(int dsc, KString* ks)
        {
            GSysString v = GetGSVal(dsc);
            if (v == null || v.Value == null) return false;
            Module1.GToKString(v.Value, ks);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetNVal(int dsc, KStr* ks) { return false; }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool MustSaveIt() { return IsDirty && SaveDataEnabled && !IsReadOnly; }

        /// <summary>
        /// Field type of a descriptor: integer descriptors report UVal, real ones RVal, string ones LString.
        /// </summary>
        public virtual FldType GetFldType(int dsc)
        {
            if (IsDsc(dsc, NumOfInt(), GetNthIDsc)) return FldType.UVal;
            if (IsDsc(dsc, NumOfReal(), GetNthRDsc)) return FldType.RVal;
            return FldType.LString;
        }

        public virtual FldType XtdFldType(int dsc) { return GetFldType(dsc); }

        private static bool IsDsc(int dsc, uint count, Func<uint, int> nth)
        {
            for (uint n = 1; n <= count; n++)
                if (nth(n) == dsc) return true;
            return false;
        }

        public override uint DBA { get { return 0u; } }

        public override bool SaveDataEnabled { [return: MarshalAs(UnmanagedType.U1)] get { return !IsReadOnly; } }

        public override uint NumOfInt() { return 0u; }
        public override uint NumOfReal() { return 0u; }
        public override uint NumOfString() { return 0u; }
        public override int GetNthIDsc(uint n) { return 0; }
        public override int GetNthRDsc(uint n) { return 0; }
        public override int GetNthSDsc(uint n) { return 0; }
        public override int GetNthNDsc(uint n) { return 0; }

        public override GSysString GetGSVal(int dsc) { return null; }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetGSVal(int dsc, GSysString s) { return false; }
        public override GSysName GetNVal(int dsc) { return null; }
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SetNVal(int dsc, GSysName n) { return false; }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ShowInCell(int dsc) { return true; }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool AnyFldToValue(int dsc, double* val)
        {
            int i;
            if (GetIVal(dsc, &i)) { *val = i; return true; }
            return GetRVal(dsc, val);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ValueToAnyFld(int dsc, NumberFormat fmt, double val)
        {
            if (GetFldType(dsc) == FldType.UVal) return SetIVal(dsc, (int)Math.Round(val));
            return SetRVal(dsc, val);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool StringToAnyFld(int dsc, NumberFormat fmt, string s)
        {
            if (GetFldType(dsc) == FldType.LString) return SetGSVal(dsc, new GSysString(s));
            double v;
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return false;
            return ValueToAnyFld(dsc, fmt, v);
        }

        public override GSysString ToString(int dsc) { return ToString(dsc, null); }

        public override GSysString ToString(int dsc, NumberFormat fmt)
        {
            double v;
            switch (GetFldType(dsc))
            {
                case FldType.LString: return GetGSVal(dsc);
                case FldType.UVal: int i; return GetIVal(dsc, &i) ? new GSysString(i.ToString(CultureInfo.InvariantCulture)) : null;
                default: return GetRVal(dsc, &v) ? new GSysString(v.ToString(CultureInfo.InvariantCulture)) : null;
            }
        }

        public override GSysString ToNameId(int dsc, NumberFormat fmt) { return ToString(dsc, fmt); }
    }
}
