using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Tab control base of the dialog and main-window tab controls.
	/// </summary>
	public class FlatTabControl : TabControl
	{
		public FlatTabControl()
		{
		}
	}
}
