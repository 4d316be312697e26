/*
 * Reports through IBindable that Table exposes three bindable properties: ObjIndex, HelpUrl and
 * TableHeader.
 */
using System;
using System.Collections;

namespace RalreRix.QControls.Dialog {

	public class TableBindable: IBindable {

		private string[] _bindings=new string[]{"ObjIndex", "HelpUrl", "TableHeader"};

		public TableBindable() {
		}

		public Type Type {
			get {
				return typeof(Table);
			}
		}
	
		public IList Bindings {
			get {
				return _bindings;
			}
		}
	}
}
