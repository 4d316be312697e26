using System.Windows.Forms;

namespace Drareno
{
	#region CaretMode enum
	/// <summary>
	/// Defines constants that specify the text-insertion mode of a 
	/// System.Windows.Forms.TextBox
	/// </summary>
	public enum CaretMode
	{
		/// <summary>
		/// Insert places typed text before existing characters; overwrite replaces them.
		/// </summary>
		InsertMode,
		OverwriteMode
	}
	#endregion
}
