/*
 * Event data that pairs a command string with an integer type code.
 */
using System;
namespace GSys
{
	public class ExecCmdEventArgs : EventArgs
	{
		public int _Type;
		public string _Command;
		public ExecCmdEventArgs(string s, int t)
		{
			_Type	= t;
			_Command= s;
		}
	}
}
