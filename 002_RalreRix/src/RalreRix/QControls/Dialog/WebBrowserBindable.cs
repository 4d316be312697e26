/*
 * Describes which properties of the dialog WebBrowser can be bound: Type names the control class,
 * and Bindings returns four fixed property names as a fixed-size array through IList.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CyveRio.DsgControls;
using RalreRix.QDesigner;
using RalreRix.QControls.PropertyFormatter;


namespace RalreRix.QControls.Dialog
{
	public class WebBrowserBindable : IBindable
	{
		public System.Type Type
		{
			get
			{
				return typeof(WebBrowser);
			}

		}

		public IList Bindings
		{
			get
			{
				return _bindings;
			}
		}
		
		private string[] _bindings = new string[]{"Descriptor", "HelpUrl", "ObjIndex", "IsEnabled"}; 

		public WebBrowserBindable()
		{
			
		}
		
	}
}
