/*
 * Holds TabPage objects in a typed wrapper over the inherited List, with lookup by position or by
 * title. Because the pages are controls, Dispose disposes every stored element and then empties
 * the collection, rather than only dropping the references.
 */
using System;
using System.Collections.Generic;
using CyveRio.MagicLibrary;
using CyveRio.MagicLibrary.Collections;
using CyveRio.MagicLibrary.Controls;

namespace CyveRio.MagicLibrary.Collections
{
    /// <summary>
    /// TabPage specific collection, this is not a std TabPageCollection
    /// because it must be disposed!!!
    /// </summary>
    public class TabPageCollection : CollectionWithEvents, IDisposable
    {
        #region public methods
		public TabPage Add(TabPage value)
        {
            List.Add(value);
            return value;
        }

		public void AddRange(TabPage[] values)
        {
            foreach (TabPage  page in values)
                Add(page);
        }

		public void Remove(TabPage value)
        {
            List.Remove(value);
        }

        public void Insert(int index, TabPage value)
        {
            List.Insert(index, value);
        }

		public bool Contains(TabPage value)
        {
            return List.Contains(value);
        }

        public TabPage this[int index]
		{
			get
			{
				// The as cast yields null instead of throwing when the stored item is not a
				// TabPage.
				return this.List[index] as TabPage;
			}
		}
		public TabPage this[string title]
		{
			get
			{
				// This scans in order and compares with string ==, an ordinal, case-sensitive
				// match. With duplicate titles the first page wins, and null comes back when no
				// title matches.
				foreach(TabPage page in this.List)
					if(page.Title==title)
						return page;

				return null;
			}
		}

		public int IndexOf(TabPage value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Disposes the collection and all controls stored in the collection
        /// </summary>
        public void Dispose()
        {
            // Each element is disposed before Clear, so the collection keeps no references to
            // disposed controls.
            foreach (System.Windows.Forms.Control cc in this)
                cc.Dispose();
            Clear();
        }
        #endregion
    }
}
