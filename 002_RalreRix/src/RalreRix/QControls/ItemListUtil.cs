using CyveRio.DsgControls;
using System.Windows.Forms;
using RalreRix.QDesigner;

namespace RalreRix.QControls
{
	/// <summary>
	/// Summary description for ItemListUtil.
	/// </summary>
	public class ItemListUtil
	{
		/// <summary>
		/// Has no members.
		/// </summary>
		public ItemListUtil()
		{
		}
	}
}
