/*
 * Pairs a raw KQDBEle pointer with a GSysDataBuffer of GKQEva items and a ready flag. Callers set
 * Ele and VisuEleReady and fill the buffer, then read items by index. DeleteEleData resets all
 * three, and Dispose(true) calls it.
 */
namespace Apl
{
	using DBs;
	using GSys;
	using System;

	public class GQVisuEvaEle : IDisposable
	{
		private GSysDataBuffer _Evas;

		/// <summary>
		/// DeleteEleData only sets this to null; nothing here frees the memory it points to.
		/// </summary>
		private unsafe KQDBEle* _Ele;

		private bool _VisuEleReady;

		public unsafe GQVisuEvaEle()
		{
			this._VisuEleReady = false;
			this._Ele = (KQDBEle*)null;
			this._Evas = new GSysDataBuffer();
		}

		private void ReleaseEleData()
		{
			this.DeleteEleData();
		}

		public unsafe KQDBEle* Ele
		{
			get
			{
				return this._Ele;
			}
			set
			{
				this._Ele = value;
			}
		}

		public bool VisuEleReady
		{
			get
			{
				return this._VisuEleReady;
			}
			set
			{
				this._VisuEleReady = value;
			}
		}

		public uint CountEvas
		{
			get
			{
				return this._Evas.Count;
			}
		}

		public unsafe KQDBEva* get_Eva(uint n)
		{
			// The cast uses as, so an item that is not a GKQEva gives null and reading .Eva then
			// throws NullReferenceException.
			return (this._Evas.get_DataItemAtn(n) as GKQEva).Eva;
		}

		public GSysDataBuffer DataBuffer
		{
			get
			{
				return this._Evas;
			}
		}

		public GKQEva get_EvaAtn(uint n)
		{
			return this._Evas.get_DataItemAtn(n) as GKQEva;
		}

		[System.Runtime.CompilerServices.IndexerName("UniqueKey")]
		public GSys.IUniqueKey this[uint n]
		{
			get
			{
				return this._Evas.get_DataItemAtn(n) as GSys.IUniqueKey;
			}
		}

		public unsafe void DeleteEleData()
		{
			// Empties the buffer with ClearAllObjects, not the DeleteAllObjects that DeleteEvas
			// uses.
			this._VisuEleReady = false;
			this._Evas.ClearAllObjects();
			this._Ele = (KQDBEle*)null;
		}

		public unsafe void GetEleName(KQName* elenam)
		{
			KQDBEle* ele = this._Ele;
			// With no element, dvc and dvcName stay null, and null is still passed to both assign
			// calls.
			KQDBDvc* dvc = (ele != null) ? (KQDBDvc*)((byte*)ele + 716) : null;
			KName* dvcName;
			if (dvc != null)
			{
				dvcName = (KName*)((byte*)dvc + 12);
			}
			else
			{
				dvcName = (KName*)null;
			}
			Module1.NameAssign((KName*)((byte*)elenam + 12), dvcName);
			Module1.QNameAssignBlock(elenam, (KIQNamBlk*)dvc);
		}

		public void ClearEvas()
		{
			this._Evas.ClearAllObjects();
		}

		public void DeleteEvas()
		{
			this._Evas.DeleteAllObjects();
		}

		public void RemoveEvaAtn(uint n)
		{
			// Only n from 1 to Count reaches RemoveAtn: with Count 3, n = 3 removes, while 0 or 4
			// does nothing.
			if (n <= this._Evas.Count && n > 0)
			{
				this._Evas.RemoveAtn(n);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.DeleteEleData();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
