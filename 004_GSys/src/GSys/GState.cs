using System.Collections;
using System.Runtime.InteropServices;

namespace GSys
{
	/// <summary>
	/// Stack of errors for one component, plus the highest severity seen; zero severity means the
	/// state is Ok.
	/// </summary>
	public class GState
	{
		private ArrayList _EStack;

		private ErrSevCode _MostSevereError;

		/// <summary>
		/// The source state is ignored; the copy starts empty and Ok.
		/// </summary>
		public GState(GState b)
		{
			_EStack = new ArrayList();
			_MostSevereError = (ErrSevCode)0;
		}

		public GState()
		{
			_EStack = new ArrayList();
			_MostSevereError = (ErrSevCode)0;
		}

		public void SetOk()
		{
			int num;
			if (_MostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if ((byte)num != 0)
			{
				_EStack.Clear();
				_MostSevereError = (ErrSevCode)0;
			}
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Ok()
		{
			int num;
			if (_MostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			return (byte)((num == 0) ? 1 : 0) != 0;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool NotOk()
		{
			int num;
			if (_MostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			return (byte)num != 0;
		}

		public uint NumOfErrors()
		{
			return (uint)_EStack.Count;
		}

		/// <summary>
		/// Index is 1-based: i = 1 is the oldest error; i = 0 fails on index -1.
		/// </summary>
		public GErro GetErrorAt(uint i)
		{
			return _EStack[(int)i - 1] as GErro;
		}

		public GErro GetLast()
		{
			uint num = (uint)_EStack.Count;
			GErro result = null;
			if (num > 0)
			{
				result = _EStack[(int)num - 1] as GErro;
			}
			return result;
		}

		public virtual void SetError(int ec)
		{
			// A zero code is dropped entirely, leaving neither the stack nor the severity changed.
			if (ec != 0)
			{
				// Severity only rises here; it drops back only through SetOk or a transfer-clear.
				if (ErrSevCode.Severe > _MostSevereError)
				{
					_MostSevereError = ErrSevCode.Severe;
				}
				GErro item = new GErro(ec, 0u, ErrSevCode.Severe, DrareNoClassId.MTWZCLASSID_GSYS, (Facility)0);
				_EStack.Add(item);
			}
		}

		public virtual void SetError(int ec, uint ep)
		{
			if (ec != 0)
			{
				if (ErrSevCode.Severe > _MostSevereError)
				{
					_MostSevereError = ErrSevCode.Severe;
				}
				GErro item = new GErro(ec, ep, ErrSevCode.Severe, DrareNoClassId.MTWZCLASSID_GSYS, (Facility)0);
				_EStack.Add(item);
			}
		}

		public virtual void SetError(int ec, uint ep, ErrSevCode sv, DrareNoClassId cl)
		{
			if (ec != 0)
			{
				if (sv > _MostSevereError)
				{
					_MostSevereError = sv;
				}
				GErro item = new GErro(ec, ep, sv, cl, (Facility)0);
				_EStack.Add(item);
			}
		}

		public virtual void SetError(int ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac)
		{
			if (ec != 0)
			{
				if (sv > _MostSevereError)
				{
					_MostSevereError = sv;
				}
				GErro item = new GErro(ec, ep, sv, cl, fac);
				_EStack.Add(item);
			}
		}

		/// <summary>
		/// Returns the code of the newest error, not of the most severe one, and 0 when Ok.
		/// </summary>
		public int GetErrorCode()
		{
			int result = 0;
			int num;
			if (_MostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			if ((byte)num != 0)
			{
				uint num2 = (uint)_EStack.Count;
				// PushError can raise the severity with a zero-code error, so this may return 0
				// while NotOk.
				result = (_EStack[(int)num2 - 1] as GErro).GetErrorCode();
			}
			return result;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool TransferErr(GState child)
		{
			ErrSevCode mostSevereError = child._MostSevereError;
			int num;
			if (mostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			bool flag = (byte)((num == 0) ? 1 : 0) != 0;
			if (!flag)
			{
				ErrSevCode mostSevereError2 = mostSevereError;
				if (mostSevereError2 > _MostSevereError)
				{
					_MostSevereError = mostSevereError2;
				}
				uint num2 = (uint)child._EStack.Count;
				uint num3 = 0u;
				if (num2 > 0)
				{
					do
					{
						// Each child error is copied, so later changes to the child's entries do
						// not reach the parent.
						_EStack.Add(new GErro(child._EStack[(int)num3] as GErro));
						num3++;
					}
					while (num3 < num2);
				}
			}
			return flag;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool TransferClearErr(GState child)
		{
			ErrSevCode mostSevereError = child._MostSevereError;
			int num;
			if (mostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			bool flag = (byte)((num == 0) ? 1 : 0) != 0;
			if (!flag)
			{
				ErrSevCode mostSevereError2 = mostSevereError;
				if (mostSevereError2 > _MostSevereError)
				{
					_MostSevereError = mostSevereError2;
				}
				uint num2 = (uint)child._EStack.Count;
				uint num3 = 0u;
				if (num2 > 0)
				{
					do
					{
						_EStack.Add(new GErro(child._EStack[(int)num3] as GErro));
						num3++;
					}
					while (num3 < num2);
				}
				int num4;
				if (child._MostSevereError != 0)
				{
					num4 = 1;
				}
				else
				{
					num4 = 0;
				}
				if ((byte)num4 != 0)
				{
					child._EStack.Clear();
					child._MostSevereError = (ErrSevCode)0;
				}
			}
			return flag;
		}

		/// <summary>
		/// Unlike SetError, no zero-code filter; the object itself is stored, not a copy.
		/// </summary>
		public void PushError(GErro newerr)
		{
			ErrSevCode severity = newerr.GetSeverity();
			if (severity > _MostSevereError)
			{
				_MostSevereError = severity;
			}
			_EStack.Add(newerr);
		}

		/// <summary>
		/// Same effect as the five-argument SetError, but not virtual, so subclass overrides are
		/// bypassed.
		/// </summary>
		protected void SetClassError(int ec, uint ep, ErrSevCode sv, DrareNoClassId cl, Facility fac)
		{
			if (ec != 0)
			{
				if (sv > _MostSevereError)
				{
					_MostSevereError = sv;
				}
				GErro item = new GErro(ec, ep, sv, cl, fac);
				_EStack.Add(item);
			}
		}

		private void Init()
		{
			_EStack = new ArrayList();
			_MostSevereError = (ErrSevCode)0;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool InError()
		{
			int num;
			if (_MostSevereError != 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			return (byte)num != 0;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool IsSevere()
		{
			return (byte)((_MostSevereError >= ErrSevCode.Severe) ? 1 : 0) != 0;
		}

		private void UpdSevCode(ErrSevCode sv)
		{
			if (sv > _MostSevereError)
			{
				_MostSevereError = sv;
			}
		}

		private GErro GetErro(uint i)
		{
			return _EStack[(int)i - 1] as GErro;
		}
	}
}
