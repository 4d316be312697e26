/*
 * Describes how numbers and strings are laid out: width, precision and units, with an optional
 * parent to inherit from. Real width, precision and units count as unset at 0 or NoneUn and are
 * then taken from the parent chain, with precision capped at Module1.MaxPrecision. String width
 * and the Units property use only this object's own value. XML reading and writing pass through
 * StateFromXmlDoc and StateToXmlDoc to virtual hooks that are empty here. A static table maps unit
 * names to AllUnits values through Module1.UnitNames.
 */
using System;
using System.Runtime.InteropServices;

namespace GSys
{
    public partial class NumberFormat : GXmlImExport
    {
        private enum IdAttr
        {
            AIdName,
            AIdUnits,
            AIdAngleUnits,
            AIdIsAngle,
            AIdScaleFac,
            AIdFmtW,
            AIdFmtP,
            AIdFmtI,
            AIdLast
        }

        /// <summary>
        /// Positions in this table are cast straight to AllUnits, so Module1.UnitNames must list
        /// the units in AllUnits order.
        /// </summary>
        private static GIdxString _AllUnits;
        private AllUnits _Units;

        /// <summary>
        /// Built once from the IdAttr names.
        /// </summary>
        private static GEnumProp _Attrs;

        private GSysString _Name;

        private NumberFormat _Parent;

        private uint _StringWidth;

        private uint _IntegerWidth;

        private uint _RealWidth;

        private int _RealPrecision;

        public GSysString Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public NumberFormat Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }

        public uint StringWidth
        {
            get
            {
                return _StringWidth;
            }
            set
            {
                _StringWidth = value;
            }
        }

        public uint IntegerWidth
        {
            get
            {
                return _IntegerWidth;
            }
            set
            {
                _IntegerWidth = value;
            }
        }

        public uint RealWidth
        {
            get
            {
                return _RealWidth;
            }
            set
            {
                _RealWidth = value;
            }
        }

        public int RealPrecision
        {
            get
            {
                return _RealPrecision;
            }
            set
            {
                _RealPrecision = value;
            }
        }

        public bool ParentOk
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _Parent != null;
            }
        }

        /// <summary>
        /// Returns this object's own setting, which may be NoneUn even when a parent supplies
        /// units; NoUnits, Inch and the other checks use the inherited value.
        /// </summary>
        public AllUnits Units
        {
            get
            {
                return _Units;
            }
        }

        public bool NoUnits
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetUnits() == AllUnits.NoneUn;
            }
        }

        public bool Inch
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetUnits() == AllUnits.InchUn;
            }
        }

        public bool Metric
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetUnits() == AllUnits.MetUn;
            }
        }

        public bool Degree
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetUnits() == AllUnits.DegOfSexagUn;
            }
        }

        public bool Value
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return GetUnits() == AllUnits.NumberUn;
            }
        }

        public bool IsNoAngle
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return !IsAngle;
            }
        }

        public unsafe bool IsAngle
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                AllUnits units = GetUnits();
                Module1.GblUnits();
                bool result;
                // DegOfSexagUn counts as an angle in addition to the RadUn to DegOfDecUn range,
                // which is the only range that ParseAngleUnits accepts.
                if (units == AllUnits.DegOfSexagUn)
                {
                    result = true;
                    return result;
                }
                if (units >= AllUnits.RadUn && units <= AllUnits.DegOfDecUn)
                {
                    result = true;
                    return result;
                }
                result = false;
                return result;
            }
        }

        static NumberFormat()
        {
            InitStatic();
        }

        public void SetMetric()
        {
            // Sets this object only, but any format that inherits its units from this one through
            // Parent sees the change too.
            _Units = AllUnits.MetUn;
        }

        public void SetInch()
        {
            _Units = AllUnits.InchUn;
        }

        public string FormatR8(double v)
        {
            return FormatR8(v, false);
        }

        public string FormatR8(double v, AllUnits un)
        {
            return FormatR8(v, un, false);
        }

        public string FormatR8(double v, [MarshalAs(UnmanagedType.U1)] bool b)
        {
            // Units come from GetUnits, so an unset format uses its parent's units; the
            // three-argument overload does the formatting.
            return FormatR8(v, GetUnits(), b);
        }

        public string FormatS(string s)
        {
            string result = null;
            uint length;
            // Width 0 returns s unchanged; otherwise s is padded with spaces or cut to the width.
            // For example, width 5 turns "ab" into "ab   " and "abcdefg" into "abcde". String
            // width is not inherited.
            if (_StringWidth <= 0u)
            {
                result = s;
            }
            else
            {
                length = (uint)s.Length;
                if (length == _StringWidth)
                {
                    result = s;
                }
                else if (length < _StringWidth)
                {
                    result = s.PadRight((int)_StringWidth, ' ');
                }
                else
                {
                    result = s.Substring(0, (int)_StringWidth);
                }
            }
            return result;
        }

        public static AllUnits ParseUnits(GSysString us)
        {
            return (AllUnits)_AllUnits.Index(us);
        }

        public static AllUnits ParseAngleUnits(GSysString us)
        {
            AllUnits allUnits = (AllUnits)_AllUnits.Index(us);
            // Anything outside RadUn to DegOfDecUn becomes NoneUn.
            if (allUnits < AllUnits.RadUn || allUnits > AllUnits.DegOfDecUn)
            {
                allUnits = AllUnits.NoneUn;
            }
            return allUnits;
        }

        public static string UnitsToString(AllUnits u)
        {
            // Inverse of ParseUnits: the value is used as the table position.
            return _AllUnits.NameSAt((int)u);
        }

        public static string FldTypeToString(int t)
        {
            return GSysDscData.i4TypeToString(t);
        }

        public override void StateFromXmlDoc(GXmlElement inxml)
        {
            ExecStateFromXmlDoc(inxml);
        }

        public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            ExecStateToXmlDoc(inxml, fmt);
        }

        private void CreateFromXml(GXmlElement inxmle)
        {
            // Defaults are set first, so values read from XML overwrite them.
            InitInst();
            ExecStateFromXmlDoc(inxmle);
        }

        private unsafe void InitInst()
        {
            _Name = null;
            _Parent = null;
            _Units = AllUnits.NoneUn;
            _IntegerWidth = 0u;
            _RealWidth = 0u;
            Module1.GblUnits();
            // Precision starts at the maximum, not 0, so GetP only falls back to the parent once
            // RealPrecision is set to 0.
            _RealPrecision = (int)Module1.MaxPrecision;
        }

        /// <summary>
        /// A width of 0 means unset and is taken from the parent, recursively, giving 0 when no
        /// ancestor sets one. The chain must not loop, or this recursion never ends.
        /// </summary>
        private uint GetW()
        {
            uint width = _RealWidth;
            if (width == 0u && _Parent != null)
            {
                width = _Parent.GetW();
            }
            return width;
        }

        private unsafe int GetP()
        {
            int precision = _RealPrecision;
            if (precision == 0 && _Parent != null)
            {
                precision = _Parent.GetP();
            }
            Module1.GblUnits();
            int result;
            // Taking MaxPrecision as 6 for example, own 0 with parent 4 gives 4, and own 9 gives
            // 6; a negative precision passes through unchanged.
            if (precision < (int)Module1.MaxPrecision)
            {
                result = precision;
            }
            else
            {
                result = (int)Module1.MaxPrecision;
            }
            return result;
        }

        private AllUnits GetUnits()
        {
            AllUnits allUnits = _Units;
            // NoneUn means unset, so the first ancestor with other units decides; NoneUn is
            // returned if none has any.
            if (allUnits == AllUnits.NoneUn && _Parent != null)
            {
                allUnits = _Parent.GetUnits();
            }
            return allUnits;
        }

        /// <summary>
        /// Empty here, yet both StateFromXmlDoc and CreateFromXml end up in this hook, so a derived
        /// class that overrides it does the actual reading.
        /// </summary>
        protected virtual void ExecStateFromXmlDoc(GXmlElement inxml)
        {
        }

        protected virtual void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
        }

        private static void InitStatic()
        {
            _Attrs = new GEnumProp
            {
                Props = Enum.GetNames(typeof(NumberFormat.IdAttr))
            };
            // Must run before any parsing or UnitsToString call, which the static constructor
            // guarantees.
            _AllUnits = new GIdxString(Module1.UnitNames);
        }
    }
}
