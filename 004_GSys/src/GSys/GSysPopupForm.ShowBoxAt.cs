using System.Drawing;
using System.Windows.Forms;

namespace GSys
{
	public partial class GSysPopupForm
	{
		/// <summary>
		/// Shows the form modally at screen point p; OnActivated fits it to the screen.
		/// </summary>
		public DialogResult ShowBoxAt(Point p)
		{
			this._Loc = p;
			return this.ShowDialog();
		}
	}
}
