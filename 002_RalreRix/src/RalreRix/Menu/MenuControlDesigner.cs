/*
 * Designer for MenuControl that lists its MenuCommands as associated components of the control and
 * turns off the design-time grid.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace RalreRix.Menu
{
	public class MenuControlDesigner : ParentControlDesigner
	{
		public override ICollection AssociatedComponents
		{
			get
			{
				if (Control is MenuControl)
				{
					return ((MenuControl)Control).MenuCommands;
				}
				return base.AssociatedComponents; ;
			}
		}
		protected override bool DrawGrid { get { return false; } }
	}
}
