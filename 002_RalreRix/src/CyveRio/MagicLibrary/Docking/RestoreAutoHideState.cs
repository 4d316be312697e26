/*
 * Puts one content item into auto-hidden mode. The constructors only forward to the base restore
 * state, and PerformRestore hands the stored content and state to the docking manager.
 */
#region Using directives

using CyveRio.MagicLibrary.Docking;
using System.Windows.Forms;
using CyveRio.MagicLibrary.Collections;

#endregion

namespace CyveRio.MagicLibrary.Docking
{
    public class RestoreAutoHideState : RestoreContentState
    {
        public RestoreAutoHideState()
        {
        }

        public RestoreAutoHideState(State state, Content content)
            : base(state, content)
        {
        }

        public RestoreAutoHideState(Restore child, State state, Content content)
            : base(child, state, content)
        {
        }

        /// <summary>
        /// AutoHideContents takes a collection, so the single stored content is wrapped in a
        /// one-element collection before the call.
        /// </summary>
        public override void PerformRestore(DockingManager dm)
        {
            ContentCollection	cl = new ContentCollection();
            cl.Add(_content);
            dm.AutoHideContents(cl, _state);
        }
    }
}
