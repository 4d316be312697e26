/*
 * Carries a page id and a file name as event data for view events; each constructor sets both,
 * leaving the one it does not take at 0 or null, and both stay writable through the properties
 * afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GSys;

namespace GCad
{
	public class GQViewEventArgs : System.EventArgs
	{
		string _filename;
		int _pgeid;

		public GQViewEventArgs(int pgeid, string fn)
		{
			_pgeid = pgeid;
			_filename = fn;
		}

		public GQViewEventArgs(int pgeid)
		{
			_pgeid = pgeid;
			_filename = null;
		}

		public GQViewEventArgs(string fn)
		{
			_pgeid = 0;
			_filename = fn;
		}

		public string FileName
		{
			get {	return _filename; }
			set {	_filename = value; }
		}

		public int PageId
		{
			get {	return _pgeid; }
			set {	_pgeid = value; }
		}
	}
}
