using System.Windows.Forms;
using Drareno.Services;

namespace RensaTec
{
	/// <summary>
	/// The tool-align dialog with a target position (X, Y, Z; R only for a rotary table) and the
	/// coordinate system (CSY) it is given in. Actual also takes the machine's position and active
	/// coordinate system.
	/// </summary>
	public class ToolMoveAndAlignDialog : ToolAlignDialog
	{
		private ComboBox cbxCsy;
		private ValueTextBox vtbX;
		private ValueTextBox vtbY;
		private ValueTextBox vtbZ;
		private ValueTextBox vtbR;

		public ToolMoveAndAlignDialog()
		{
			this.Text = "Move and align tool";
			this.cbxCsy = (ComboBox)AddField("CSY", "Coordinate system", new ComboBox());
			this.vtbX = AddValue("X", "X", -99999, 99999);
			this.vtbY = AddValue("Y", "Y", -99999, 99999);
			this.vtbZ = AddValue("Z", "Z", -99999, 99999);
			this.vtbR = AddValue("R", "R", -360, 360);
			this.vtbR.Visible = false;
			this.Controls.Find("lblR", true)[0].Visible = false;
		}

		public ComboBox.ObjectCollection CsyList
		{
			get { return this.cbxCsy.Items; }
			set
			{
				if (value == this.cbxCsy.Items)
					return;
				this.cbxCsy.Items.Clear();
				foreach (object csy in value)
					this.cbxCsy.Items.Add(csy);
			}
		}

		public void SetValues(CKPos pos, CKD3 pa, CKD3 sa)
		{
			SetPosition(pos);
			SetValues(pa, sa);
		}

		private void SetPosition(CKPos pos)
		{
			this.vtbX.Value = pos.X;
			this.vtbY.Value = pos.Y;
			this.vtbZ.Value = pos.Z;
			this.vtbR.Value = pos.R;
		}

		/// <summary>
		/// The machine has a rotary table: its angle R is asked for too.
		/// </summary>
		public void SetForTable()
		{
			this.vtbR.Visible = true;
			this.Controls.Find("lblR", true)[0].Visible = true;
		}

		protected override void TakeActual()
		{
			base.TakeActual();
			SetPosition(dme.GetXYZR());
			this.cbxCsy.Text = dme.GetActiveCsyName().Name;
		}
	}
}
