/*
 * Holds a KQName in a block allocated with Q7Static._NewC and filled by KQNameObj.SObj from the
 * given name. FreeName returns the block through KQNameObj.Static_Delete and clears the pointer,
 * so calling __dtor and then running the finalizer frees it only once.
 */
using System;

using DBs;

namespace Q6
{
	public class GKQName : IComparable
		{
		public unsafe GKQName(KQName* name)
		{
			KQName* p = (KQName*)Q7Static._NewC(sizeof(KQName));
			try
			{
				if (p != null)
					_Name = KQNameObj.SObj(p,name, 1);
				else
					_Name = null;
			}
			catch (System.Exception)
			{
				// If SObj throws, the new block is released and the exception rethrown; _Name has
				// not been assigned yet.
				KQNameObj.Static_Delete(p);
				throw;
			}
			
		}

		public unsafe bool Valid
		{ get { return _Name->_Sign != 0; } }

		public unsafe int Unit
		{ set { _Name->_Unit = value; } }

		public virtual unsafe int CompareTo(object obj)
		{
			GKQName n = obj as GKQName;
			if (n == null)
				Q7Static.wra(0xE001, -9997, 0);

			int nuse = 0;
			if (n != null && n._Name != null)
				nuse = (int)(&n._Name->_Name);
			int cr =  KNameObj.Compare(&_Name->_Name, nuse);
			return cr;
		}

		public unsafe KQName* Name()
		{
			return _Name;
		}

		~GKQName()
		{
			FreeName();
		}

		private unsafe void FreeName()
		{
			if (_Name != null)
			{
				KQNameObj.Static_Delete(_Name);
				_Name = null;
			}
		}

		public void __dtor()
		{
			FreeName();
			// prevent finalization code for this object from executing a second time.
			System.GC.SuppressFinalize(this);
		}

		private unsafe KQName* _Name;
	}
}
