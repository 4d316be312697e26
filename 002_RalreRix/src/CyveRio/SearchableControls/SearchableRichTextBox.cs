using System.Windows.Forms;

namespace CyveRio.SearchableControls
{
	/// <summary>
	/// Rich text box of the XML edit control's text view.
	/// </summary>
	public class SearchableRichTextBox : RichTextBox
	{
		public SearchableRichTextBox()
		{
		}
	}
}
