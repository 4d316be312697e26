using System;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Display attributes of a mask entry; an escape sequence may combine several.
	/// </summary>
	[Flags]
	public enum EntryMode
	{
		Normal = 0,
		Bold = 1,
		Underscore = 2,
		Blinking = 4,
	}

	/// <summary>
	/// Kind of a mask entry: fixed text or an input field.
	/// </summary>
	public enum EntryType
	{
		Static,
		Variable,
	}

	public enum TextLineType
	{
		Invalid,
		Static,
		Variable,
	}

	/// <summary>
	/// Where a new node goes, relative to the selected node.
	/// </summary>
	public enum InsertPosition
	{
		None,
		Before,
		Behind,
		Child,
	}

	public enum TreeViewMode
	{
		None,
		Explorer,
	}

	public enum EditTreeViewMode
	{
		None,
		SingleNode,
	}

	public enum DashStyleFilter
	{
		System,
		Custom,
	}

	public enum FileDialogStyle
	{
		Folder,
		SaveBox,
	}

	/// <summary>
	/// The action part of a menu text box. The MenuAction* names are the spelling of the dialog
	/// pages: invisible = None, visible = Button.
	/// </summary>
	public enum MenuActionStyle
	{
		None,
		Label,
		Button,
		MenuActionInvisible = None,
		MenuActionVisible = Button,
	}

	/// <summary>
	/// The input part of a menu text box. The MenuInput* names are the spelling of the dialog
	/// pages: by menu = None (input only through the menu), by text box = Text, by combo box
	/// list = Combo.
	/// </summary>
	public enum MenuInputStyle
	{
		None,
		Text,
		Combo,
		MenuInputByMenu = None,
		MenuInputByTextBox = Text,
		MenuInputByComboBoxList = Combo,
	}

	public enum DBListTyp
	{
		None,
		NoList,
		GlobalList,
		LocalList,
		DBObjects,
	}

	public enum DsgTableStyle
	{
		Typ0,
		Typ1,
		Typ2,
	}

	/// <summary>
	/// The grid's selection modes under the table's own name (same values).
	/// </summary>
	public enum TableSelectionMode
	{
		CellSelect = System.Windows.Forms.DataGridViewSelectionMode.CellSelect,
		FullRowSelect = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect,
		FullColumnSelect = System.Windows.Forms.DataGridViewSelectionMode.FullColumnSelect,
		RowHeaderSelect = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect,
		ColumnHeaderSelect = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect,
	}

	public enum SelectionTyp
	{
		OneRow,
		OneCell,
		MoreRows,
		MoreCells,
	}

	public enum MyKeys
	{
		None,
		Enter,
		Return,
	}

	/// <summary>
	/// Labels of a colour legend; 0 or less keeps the labels as parsed.
	/// </summary>
	public enum DrawValueMode
	{
		AllValues = 1,
		MDVTolWarning = 2,
		MDVTol = 3,
		TolOnly = 4,
		Jumper = 5,
	}

	/// <summary>
	/// Marks parsed items that carry a tag.
	/// </summary>
	public interface ITagged
	{
	}

	public delegate void LtbEventHandler(object sender, EventArgs e);
}
