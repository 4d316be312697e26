/*
 * Lists the property names of MenuTextBox that can be bound; Bindings hands out this same array
 * typed as IList.
 */
using System;
using System.Collections;

namespace RalreRix.QControls.Dialog {
	/// <summary>
	/// Summary description for MenuTextBoxBindable.
	/// </summary>
	public class MenuTextBoxBindable : IBindable {
		private string[] _bindings = new string[] {"Descriptor",
													  "HelpUrl",
													  "ObjIndex",
													  "ToExecute",
													  "ItemList"};

		public Type Type {
			get { return typeof(MenuTextBox); }
		}
		public IList Bindings {
			get { return _bindings; }
		}
	}
}
