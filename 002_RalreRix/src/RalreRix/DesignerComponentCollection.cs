/*
 * Keeps a list of the components sited in a DefaultDesignerHost and exposes it through the
 * ComponentCollection API. The constructor copies the components of the host's current sites. Add,
 * Remove and Clear keep the list in step only when the host calls them. Name lookup reads the
 * host's site table instead of this list.
 */
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RalreRix 
{
    internal class DesignerComponentCollection : ComponentCollection
    {
        private DefaultDesignerHost host;

        /// <summary>
        /// The base starts from an empty array, so InnerList holds only the components added below.
        /// </summary>
        internal DesignerComponentCollection(DefaultDesignerHost host) : base(new IComponent[0])
        {
            this.host = host;

            // With no site table the collection starts empty.
            if (host.Sites != null)
            {
                foreach (ISite site in host.Sites.Values)
                {
                    // CUSTOM OVERRIDE
                    this.InnerList.Add(site.Component);
                }
            }
        }

        public override IComponent this[string name] {
            get 
            {
                if (name == null) 
                {
                    return null;
                }
                // An empty name is treated as the root component, not as a site name.
                if (name.Length == 0) 
                {
                    return host.RootComponent;
                }


                // The lookup goes through host.Sites, so the result follows the host's sites even
                // if the inner list has not been updated.
                ISite site = (ISite)host.Sites[name];
                if (site != null) 
                {
                    return site.Component;
                }
                
                return null;
            }
        }

        internal void Add(ISite site) 
        {
            // CUSTOM OVERRIDE
            this.InnerList.Add(site.Component);
        }
     
        internal void Clear() 
        {
            this.InnerList.Clear();
        }

        /// <summary>
        /// Removal is by the site's component, the same object Add stored.
        /// </summary>
        internal void Remove(ISite site) 
        {
            // CUSTOM OVERRIDE
            this.InnerList.Remove(site.Component);
        }
    }
}
