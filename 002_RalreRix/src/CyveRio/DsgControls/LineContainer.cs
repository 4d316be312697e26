using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Summary description for LineContainer.
	/// </summary>
	[Designer(typeof(LineContainerDesigner))]
	public class LineContainer:System.Windows.Forms.Panel
	{
		/// <summary>
		/// Designer base panel. Its designer attribute is replaced in the derived Dialog
		/// LineContainer.
		/// </summary>
		public LineContainer()
		{
		}
	}
}
