/*
 * Lists the binding names a DialogInfo accepts: Type reports typeof(DialogInfo), and Bindings
 * exposes a fixed array of 22 names as an IList.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections;

namespace RalreRix.QControls {
	public class DialogInfoBindable:IBindable {
		public System.Type Type {
			get {return typeof(DialogInfo);}
		}

		public IList Bindings {
			get {return _bindings;}
		}

		/// <summary>
		/// The array is returned directly and has a fixed size, so calling Add or Remove through
		/// the IList throws NotSupportedException.
		/// </summary>
		private string[] _bindings = { 
										 "Descriptor","ObjIndex","Checked","MultiString","Position","Brackets","Quotes","Apostrophes",
										 "IsChecked","IsUnchecked","IsEnabled","OnChecked","OnCheckedEmpty",
										 "OnCheckedAdd","OnCheckedRemove","OnUnchecked","OnUncheckedEmpty",
										 "OnUncheckedAdd","OnUncheckedRemove","ToExecute","Picture","ItemList"
									 };

	}
}
