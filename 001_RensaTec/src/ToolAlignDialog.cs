using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Services;

namespace RensaTec
{
	/// <summary>
	/// Asks for the primary (PA) and secondary (SA) tool directions, each as "(i, j, k)". Actual
	/// takes them from the machine's A/B angles; OK accepts only directions that parse and are not
	/// zero, and normalises them. Fields are reached by their control names.
	/// </summary>
	public class ToolAlignDialog : Form
	{
		protected IDMEService dme;
		private int rows;
		private FlowLayoutPanel flpButtons;
		private TextBox tbxPA;
		private TextBox tbxSA;

		public ToolAlignDialog()
		{
			this.Text = "Tool alignment";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.flpButtons = new FlowLayoutPanel();
			this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
			this.flpButtons.Height = 40;
			this.flpButtons.Dock = DockStyle.Bottom;
			this.flpButtons.Padding = new Padding(6);
			Button btnCancel = AddButton("btnCancel", "Cancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			Button btnOK = AddButton("btnOK", "OK");
			btnOK.Click += new EventHandler(btnOK_Click);
			Button btnActual = AddButton("btnActual", "Actual");
			btnActual.Click += new EventHandler(btnActual_Click);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.Controls.Add(this.flpButtons);
			this.tbxPA = (TextBox)AddField("PA", "Primary direction", new TextBox());
			this.tbxSA = (TextBox)AddField("SA", "Secondary direction", new TextBox());
		}

		public IDMEService DME
		{
			set { dme = value; }
		}

		/// <summary>
		/// Takes the active language from the databases and sets the texts LngUtil holds for it.
		/// </summary>
		public IDBsMgr DBsMgr
		{
			set
			{
				if (value != null)
				{
					LngUtil.ActiveLng = value.ActiveLanIdS;
					LngUtil.SetLanguageDependStrings(this);
				}
			}
		}

		public void SetValues(CKD3 pa, CKD3 sa)
		{
			this.tbxPA.Text = (pa != null) ? pa.ToString() : "";
			this.tbxSA.Text = (sa != null) ? sa.ToString() : "";
		}

		/// <summary>
		/// A number field takes str (clamped to its range), or val when str is empty; any other
		/// field takes str, a comma list in brackets.
		/// </summary>
		public void SetValue(string ctrnam, string str, double val)
		{
			Control[] found = this.Controls.Find(ctrnam, true);
			if (found.Length == 0)
				return;
			ValueTextBox vtb = found[0] as ValueTextBox;
			if (vtb == null)
				found[0].Text = StrUtil.AddBrackets(str, false);
			else if (str != null && str.Length > 0)
				ValueUtil.SetDouble(vtb, str);
			else
				vtb.Value = val;
		}

		/// <summary>
		/// The text of the named field; null when there is none.
		/// </summary>
		public string GetValue(string ctrnam)
		{
			Control[] found = this.Controls.Find(ctrnam, true);
			return (found.Length > 0) ? found[0].Text : null;
		}

		protected Control AddField(string name, string text, Control ctrl)
		{
			Label lbl = new Label();
			lbl.Name = "lbl" + name;
			lbl.Text = text;
			lbl.SetBounds(8, 12 + rows * 28, 130, 20);
			ctrl.Name = name;
			ctrl.SetBounds(140, 8 + rows * 28, 170, 20);
			this.Controls.Add(lbl);
			this.Controls.Add(ctrl);
			rows++;
			this.ClientSize = new Size(320, 16 + rows * 28 + this.flpButtons.Height);
			return ctrl;
		}

		protected ValueTextBox AddValue(string name, string text, double min, double max)
		{
			ValueTextBox vtb = new ValueTextBox();
			vtb.Minimum = min;
			vtb.Maximum = max;
			vtb.DecimalPlaces = 3;
			vtb.TextAlign = HorizontalAlignment.Right;
			return (ValueTextBox)AddField(name, text, vtb);
		}

		private Button AddButton(string name, string text)
		{
			Button btn = new Button();
			btn.Name = name;
			btn.Text = text;
			this.flpButtons.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// Fills the fields from the machine.
		/// </summary>
		protected virtual void TakeActual()
		{
			CKAB ab = dme.GetAB();
			CKD3[] dirs = dme.ConvertToolABToToolAln(ab.A, ab.B);
			SetValues(dirs[0], dirs[1]);
		}

		private void btnActual_Click(object sender, EventArgs e)
		{
			if (dme != null)
				TakeActual();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			foreach (TextBox tbx in new TextBox[] { this.tbxPA, this.tbxSA })
			{
				CKD3 dir = CKD3.FromString(tbx.Text.Trim());
				if (dir == null || !dir.DoNorm())
				{
					MessageBox.Show(this, "Invalid direction: " + tbx.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					tbx.Focus();
					return;
				}
				tbx.Text = dir.ToString();
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
