//###############################################
//GKQSad
//###############################################
using System;
using DBs;
using GSys;

namespace Apl
{
	/// <summary>
	/// 	AD監視。
	/// </summary>
	public partial class GKQSad : GQTblObj
	{
		/// <summary>
		/// Native record behind this wrapper. It is null if the 132-byte buffer could not be
		/// allocated or KQDBSAD_Construct returned null, so code using Sad must check for null.
		/// </summary>
		private unsafe KQDBSAD *_Sad;
		/// <summary>
		/// Static, so all GKQSad instances read and write one shared flag through ParseNumOnly.
		/// GKQFed and GKQPcd each have their own separate field.
		/// </summary>
		private static bool _ParseNumOnly = true;
		public override unsafe bool ParseNumOnly
		{
			get
			{
				return GKQSad._ParseNumOnly;
			}
			set
			{
				GKQSad._ParseNumOnly = value;
			}
		}


		public unsafe KQDBSAD *Sad
		{
			get
			{
				return this._Sad;
			}
		}
		/// <summary>
		/// No point record exists for this type, so the property always yields null.
		/// </summary>
		public unsafe KQDBAPt *APt
		{
			get
			{
				return (KQDBAPt *)null;
			}
		}

		// ＩＮＳＥＲＴ対象文字列判定
		// strがInsert対象文字列ならばtrueを返します
		public override bool SaveDataEnabled
		{
			get { return true; }
		}
		/// <summary>
		/// Accepts any string for any dsc value, so nothing is filtered before insertion.
		/// </summary>
		public override bool StringOk( int dsc, string s )
		{
			return true;

		}

		public unsafe GKQSad() : base()
		{
			// The buffer is freed in finally only when no record came back, so both a null result
			// and an exception from KQDBSAD_Construct release it, while a built record stays in _Sad.
			DBs.KQDBSAD *p = (KQDBSAD *)Module1.@new(132u);
			try
			{
				if (p != null)
				{
					_Sad = Module1.KQDBSAD_Construct(p, (KQRAB *)null, 1);
				}
				else
				{
					_Sad = (KQDBSAD *)null;
				}
			}
			finally
			{
				if (null == _Sad && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}
		/// <summary>
		/// Keeps the supplied pointer unchanged, with no construction or null check.
		/// </summary>
		public unsafe GKQSad(DBs.KQDBSAD *n)
		{
			_Sad = n;
		}
		/// <summary>
		/// Follows the same allocate, construct and release-on-failure steps as the parameterless
		/// constructor, but builds the record from rab.
		/// </summary>
		public unsafe GKQSad(KQRAB *rab)
		{
			KQDBSAD *p = (KQDBSAD *)Module1.@new(132u);
			try
			{
				if (p != null)
				{
					_Sad = Module1.KQDBSAD_Construct(p, rab, 1);
				}
				else
				{
					_Sad = (KQDBSAD *)null;
				}
			}
			finally
			{
				if (null == _Sad && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}

		/// <summary>
		/// Constructs a new record from _Sad in a fresh buffer and wraps it. When allocation or
		/// construction returns null, the buffer is released in finally and the clone holds a null
		/// record instead of failing.
		/// </summary>
		public override unsafe GSysDscData Clone()
		{
			KQDBSAD *p = (KQDBSAD *)Module1.@new(132u);
			KQDBSAD *n = (KQDBSAD *)null;
			try
			{
				if (p != null)
				{
					n = Module1.KQDBSAD_Construct(p, _Sad, 1);
				}
				else
				{
					n = (KQDBSAD *)null;
				}
				return new GKQSad(n);
			}
			finally
			{
				if (null == n && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}
		public override unsafe bool GetDialogPageXtdName(KQName *n)
		{
			return base.GetDialogPageName((KQName *)n);
		}
		/// <summary>
		/// この型のオブジェクトをセーブする時の、Dsc型定数を返す
		/// </summary>
		public override int DscObjectType()
		{
			// Saving tags objects of this type with this value; GKQFed uses 89 and GKQPcd uses 90.
			return	87;
		}
		protected virtual void Dispose(bool Dispose)
		{
			if (Dispose)
			{
				this.bivc();
			}
		}

		/// <summary>
		/// This method is sealed, so subclasses extend cleanup through Dispose(bool). The public
		/// path always disposes, which calls bivc, and then suppresses finalization.
		/// </summary>
		public override sealed void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
