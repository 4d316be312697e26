/*
 * Carries a raw pointer to a message and its task id as event data; disposing calls
 * ReleaseResources.
 */
using System;
using IppDME;
namespace Apl
{

	public partial class DeamonMsgFromDMEEventArgs: EventArgs,IDisposable
	{

		public unsafe KDMEMsg* _msg;
		public KDMETaskTbl.TaskId _tskid;
		public unsafe DeamonMsgFromDMEEventArgs(KDMEMsg *msg, KDMETaskTbl.TaskId id)
		{
			_msg=msg;
			_tskid=id;
		}

		//////IDisposable
		private void DisposeManaged()
		{
			ReleaseResources();
		}

		protected virtual void Dispose(System.Boolean disposing)
		{
			// Both branches end in ReleaseResources, so the disposing flag changes only the path
			// taken, not the result.
			if (disposing) 
				DisposeManaged();
			else
				ReleaseResources();
		}
		
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}//eoc
}
