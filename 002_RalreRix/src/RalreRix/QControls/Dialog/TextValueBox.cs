namespace RalreRix.QControls.Dialog
{
	/// <summary>The toolbox's text value box: a ValueBox written as its own DLP element.</summary>
	public class TextValueBox : ValueBox
	{
	}
}
