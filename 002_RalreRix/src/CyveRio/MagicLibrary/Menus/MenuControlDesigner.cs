/*
 * Supplies design-time behaviour for a menu control. When the designed control is a MenuControl,
 * its MenuCommands are reported as the associated components, and grid drawing is turned off.
 */
namespace CyveRio.MagicLibrary.Menus
{
    public class MenuControlDesigner : System.Windows.Forms.Design.ParentControlDesigner
    {
        /// <summary>
        /// The designer copies and deletes associated components together with the control. Any
        /// other control falls back to the base list.
        /// </summary>
        public override System.Collections.ICollection AssociatedComponents
        {
            get
            {
                if (this.Control is MenuControl)
                {
                    return ((MenuControl)this.Control).MenuCommands;
                }
                else
                {
                    return base.AssociatedComponents;
                }
            }
        }

        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
        }
    }
}
