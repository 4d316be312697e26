/*
 * Turns a text box into a numeric entry. The typed text is parsed into _Value. F4 to F12 pick a
 * rounding step, and F3 passes the value and that step to Module1.Multiple. The mouse wheel moves
 * the value by one step per 120 units of wheel delta. Format writes _Value back as text using the
 * default number format.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysValueBox : GSysTextBox
	{
		/// <summary>
		/// This field is static, so a rounding key pressed in one box changes the step for every
		/// value box.
		/// </summary>
		private static double	_Rounder;
		private double			_Value;
		private bool			_Changed;
		private NumberFormat	_Fmt;

		static GSysValueBox() {
			InitStatic();
		}
		public GSysValueBox() {
			bool bInz=false;
			try {
				InitInst();
				bInz=true;
			} finally {
				if (!bInz) base.Dispose(true);
			}
		}
		
		public virtual double	Value { get { return _Value;}}
		public virtual double	Rounder { get { return _Rounder;}}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool	GetInputValue(double *val) {
			Parse();
			*val=					_Value;
			return					_Changed;
		}
		public void	Reset() {
			_Value=					0;
			_Changed=				false;
			Text=					"";
		}
		
		protected override void OnKeyDown(KeyEventArgs ea)
		{
			switch (ea.KeyValue) {
			case (int)Keys.F3: {
				// A step of 0, set by F4 or at start, turns F3 off.
				if (_Rounder>1e-12) {
					Parse();
					double a=			_Value; double b=_Rounder;
					_Value=				Module1.Multiple(a, b);
					Format();
				}
				break;
			}
			case (int)Keys.F4:	_Rounder=	0;			break;
			case (int)Keys.F5:	_Rounder=	0.0001;		break;
			case (int)Keys.F6:	_Rounder=	0.001;		break;
			case (int)Keys.F7:	_Rounder=	0.01;		break;
			case (int)Keys.F8:	_Rounder=	0.1;		break;
			case (int)Keys.F9:	_Rounder=	1;			break;
			case (int)Keys.F10:	_Rounder=	10;			break;
			case (int)Keys.F11:	_Rounder=	100;		break;
			case (int)Keys.F12:	_Rounder=	1000;		break;
			default: {
				base.OnKeyDown(ea);
				break;
			}
			}
		}

		protected override void OnMouseWheel(MouseEventArgs ea)
		{
			Parse();
			// Delta is divided as an integer: 240 gives 2 steps, while 60 gives 0 and leaves the
			// value unchanged.
			double	rd=			ea.Delta/120;
			_Value=				_Rounder*rd + _Value;
			Format();
		}
		
		private void	Format() {
			string	str;
			double	a=			_Value;
			str=				_Fmt.FormatR8(a, false);
			Text=				str;
			Refresh();
		}
		private void InitInst() {
			_Fmt=				Module1.GetFormatters().GetDefFormat();
			Reset();
		}
		private static void InitStatic() {
			_Rounder=			0;
		}
	}
}
