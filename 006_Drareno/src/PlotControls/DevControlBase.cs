/*
 * Abstract base for controls that display a DeviationList. It creates the list, exposes it as
 * Deviations, and sends both its value-change and selection-change events to one virtual
 * OnListChanged, which repaints the control unless a subclass overrides it.
 */
using System;
using System.ComponentModel;
using Drareno.PlotControls.Data;

namespace Drareno.PlotControls
{
	public abstract class DevControlBase : ControlBase
	{
		// data members
		protected DeviationList _list;

		public DevControlBase()
		{
			_list = new DeviationList();
			_list.ValuesChanged += new EventHandler(OnListChanged);
			_list.SelectionChanged += new EventHandler(OnListChanged);
		}

		[Category("Content")]
		public DeviationList Deviations
		{
			get { return _list; }
		}
			
		private void OnListChanged(object sender, EventArgs e)
		{
			OnListChanged();
		}

		protected virtual void OnListChanged()
		{
			Invalidate();
		}
	}
}
