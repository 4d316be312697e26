using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Svg
{
	/// <summary>
	/// Drop-down editor for an integer property; values are clamped to the range 0 to 100.
	/// </summary>
	public class SliderEditor : UITypeEditor
	{
		private Panel _panel;			// Panel, as GUI container
		private Label _label;			// Label used as value-display in edit mode
		private TrackBar _tracker;		// Tracker to change value
		private ITypeDescriptorContext _context;	// reference to context of value, which shold be altered by slider

		// Standard constructor - initializes controls and assigns event handler
		public SliderEditor() : base()
		{
			_panel = new Panel();
			_label = new Label();
			_tracker = new TrackBar();

			_panel.Size = new Size(160, 32);
			_panel.Controls.Add(_tracker);
			_panel.Controls.Add(_label);
			
			_label.Size = new Size(28, 24);
			_label.Font = new Font("System", 8, FontStyle.Bold);
			_label.TextAlign = ContentAlignment.MiddleRight;
			_label.Dock = DockStyle.Left;
			_label.Text = "0";

			_tracker.Dock = DockStyle.Fill;
			_tracker.Maximum = 100;
			_tracker.Minimum = 0;
			_tracker.TickFrequency = 5;

			_tracker.ValueChanged += new EventHandler(OnValueChanged);
		}		

		// Don't draw in properietrs-window
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		// Drop down is to be used
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		// To be called when value should be altered
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			_context = context;

			// value must be boxed as an int, or the cast throws; out-of-range values are clamped
			// before they reach the TrackBar.
			_tracker.Value = Math.Min(Math.Max((int)value, 0), 100);

			if (context != null && context.Instance != null && provider != null)
			{
				IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
				
				if (editorService != null)
				{
					editorService.DropDownControl(_panel);
				}
			}
			
			// Writes happen live while the slider moves, not only on return. If the drop-down
			// cannot be shown, the clamped input comes back.
			return _tracker.Value;
		}
		
		// Event handler for tracker
		private void OnValueChanged(object source, EventArgs args)
		{
			_label.Text = _tracker.Value.ToString();
			
			if (_context != null)
			{
				PropertyDescriptor desc = _context.PropertyDescriptor;
				
				if (_context.Instance != null)
				{
					// The value is written to the edited instance and also to every component in
					// the container that has the edited property.
					desc.SetValue(_context.Instance, _tracker.Value);
				}

				// make sure all components in our context are updated
				if (_context.Container != null && _context.Container.Components != null)
				{
					foreach (object o in _context.Container.Components)
					{
						if (desc.ComponentType.IsInstanceOfType(o))
							desc.SetValue(o, _tracker.Value);
					}
				}
			}
		}
	}
}
