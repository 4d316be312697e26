using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Track bar over a double range: the slider steps by Increment from Minimum to Maximum, and
	/// Value is rounded to DecimalPlaces (when 0 or more).
	/// </summary>
	public class ValueTrackBar : TrackBar
	{
		private double minimum = 0;
		private double maximum = 10;
		private double increment = 1;
		private double tickFrequency = 1;
		private double value = 0;
		private int decimalPlaces = 0;
		private bool setting = false;

		public ValueTrackBar()
		{
			UpdateSteps();
			ValueChanged += new EventHandler(this.ValueTrackBar_ValueChanged);
		}

		public new double Minimum
		{
			get { return minimum; }
			set { minimum = value; if (maximum < minimum) maximum = minimum; UpdateSteps(); }
		}

		public new double Maximum
		{
			get { return maximum; }
			set { maximum = value; if (minimum > maximum) minimum = maximum; UpdateSteps(); }
		}

		/// <summary>
		/// Step of the slider; a value of 0 or less is ignored.
		/// </summary>
		public double Increment
		{
			get { return increment; }
			set { if (value > 0) { increment = value; UpdateSteps(); } }
		}

		public new double TickFrequency
		{
			get { return tickFrequency; }
			set { tickFrequency = value; UpdateSteps(); }
		}

		public int DecimalPlaces
		{
			get { return decimalPlaces; }
			set { decimalPlaces = value; }
		}

		/// <summary>
		/// Kept inside Minimum..Maximum; the slider shows the nearest step.
		/// </summary>
		public new double Value
		{
			get { return value; }
			set { SetValue(value, true); }
		}

		/// <summary>
		/// Called for every change of Value, by the user or by code.
		/// </summary>
		protected virtual void OnValueChanged(double v)
		{
		}

		private void ValueTrackBar_ValueChanged(object sender, EventArgs e)
		{
			if (!setting)
				SetValue(minimum + base.Value * increment, false);
		}

		private void SetValue(double v, bool moveSlider)
		{
			if (v < minimum) v = minimum;
			if (v > maximum) v = maximum;
			if (decimalPlaces >= 0) v = Math.Round(v, Math.Min(decimalPlaces, 15));
			bool changed = v != value;
			value = v;
			if (moveSlider)
				SetSlider();
			if (changed)
				OnValueChanged(v);
		}

		private void SetSlider()
		{
			setting = true;
			try
			{
				int pos = (int)Math.Round((value - minimum) / increment);
				base.Value = Math.Max(base.Minimum, Math.Min(base.Maximum, pos));
			}
			finally { setting = false; }
		}

		private void UpdateSteps()
		{
			setting = true;
			try
			{
				int steps = (int)Math.Round((maximum - minimum) / increment);
				base.Minimum = 0;
				base.Maximum = Math.Max(steps, 0);
				base.SmallChange = 1;
				base.LargeChange = Math.Max(1, steps / 10);
				base.TickFrequency = Math.Max(1, (int)Math.Round(tickFrequency / increment));
			}
			finally { setting = false; }
			SetValue(value, true);
		}
	}
}
