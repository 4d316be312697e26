using System;
using System.Windows.Forms;
using CyveRio.MagicLibrary;
using CyveRio.MagicLibrary.Collections;

namespace CyveRio.MagicLibrary.Docking
{
	/// <summary>
	/// Zone helper class
	/// </summary>
	public class ZoneHelper
	{
        /// <summary> 
        /// returns all contents (eg "documents") of given zone 
        /// </summary> 
        public static ContentCollection Contents(Zone z)
        {
            // Windows that are not WindowContent are skipped. An empty zone gives an empty
            // collection.
            ContentCollection coll = new ContentCollection();
            foreach(Window w in z.Windows)
            {
                WindowContent wc = w as WindowContent;
                if(wc!=null)
                {
                    // add contents
                    foreach(Content c in wc.Contents)
                        coll.Add(c);
                }
            }
            return coll;
        }
        /// <summary> 
        /// Returns all titles of contents (eg "documents") of given zone 
        /// </summary> 
		public static StringCollection ContentNames(Zone z)
		{
			// Titles come in window order, then content order. Duplicate titles are kept.
			StringCollection coll = new StringCollection();
			foreach(Window w in z.Windows)
			{
				WindowContent wc = w as WindowContent;
				if(wc!=null)
				{
					// add contents
					foreach(Content c in wc.Contents)
						coll.Add(c.Title);
				}
			}
			return coll;
		}
        

        /// <summary> 
        /// Returns all titles of contents (eg "documents") in given zone in priority order
        /// (ie first item is the given content, following ones are the items that will become
        /// visible when the first element is destroyed
        /// Note: the first element is guaranteed to be in the list, not the rest.
        /// </summary> 
        public static StringCollection ContentNamesInPriority(Zone z, Content c)
        {
            StringCollection coll = new StringCollection();
            foreach (Window w in z.Windows)
            {
                WindowContent wc = w as WindowContent;
                if (wc != null)
                {
                    // add contents
                    if(wc.Contents.Contains(c))
                    {
                        // Each other title from the window holding c is inserted at the front,
                        // then c's title. c's title therefore comes first, followed by that
                        // window's other titles in reverse order, ahead of the rest.
                        foreach(Content c2 in wc.Contents)
                            if (c2 != c)
                                coll.Insert(0, c2.Title);
                        coll.Insert(0, c.Title);
                    }
                    else
                    {
                        // If c is in no window, the result matches ContentNames.
                        foreach (Content c2 in wc.Contents)
                            coll.Add(c2.Title);
                    }
                }
            }
            return coll;
        }

	}
}
