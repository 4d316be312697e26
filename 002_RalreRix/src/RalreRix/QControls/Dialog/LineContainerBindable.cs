/*
 * Names the control type these bindings belong to and returns its four fixed binding names as a
 * list.
 */
using System;
using System.Collections;
using CyveRio.DsgControls;

namespace RalreRix.QControls.Dialog
{
	public class LineContainerBindable:IBindable
	{
		public Type Type{
			get{return typeof(LineContainer);}
		}

		private string[] _bindings = new string[]{"Descriptor","HelpUrl","ObjIndex","IsEnabled"};

		public IList Bindings{
			get{return _bindings;}
		}
	}
}
