using System.Windows.Forms;

namespace CyveRio.MagicLibrary.Controls
{
	/// <summary>
	/// Page of the designer's tab control: a panel with a title.
	/// </summary>
	public class TabPage : Panel
	{
		private string title;

		public TabPage()
		{
		}

		public TabPage(string title)
		{
			this.title = title;
		}

		/// <summary>
		/// Shown on the tab; a change repaints the tab strip.
		/// </summary>
		public string Title
		{
			get { return title; }
			set { title = value; if (Parent != null) Parent.Invalidate(); }
		}
	}
}
