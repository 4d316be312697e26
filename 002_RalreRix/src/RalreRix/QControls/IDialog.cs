using System;
using System.Collections;
using System.Drawing;

namespace RalreRix.QControls
{
	/// <summary>
	/// A control of a designed dialog: XmlFormatter writes the properties named in RefList, the
	/// binding and the children of every control that implements it.
	/// </summary>
	public interface IDialog
	{
		Point Location { get; set; }
		Size Size { get; set; }
		BindTo BindTo { get; set; }
		ArrayList RefList { get; }
		CyveRio.DsgControls.LanguageContainer LanguageText { get; set; }
		CyveRio.DsgControls.LanguageContainer ToolTipText { get; set; }
		void UpdateLang(string lng);
		void PropertyValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e);
	}

	/// <summary>A control type the dialog designer offers (Dialog collects them by reflection).</summary>
	public interface IDesignable
	{
		Type Type { get; }
	}

	/// <summary>Marks controls that show a picture from the database.</summary>
	public interface IPictureControl
	{
	}

	/// <summary>Marks controls that show an SVG drawing.</summary>
	public interface ISvgControl
	{
	}

	public enum BindToTyp { NoBinding, LocalBinding, GlobalBinding }

	public enum ItemListListTyp { ItemList, PopupList }

	public enum ItemListTextTyp { OnlyValue, ValueText, ValueTextLng }
}

namespace RalreRix.QControls.Dialog
{
	public enum ButtonAction { None, OK, Cancel }
}

namespace RalreRix
{
	/// <summary>
	/// Input patterns of entry fields; the names are those 004's GSysString checks. Not in
	/// QControls.Dialog: XmlFormatter takes every element whose name is a type there for a control.
	/// </summary>
	public enum InputPatternType { None, Alphabetical, FileName, Integer, Decimal, Angle, AlphaNumeric1, AlphaNumeric2, Scientific, UnsignedInteger, UnsignedDecimal }

	/// <summary>The binding names a dialog control type offers.</summary>
	public interface IBindable
	{
		Type Type { get; }
		IList Bindings { get; }
	}
}
