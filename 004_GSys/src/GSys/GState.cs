/*
 * Collects error records in arrival order and tracks the highest severity seen, where a zero
 * severity means the state is Ok. SetError, SetClassError and PushError append records and raise
 * that severity. TransferErr copies a child state's records into this one, and TransferClearErr
 * also empties the child. SetOk resets everything.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace GSys
{
	public class GState
	{
		private ArrayList _EStack;

		private ErrSevCode _MostSevereError;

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
			int inError;
			// Records pushed with zero severity leave the severity at zero, so this check does not
			// clear them.
			if (_MostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			if ((byte)inError != 0)
			{
				_EStack.Clear();
				_MostSevereError = (ErrSevCode)0;
			}
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Ok()
		{
			int inError;
			if (_MostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			return (byte)((inError == 0) ? 1 : 0) != 0;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool NotOk()
		{
			int inError;
			if (_MostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			return (byte)inError != 0;
		}

		public uint NumOfErrors()
		{
			return (uint)_EStack.Count;
		}

		/// <summary>
		/// The index is 1-based: i = 1 gives the first record, and i = 0 maps to index -1, which
		/// ArrayList rejects.
		/// </summary>
		public GErro GetErrorAt(uint i)
		{
			return _EStack[(int)i - 1] as GErro;
		}

		public GErro GetLast()
		{
			// Returns null on an empty stack instead of throwing.
			uint errorCount = (uint)_EStack.Count;
			GErro result = null;
			if (errorCount > 0)
			{
				result = _EStack[(int)errorCount - 1] as GErro;
			}
			return result;
		}

		public virtual void SetError(int ec)
		{
			// A zero code means success, so nothing is recorded and the severity is unchanged.
			if (ec != 0)
			{
				// The severity only ever rises; a later, milder error never lowers it.
				if (ErrSevCode.Severe > _MostSevereError)
				{
					_MostSevereError = ErrSevCode.Severe;
				}
				// The facility is left as zero, so GErro.GetFac derives it from the class.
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

		public int GetErrorCode()
		{
			int result = 0;
			int inError;
			if (_MostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			if ((byte)inError != 0)
			{
				uint errorCount = (uint)_EStack.Count;
				// Returns the newest record's code, not that of the most severe record.
				result = (_EStack[(int)errorCount - 1] as GErro).GetErrorCode();
			}
			return result;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool TransferErr(GState child)
		{
			// When the child is Ok, nothing is copied and true is returned.
			ErrSevCode mostSevereError = child._MostSevereError;
			int inError;
			if (mostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			bool childOk = (byte)((inError == 0) ? 1 : 0) != 0;
			if (!childOk)
			{
				ErrSevCode mostSevereError2 = mostSevereError;
				if (mostSevereError2 > _MostSevereError)
				{
					_MostSevereError = mostSevereError2;
				}
				uint errorCount = (uint)child._EStack.Count;
				uint index = 0u;
				if (errorCount > 0)
				{
					do
					{
						// Each record is copied, so the parent and child do not share GErro
						// objects.
						_EStack.Add(new GErro(child._EStack[(int)index] as GErro));
						index++;
					}
					while (index < errorCount);
				}
			}
			return childOk;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool TransferClearErr(GState child)
		{
			ErrSevCode mostSevereError = child._MostSevereError;
			int inError;
			if (mostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			bool childOk = (byte)((inError == 0) ? 1 : 0) != 0;
			if (!childOk)
			{
				ErrSevCode mostSevereError2 = mostSevereError;
				if (mostSevereError2 > _MostSevereError)
				{
					_MostSevereError = mostSevereError2;
				}
				uint errorCount = (uint)child._EStack.Count;
				uint index = 0u;
				if (errorCount > 0)
				{
					do
					{
						_EStack.Add(new GErro(child._EStack[(int)index] as GErro));
						index++;
					}
					while (index < errorCount);
				}
				int childInError;
				// This branch runs only when the child's severity is nonzero, so the child is
				// always cleared after its records are copied.
				if (child._MostSevereError != 0)
				{
					childInError = 1;
				}
				else
				{
					childInError = 0;
				}
				if ((byte)childInError != 0)
				{
					child._EStack.Clear();
					child._MostSevereError = (ErrSevCode)0;
				}
			}
			return childOk;
		}

		public void PushError(GErro newerr)
		{
			// The given object is stored as is, without a copy, and is added even if its code is
			// zero.
			ErrSevCode severity = newerr.GetSeverity();
			if (severity > _MostSevereError)
			{
				_MostSevereError = severity;
			}
			_EStack.Add(newerr);
		}

		/// <summary>
		/// Same effect as the five-argument SetError, but reachable only from derived classes.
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
			int inError;
			if (_MostSevereError != 0)
			{
				inError = 1;
			}
			else
			{
				inError = 0;
			}
			return (byte)inError != 0;
		}

		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool IsSevere()
		{
			// Severe means the highest severity recorded so far is Severe or above.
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
			// Uses the same 1-based indexing as GetErrorAt.
			return _EStack[(int)i - 1] as GErro;
		}
	}
}
