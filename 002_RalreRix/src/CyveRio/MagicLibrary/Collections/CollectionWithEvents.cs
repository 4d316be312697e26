/*
 * Forwards the clear, insert and remove hooks of CollectionBase to events; Clearing fires before
 * the items go, while Cleared, Inserted and Removed fire afterwards with the item's index and
 * value.
 */
using System;
using System.Collections;

namespace CyveRio.MagicLibrary.Collections
{
	/// <summary>
	/// Collection base that tells listeners when it is cleared and when items come or go.
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		public delegate void CollectionClear();
		public delegate void CollectionChange(int index, object value);

		public event CollectionClear Clearing;
		public event CollectionClear Cleared;
		public event CollectionChange Inserted;
		public event CollectionChange Removed;

		protected override void OnClear()
		{
			if (Clearing != null) Clearing();
		}

		protected override void OnClearComplete()
		{
			if (Cleared != null) Cleared();
		}

		/// <summary>
		/// Only completed inserts and removals are reported; replacing an item through the indexer
		/// raises neither Inserted nor Removed.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (Inserted != null) Inserted(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (Removed != null) Removed(index, value);
		}
	}
}
