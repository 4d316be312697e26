/*
 * Offers a drop-down trackbar for editing a float property in a property grid, in the range 0 to
 * 100. The panel, label and trackbar are built once in the constructor and reused for every edit.
 * EditValue stores the context and shows the panel, and while the drop-down is open OnValueChanged
 * writes each new trackbar value to the edited instance and to the matching selected components.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace RalreRix
{
	public class SliderEditor : UITypeEditor 
	{
		Panel	_panel;
		Label   _label;
		TrackBar _tracker;
		ITypeDescriptorContext _context;

		public SliderEditor() 
		{
			_panel = new Panel(  );
			_label		= new Label(  );
			_tracker	= new TrackBar(  );
			_panel.Size  = new Size( 160, 32 );
			_panel.Controls.Add( _tracker );
			_panel.Controls.Add( _label );
			_label.Size = new Size( 28, 24 );
			_label.Font = new Font( "Arial", 8f, FontStyle.Bold );
			_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			_label.Dock = DockStyle.Left;
			_label.Text = "0";
			_tracker.Dock = DockStyle.Fill;
			_tracker.Maximum = 100;
			_tracker.Minimum = 0;
			_tracker.TickFrequency = 5;
			_tracker.ValueChanged += new System.EventHandler( OnValueChanged );
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context) 
		{
			return false;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
		{
			_context = context;
			// value must be a boxed float; it is clamped to 0..100 and truncated, so 42.7 becomes
			// 42 and 150 becomes 100. Since _context is already set, a changed tracker value here
			// already writes back through OnValueChanged.
			_tracker.Value = (int)Math.Min( Math.Max( (float)value, 0f ), 100f );
			if (context != null && context.Instance != null && provider != null ) 
			{
				IWindowsFormsEditorService svc = provider.GetService( typeof(IWindowsFormsEditorService) ) as IWindowsFormsEditorService;
				if (svc != null) 
				{
					svc.DropDownControl( _panel);
				}
			}
			// DropDownControl returns when the drop-down closes, so this returns the last trackbar
			// value as a float; without the editor service it is just the clamped input.
			return (float)_tracker.Value;
		}

		private void OnValueChanged( object source, EventArgs args ) 
		{
			_label.Text = _tracker.Value.ToString();

			if(_context != null) 
			{
				PropertyDescriptor prop = _context.PropertyDescriptor;

				if(_context.Instance != null)
					prop.SetValue(_context.Instance, _tracker.Value);

				// set value on the selected components of the container
				if(_context.Container != null && _context.Container.Components != null) 
				{
					foreach(object component in _context.Container.Components) 
						if(prop.ComponentType.IsInstanceOfType(component) && IsSelected(component))
							prop.SetValue(component, _tracker.Value);
				}
			}
		}

		private bool IsSelected( object component ) 
		{
			// With several components selected, Instance is an object array and membership is
			// checked in it; otherwise only the single instance counts.
			object[] selected = _context.Instance as object[];
			if(selected != null)
				return Array.IndexOf(selected, component) >= 0;
			return component == _context.Instance;
		}
	}
}
