/*
 * Keeps a numeric value, Actual, inside a Minimum to Maximum range, together with a Default and a
 * step Increment, and steps the value up or down. The setters keep Minimum no greater than Maximum
 * and clamp Actual and Default into the range. Inc and Dec go through the Actual setter, so steps
 * stop at the limits and report whether anything moved. A static table maps PId-prefixed names to
 * PropertyIds.
 */
using System;

namespace GSys
{
    public class GSysBounds
    {
	    public enum PropertyIds { PIdDef, PIdAct, PIdMax, PIdMin};
        private static GEnumProp _Properties;
        private double _Increment;
        private bool _MultipleOf;
        private double _Default;
        private double _Minimum;
        private double _Maximum;
        private double _Actual;

        static GSysBounds()
        {
            InitStatic();
        }
        /// <summary>
        /// Values are stored as given, without the Increment setter's adjustment and without
        /// clamping Actual and Default into the range.
        /// </summary>
        public GSysBounds(double minv, double maxv, double incv)
        {
            _MultipleOf = false;
            _Minimum = minv;
            _Maximum = maxv;
            _Increment = incv;
            _Actual = 0.0;
            _Default = 0.0;
        }
        /// <summary>
        /// Starts with an effectively unbounded range of plus or minus 1e306 and a step of 1.
        /// </summary>
        public GSysBounds()
        {
            _MultipleOf = false;
            _Minimum = -1e306;
            _Maximum = 1e306;
            _Increment = 1.0;
            _Actual = 0.0;
            _Default = 0.0;
        }

        /// <summary>
        /// Setting false only clears the flag, and values already rounded stay as they are. Default
        /// is never rounded here.
        /// </summary>
        public bool MultipleOf
        {
            get { return _MultipleOf; }
            set
            {
                double v;
                _MultipleOf = value;
                // Rounds minimum, maximum and actual to the step; results within BoundsTolerance of zero are
                // set to exactly 0.0.
                if (value)
                {
                    v = Module1.Multiple(_Minimum, _Increment);
                    if (Math.Abs(v) <= Module1.BoundsTolerance)
                        v = 0.0;
                    _Minimum = v;
                    v = Module1.Multiple(_Maximum, _Increment);
                    if (Math.Abs(v) <= Module1.BoundsTolerance)
                        v = 0.0;
                    _Maximum = v;
                    v = Module1.Multiple(_Actual, _Increment);
                    if (Math.Abs(v) <= Module1.BoundsTolerance)
                        v = 0.0;
                    _Actual = v;
                }
            }
        }
        /// <summary>
        /// For example, -0.5 is stored as 0.5, and 0 is stored as BoundsTolerance.
        /// </summary>
        public double Increment
        {
            get { return _Increment; }
            set 
            {
                double vabs = Math.Abs(value);
                // The step is kept positive and no smaller than BoundsTolerance, so a zero step cannot stall
                // Inc or Dec.
                _Increment = ( Module1.BoundsTolerance > vabs ) ? Module1.BoundsTolerance : vabs;
            }
        }
        /// <summary>
        /// Clamps into the range: with Minimum 0 and Maximum 10, setting 15 stores 10 and setting
        /// -3 stores 0. Later changes to the bounds do not clamp the stored value again.
        /// </summary>
        public double Default
        {
            get { return _Default; }
            set
            {
                _Default = ((value > _Minimum) ? value : _Minimum);
                _Default = (  (_Default < _Maximum) ? _Default : _Maximum  );
            }
        }
        /// <summary>
        /// Raising Minimum above Maximum pulls Maximum up to it: with Minimum 0 and Maximum 10,
        /// setting 20 leaves both at 20. Actual and Default are not clamped again.
        /// </summary>
        public double Minimum
        {
            get { return _Minimum; }
            set
            {
                _Minimum = value;
                _Maximum = ( value > _Maximum) ?  value : _Maximum;
            }
        }
        /// <summary>
        /// Lowering Maximum below Minimum pulls Minimum down to it: with Minimum 5, setting -2
        /// leaves both at -2.
        /// </summary>
        public double Maximum
        {
            get { return _Maximum; }
            set
            {
                _Maximum = value;
                _Minimum = ( value < _Minimum ) ?  value : _Minimum;
            }
        }
        public double Actual
        {
            get { return _Actual;	}
            set
            {
                _Actual = ((value > _Minimum) ? value : _Minimum);
                _Actual = (  (_Actual < _Maximum) ? _Actual : _Maximum  );
            }
        }

        /// <summary>
        /// The returned index is cast to PropertyIds, whose names InitStatic loaded in declaration
        /// order.
        /// </summary>
        public static PropertyIds PropertyId(GSysString s)
        {
            return (PropertyIds)_Properties.GetPropA(s.Value);
        }

        /// <summary>
        /// Treats values within 1e-12 of Actual as the same. InBounds, below, includes both ends of
        /// the range.
        /// </summary>
        public bool SameActual(double v)
        {
            return (Math.Abs(v - _Actual) < 1e-12);
        }
        public bool InBounds(double v)
        {
            return (v >= _Minimum && v <= _Maximum);
        }
        /// <summary>
        /// Returns true only when Actual moved by more than 1e-12. For example, with Maximum 10 and
        /// Actual 10, the clamped result is still 10, so the call returns false.
        /// </summary>
        public bool Inc()
        {
            double vActual = _Actual;
			Actual = Increment + _Actual;
            return (Math.Abs(Actual - vActual) > 1e-12);
        }
        public bool Inc(double v)
        {
            double vActual = _Actual;
			Actual = _Actual + v;
            return (Math.Abs(Actual - vActual) > 1e-12);
        }
        public bool Dec()
        {
            double vActual = _Actual;
			Actual = _Actual - _Increment;
            return (Math.Abs(Actual - vActual) > 1e-12);
        }
        /// <summary>
        /// A negative v moves the value upward; the same clamping and change test apply.
        /// </summary>
        public bool Dec(double v)
        {
            double vActual = _Actual;
			Actual = _Actual - v;
            return (Math.Abs(Actual - vActual) > 1e-12);
        }

        /// <summary>
        /// Prefix is set to PId to match the PId-prefixed names in PropertyIds.
        /// </summary>
        private static void InitStatic()
        {
            _Properties = new GEnumProp();
            _Properties.Prefix = "PId";
            _Properties.Props = Enum.GetNames(typeof(PropertyIds));
        }
    }
}
