/*
 * Event data carrying an unmanaged KDMEMsg pointer and an int task id, set at construction.
 */
using System;
using IppDME;

namespace Q6
{
	public class UnsolMsgFromDMEEventArgs : EventArgs
	{
		public unsafe KDMEMsg* _msg;
		public int _tskid;
		
		// Constructor
		public unsafe UnsolMsgFromDMEEventArgs ( KDMEMsg* msg, int id )
		{
			_msg = msg;
			_tskid = id;
		}
	}
}
