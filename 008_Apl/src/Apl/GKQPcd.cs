//###############################################
//GKQPcd
//###############################################
using System;
using DBs;
using GSys;

namespace Apl
{
	/// <summary>
	/// 	パルスカウンタ監視。
	/// </summary>
	public partial class GKQPcd : GQTblObj
	{
		/// <summary>
		/// Pointer to the native record this wrapper works on. It stays null when the buffer could
		/// not be allocated or KQDBPcd_Construct returned null, so code reading Pcd must test it
		/// first.
		/// </summary>
		private unsafe KQDBPcd *_Pcd;
		/// <summary>
		/// Static and private to GKQPcd, so one flag covers every pulse-counter object. A change
		/// through any instance is seen by all of them, but not by the other table types.
		/// </summary>
		private static bool _ParseNumOnly = true;
		public override unsafe bool ParseNumOnly
		{
			get
			{
				return GKQPcd._ParseNumOnly;
			}
			set
			{
				GKQPcd._ParseNumOnly = value;
			}
		}


		public unsafe KQDBPcd *Pcd
		{
			get
			{
				return this._Pcd;
			}
		}
		/// <summary>
		/// This type has no point record attached, so the property returns null every time.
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
		/// Returns true for every dsc and string, so nothing is rejected before insertion.
		/// </summary>
		public override bool StringOk( int dsc, string s )
		{
			return true;

		}

		public unsafe GKQPcd() : base()
		{
			// The finally block frees this buffer only when _Pcd is still null, covering both a
			// null result and an exception from KQDBPcd_Construct; a built record stays owned here.
			DBs.KQDBPcd *p = (KQDBPcd *)Module1.@new(132u);
			try
			{
				if (p != null)
				{
					_Pcd = Module1.KQDBPcd_Construct(p, (KQRAB *)null, 1);
				}
				else
				{
					_Pcd = (KQDBPcd *)null;
				}
			}
			finally
			{
				if (null == _Pcd && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}
		/// <summary>
		/// Wraps the pointer exactly as given, without building or validating a record; null is
		/// kept as null.
		/// </summary>
		public unsafe GKQPcd(DBs.KQDBPcd *n)
		{
			_Pcd = n;
		}
		/// <summary>
		/// Follows the same steps as the parameterless constructor, but passes rab to
		/// KQDBPcd_Construct in place of null.
		/// </summary>
		public unsafe GKQPcd(KQRAB *rab)
		{
			KQDBPcd *p = (KQDBPcd *)Module1.@new(132u);
			try
			{
				if (p != null)
				{
					_Pcd = Module1.KQDBPcd_Construct(p, rab, 1);
				}
				else
				{
					_Pcd = (KQDBPcd *)null;
				}
			}
			finally
			{
				if (null == _Pcd && null != p)
				{
					Module1.delete((void *)p);
				}
			}
		}

		/// <summary>
		/// Allocates another 132-byte buffer and constructs a record from _Pcd in it. If either
		/// step yields null, finally frees the buffer and the clone comes back holding a null
		/// record.
		/// </summary>
		public override unsafe GSysDscData Clone()
		{
			KQDBPcd *p = (KQDBPcd *)Module1.@new(132u);
			KQDBPcd *n = (KQDBPcd *)null;
			try
			{
				if (p != null)
				{
					n = Module1.KQDBPcd_Construct(p, _Pcd, 1);
				}
				else
				{
					n = (KQDBPcd *)null;
				}
				return new GKQPcd(n);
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
			// Saving uses this value to tag objects of this type; GKQFed uses 89 and GKQSad uses
			// 87.
			return	90;
		}
		protected virtual void Dispose(bool Dispose)
		{
			if (Dispose)
			{
				this.bivg();
			}
		}

		/// <summary>
		/// This method is sealed, so subclasses hook cleanup through Dispose(bool). It always calls
		/// Dispose(true), which runs bivg, and then suppresses finalization.
		/// </summary>
		public override sealed void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
