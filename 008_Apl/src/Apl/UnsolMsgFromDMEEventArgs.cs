/*
 * Carries a raw pointer to an unsolicited message, its task id and a handled flag as event data;
 * disposing calls ReleaseResources.
 */
using System;
using IppDME;


namespace Apl
{
	public partial class UnsolMsgFromDMEEventArgs: EventArgs,IDisposable
	{

		public unsafe KDMEMsg* _msg;
		public KDMETaskTbl.TaskId _tskid;
		public bool _handled;

		public unsafe UnsolMsgFromDMEEventArgs( KDMEMsg *msg, KDMETaskTbl.TaskId id)
		{
			_msg=msg;
			_tskid=id;
			// Starts false; the field is public, so any code receiving these args can set it.
			_handled=false;
		}

		//////IDisposable
		private void DisposeManaged()
		{
			ReleaseResources();
		}

		protected virtual void Dispose(System.Boolean disposing)
		{
			if (disposing) 
				DisposeManaged();
			else
				ReleaseResources();
		}
		
		public void Dispose()
		{
			// Passing true releases through DisposeManaged, then finalization is suppressed for
			// this object.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
