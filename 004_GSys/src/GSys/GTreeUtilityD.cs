/*
 * Event-argument types for tree events: most carry the process id of their source. Selection,
 * double-click and node-select arguments also hold an item buffer whose first item is read at
 * index 1. Menu-action arguments carry the menu item and its action info.
 */
using System;

namespace GSys
{
	public class SourcePIdEventArgs : EventArgs
	{
		private int _SourcePId;
		public SourcePIdEventArgs (int pid)
		{
			_SourcePId = pid;
		}

		public int ProcessId
		{
			get
			{ return _SourcePId; }
		}

		/// <summary>
		/// U1 marshals the bool as one byte for unmanaged callers.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool SamePId (int pid)
		{
			return (_SourcePId == pid);
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool NotSamePId (int pid)
		{
			return (_SourcePId != pid);
		}
	} // class SourcePIdEventArgs

	public class TreeViewSelectChangedEventArgs : SourcePIdEventArgs
	{
		public GSysItemBuffer _ItemBuffer = null;
		public TreeViewSelectChangedEventArgs (int pid, GSysItemBuffer pb) : base (pid)
		{
			_ItemBuffer = pb;
		} // constructor

		public object FirstObject
		{
			get
			{
				// Returns null when the buffer is null or empty, otherwise item 1.
				object p = null;
				if(ItemBufferNotEmpty())
				{
					p = _ItemBuffer[1];
				} // not empty
				return p;
			} // get
		} // getter first object

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool ItemBufferNotEmpty()
		{
			// ne is true when the buffer is null or has Count 0, and the method returns its
			// negation; checking null first avoids reading Count on null.
			bool ne = (_ItemBuffer == null);
			if (! ne)
			{
				ne = (_ItemBuffer.Count == 0);
			} // if not null
			return ! ne;
		} // check buffer
	} // class TreeViewSelectChangedEventArgs

	public class TreeViewDoubleClickEventArgs : TreeViewSelectChangedEventArgs
	{
		/// <summary>
		/// Adds no members; only the type differs from selection arguments.
		/// </summary>
		public TreeViewDoubleClickEventArgs (int pid, GSysItemBuffer pb) : base (pid, pb)
		{
		} // constructor
	} // class TreeViewDoubleClickEventArgs

	public class TreeViewMenuItemActionEventArgs : EventArgs
	{
		/// <summary>
		/// Public fields, set once by the constructor.
		/// </summary>
		public GMenuItemActionInfo ActionInfo;
		public GSysMenuItem MenuItem;
		public TreeViewMenuItemActionEventArgs (GSysMenuItem mi, GMenuItemActionInfo mia)
		{
			MenuItem = mi;
			ActionInfo = mia;
		} // constructor
	} // class TreeViewMenuItemActionEventArgs

	public class NodesSelectEventArgs : SourcePIdEventArgs
	{
		public GSysItemBuffer _ItemBuffer = null;
		public System.Collections.ArrayList _ObjectList = null;
		public NodesSelectEventArgs (int pid) : base (pid)
		{
			// Both fields start null, so FirstObject returns null until _ItemBuffer holds a
			// non-empty buffer.
			_ObjectList = null;
			_ItemBuffer = null;
		} // constructor
		public object FirstObject
		{
			get
			{
				object p = null;
				if(ItemBufferNotEmpty())
				{
					p = _ItemBuffer[1];
				} // not empty
				return p;
			} // get
		} // getter first object

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool ItemBufferNotEmpty()
		{
			// Same check as in the selection arguments: false for a null or zero-count buffer.
			bool ne = (_ItemBuffer == null);
			if (! ne)
			{
				ne = (_ItemBuffer.Count == 0);
			} // if not null
			return ! ne;
		} // check buffer
	} // class NodesSelectEventArgs
} // namespace GSys
