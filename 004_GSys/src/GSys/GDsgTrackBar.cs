/*
 * Design-time track bar bound to one data field: LoadBoundData copies the field into Value,
 * SaveBoundData writes Value back only when it has changed and the bar is enabled, and every value
 * change flags the dialog page for update.
 */
using System;
using System.Windows.Forms;


using CyveRio;


/*
   TorreVia_DsgTrackBar.cs
*/

namespace GSys
{
	public partial class GDsgTrackBar : BoundTrackBarBase
	{
	   protected double _InitialValue;

		public GDsgTrackBar (GXmlElement xml)
		{
			bool ok = false;
			try
			{
			   ExecStateFromXmlDoc (xml);
				ok = true;
			}
			finally
			{
			   if (! ok)
				{
				   Dispose (true);
				}
			}
		}

		public GDsgTrackBar ()
		{
		}

		public override bool Dirty
		{
		   get
			{
			   // Value is an integer, so any step away from _InitialValue exceeds the 1e-12
			   // tolerance.
			   double v = Convert.ToDouble (Value);

				return (Math.Abs (v - _InitialValue) > 1e-12);
			}
		}

		public override string GetValue (out bool ok, out bool b, out double v, out int i)
		{
			ok = false;
			b = false;
			v = double.MinValue;
			i = int.MinValue;

			return null;
		}

		public override bool SetValue (double v, string s, string t)
		{
			return false;
		}

		public override void ClearControlData ()
		{
		}

		public override void Reload ()
		{
		}

		protected override void ExecStateFromXmlDoc (GXmlElement inxml)
		{
		   base.ExecStateFromXmlDoc (inxml);
			DsgData.StateFromXmlDoc (inxml);
		}

		protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt)
		{
		   DsgData.StateToXmlDoc (inxml, fmt);
		   base.ExecStateToXmlDoc (inxml, fmt);
		}

		public override void UseBindInfo (GXmlElement bixml)
		{
		   LoadBoundData ();
		}

		/// <summary>
		/// Mirror of SaveBoundData: the bound field's value, within the bar's range.
		/// </summary>
		public override unsafe void LoadBoundData ()
		{
			double v;
			// Rounds half to even and then clamps, so v = 7.6 gives 8, or 5 when Maximum is 5;
			// Value is left unchanged when the control is unbound or the read fails.
			if (Bound && DscObj.AnyFldToValue (Dsc, &v))
				Value = Math.Max (Minimum, Math.Min (Maximum, (int)Math.Round (v)));
		}

		public override bool SaveBoundData ()
		{
		   bool isok = true;

		   if (Dirty && Enabled)
			{
			   double v = Convert.ToDouble (Value);
				// Returns the result of the write, and true when nothing needed saving.
				isok = DscObj.ValueToAnyFld (Dsc, NumFmt, v);
			}

			return isok;
		}

		protected override void OnClick (System.EventArgs ea)
		{
		   if (DialogPage != null)
		   	DialogPage.AssertIsFocusPage (true);
			base.OnClick (ea);
		}

		protected override void OnValueChanged (System.EventArgs ea)
		{
		   // Also fires when Value is set in code, so LoadBoundData flags the page as well.
		   MustUpdate ();
		   base.OnValueChanged (ea);
		}
	}
}
