using System.Windows.Forms;

namespace GSys
{
	public partial class GXmlDsgData
	{
		/// <summary>
		/// Design data of control c: a new GSysControl for c is kept in DataTag, so BaseCtrl is c.
		/// </summary>
		public GXmlDsgData(Control c) : base(new GSysControl(c))
		{
		}

		/// <summary>
		/// Adds a designed child control to this node's control (the page, a group box, a panel ...).
		/// </summary>
		public void AddControl(Control child)
		{
			BaseCtrl.Controls.Add(child);
		}
	}
}
