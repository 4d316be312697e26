//###############################################
//GKQFed
//###############################################
using System;
using DBs;
using GSys;

namespace Apl
{
	/// <summary>
	/// 	FES拠点監視。
	/// </summary>
	public partial class GKQFed : GQTblObj
	{
		/// <summary>
		/// Pointer to the native record this wrapper works on. It is null when allocation or
		/// KQDBFed_Construct gave nothing back, so callers reading Fed must check it.
		/// </summary>
		private unsafe KQDBFed *_Fed;
		/// <summary>
		/// This field is static, so every GKQFed instance shares one flag, and setting ParseNumOnly
		/// on any of them changes it for all. GKQPcd and GKQSad keep their own separate fields.
		/// </summary>
		private static bool _ParseNumOnly = true;
		public override unsafe bool ParseNumOnly
		{
			get
			{
				return GKQFed._ParseNumOnly;
			}
			set
			{
				GKQFed._ParseNumOnly = value;
			}
		}


		public unsafe KQDBFed *Fed
		{
			get
			{
				return this._Fed;
			}
		}
		/// <summary>
		/// This type has no point record, so the property always returns null.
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
		/// Every string is accepted for any dsc value, so no text is filtered out before insertion.
		/// </summary>
		public override bool StringOk( int dsc, string s )
		{
			return true;

		}

		public unsafe GKQFed() : base()
		{
			// If KQDBFed_Construct throws or gives back null, finally deletes the buffer; otherwise the buffer
			// is kept in _Fed.
			DBs.KQDBFed *p = (KQDBFed *)Module1.@new(140u);
			try
			{
				if (p != null)
				{
					_Fed = Module1.KQDBFed_Construct(p, (KQRAB *)null, 1);
				}
				else
				{
					_Fed = (KQDBFed *)null;
				}
			}
			finally
			{
				if (null == _Fed && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}
		/// <summary>
		/// Stores the given pointer as it is, with no construction or check; a null pointer stays
		/// null.
		/// </summary>
		public unsafe GKQFed(DBs.KQDBFed *n)
		{
			_Fed = n;
		}
		/// <summary>
		/// Follows the same allocate, construct and release-on-failure steps as the parameterless
		/// constructor, but builds the record from rab instead of null.
		/// </summary>
		public unsafe GKQFed(KQRAB *rab)
		{
			KQDBFed *p = (KQDBFed *)Module1.@new(140u);
			try
			{
				if (p != null)
				{
					_Fed = Module1.KQDBFed_Construct(p, rab, 1);
				}
				else
				{
					_Fed = (KQDBFed *)null;
				}
			}
			finally
			{
				if (null == _Fed && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}

		/// <summary>
		/// Builds a new native record from _Fed in a fresh 140-byte buffer. If allocation or
		/// construction returns null, finally frees the buffer and the returned clone wraps a null
		/// record.
		/// </summary>
		public override unsafe GSysDscData Clone()
		{
			KQDBFed *p = (KQDBFed *)Module1.@new(140u);
			KQDBFed *n = (KQDBFed *)null;
			try
			{
				if (p != null)
				{
					n = Module1.KQDBFed_Construct(p, _Fed, 1);
				}
				else
				{
					n = (KQDBFed *)null;
				}
				return new GKQFed(n);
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
			// Saving tags objects of this type with this value, which differs from GKQPcd (90) and
			// GKQSad (87).
			return	89;
		}
		protected virtual void Dispose(bool Dispose)
		{
			if (Dispose)
			{
				this.bivf();
			}
		}

		/// <summary>
		/// This method is sealed, so subclasses add cleanup through Dispose(bool). The public call
		/// always takes the disposing path, which runs bivf, and then suppresses finalization.
		/// </summary>
		public override sealed void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
