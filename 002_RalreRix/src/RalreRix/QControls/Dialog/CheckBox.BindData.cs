/*
 * Describes the bindable side of the dialog CheckBox: Type names the control type, and Bindings
 * returns the names of the CheckBox properties that can be bound.
 */
using System;
using System.Collections;

namespace RalreRix.QControls.Dialog
{
  /// <summary>
  /// Summary description for CheckBoxBindable.
  /// </summary>
  public class CheckBoxBindable : IBindable
  {
    /// <summary>
    /// Bindings returns this array itself as an IList, so every caller shares one instance and,
    /// because it is an array, cannot add or remove entries.
    /// </summary>
    private string[] _bindings = new string[]{
               "Descriptor",
               "HelpUrl", "ObjIndex", "UpdImm", "Checked",
               "MultiString", "Sorted", "MultiDelimiter", "Position",
               "Brackets", "Quotes", "Apostrophes", "IsChecked",
							 "SaveNotIfDef", "IsVisible", "IsEnabled", "OnChecked",
               "OnCheckedEmpty", "OnCheckedAdd", "OnCheckedRemove",
							 "OnUnchecked", "OnUncheckedEmpty", "OnUncheckedAdd",
               "OnUncheckedRemove"
             };
    public CheckBoxBindable()
    {}

    public Type Type{ get { return typeof(CheckBox); }}
    public IList Bindings{ get { return _bindings; }}
  }
}
