/*
 * Declares the binding names that apply to the dialog TabPage type, as a fixed array of eight
 * names returned as an IList.
 */
using System;
using System.Collections;
using CyveRio.DsgControls;

namespace RalreRix.QControls.Dialog
{

	public class TabPageBindable : IBindable
	{

		#region IBindable Members

		private string[] _bindings  = {"Descriptor","HelpUrl","ObjIndex","UpdImm"
                                      ,"Checked","IsChecked","OnChecked","OnCheckedEmpty"
		};

		public Type Type
		{
			get
			{
				return typeof(TabPage);
			}
		}

		public IList Bindings
		{
			get
			{
				return _bindings;
			}
		}

		#endregion

		public TabPageBindable()
		{
			
		}

	}


}
