/*
 * Edits a BindTo in place: the user picks no binding, a global binding by name, or a local binding
 * edited in a nested EditBinding. The radio buttons' CheckedChanged handler shows the matching
 * input and relays out the control's height. CheckInputs validates the current choice, and
 * GetBindFromForm writes the type and name, or the nested editor's values, back into the same
 * object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Util = CyveRio.DsgControls.Util;
using static CyveRio.DsgControls.Util;

namespace RalreRix.QControls
{
	public class EditBindToTyp : UserControl, IToolTip
	{
		/// <summary>
		/// The same reference is handed to ucEditBinding, so both write into one object.
		/// </summary>
		private BindTo bindTo;
		private EditBinding ucEditBinding;
		private System.Windows.Forms.RadioButton rbtNoBinding;
		private RalreRix.Controls.LabeledTextBox lbtBindTo;
		private System.Windows.Forms.RadioButton rbtGlobalBinding;
		private System.Windows.Forms.RadioButton rbtLocalBinding;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public EditBindToTyp(BindTo bt, int width)
		{
			InitializeComponent();

			bindTo = bt;

			// A width of zero or less falls back to 300, and the nested editor is built with the
			// final Width.
			Width = width > 0 ? width : 300;

			lbtBindTo.Text = bindTo.BindName;

			ucEditBinding = new EditBinding(Width);
			ucEditBinding.BindTo = bt;
			ucEditBinding.Visible = false;
			// Resizing the nested editor re-runs SetControls so this control's Height follows it.
			ucEditBinding.SizeChanged += new EventHandler(ucEditBinding_SizeChanged);
			this.Controls.Add(ucEditBinding);


			// ucEditBinding must exist before this switch, because checking a button fires
			// rbtBinding_CheckedChanged, which touches it; an unlisted type leaves the designer
			// default, no binding, checked.
			switch (bindTo.BindToTyp)
			{
				case BindToTyp.NoBinding:
					this.rbtNoBinding.Checked = true;
					break;

				case BindToTyp.GlobalBinding:
					this.rbtGlobalBinding.Checked = true;
					break;

				case BindToTyp.LocalBinding:
					this.rbtLocalBinding.Checked = true;
					break;
			}

			Util.SetLanguageDependStrings(this);
		}

		public ToolTip toolTip
		{
			set
			{
				toolTip1 = value;
			}
			get
			{
				return toolTip1;
			}
		}
		public void GetBindFromForm()
		{

			// If no button is checked, the stored type is kept.
			if (rbtNoBinding.Checked)
			{
				bindTo.BindToTyp = BindToTyp.NoBinding;
			}
			else if (rbtGlobalBinding.Checked)
			{
				bindTo.BindToTyp = BindToTyp.GlobalBinding;
			}
			else if (rbtLocalBinding.Checked)
			{
				bindTo.BindToTyp = BindToTyp.LocalBinding;
			}

			switch (bindTo.BindToTyp)
			{
				case BindToTyp.NoBinding:
					break;
				case BindToTyp.GlobalBinding:
					// Only the global case copies a name, while the local case hands over to the
					// nested editor holding the same BindTo.
					bindTo.BindName = lbtBindTo.Text;
					break;
				case BindToTyp.LocalBinding:
					ucEditBinding.GetBindFromForm();
					break;
			}

		}


		/// <summary> 
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode fr die Designeruntersttzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge2ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.rbtNoBinding = new System.Windows.Forms.RadioButton();
			this.lbtBindTo = new RalreRix.Controls.LabeledTextBox();
			this.rbtGlobalBinding = new System.Windows.Forms.RadioButton();
			this.rbtLocalBinding = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// rbtNoBinding
			// 
			this.rbtNoBinding.Checked = true;
			this.rbtNoBinding.Location = new System.Drawing.Point(8, 8);
			this.rbtNoBinding.Name = "rbtNoBinding";
			this.rbtNoBinding.Size = new System.Drawing.Size(152, 24);
			this.rbtNoBinding.TabIndex = 30;
			this.rbtNoBinding.TabStop = true;
			this.rbtNoBinding.Text = "kein Binding";
			this.rbtNoBinding.CheckedChanged += new System.EventHandler(this.rbtBinding_CheckedChanged);
			// 
			// lbtBindTo
			// 
			this.lbtBindTo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbtBindTo.Horizontal = 100;
			this.lbtBindTo.Label = "BindTo";
			this.lbtBindTo.Location = new System.Drawing.Point(168, 32);
			this.lbtBindTo.Name = "lbtBindTo";
			this.lbtBindTo.Size = new System.Drawing.Size(240, 20);
			this.lbtBindTo.TabIndex = 28;
			this.lbtBindTo.TextBackColor = System.Drawing.Color.White;
			this.lbtBindTo.ToolTipText = "";
			this.lbtBindTo.Visible = false;
			// 
			// rbtGlobalBinding
			// 
			this.rbtGlobalBinding.Location = new System.Drawing.Point(8, 32);
			this.rbtGlobalBinding.Name = "rbtGlobalBinding";
			this.rbtGlobalBinding.Size = new System.Drawing.Size(152, 24);
			this.rbtGlobalBinding.TabIndex = 27;
			this.rbtGlobalBinding.Text = "globales Binding";
			this.rbtGlobalBinding.CheckedChanged += new System.EventHandler(this.rbtBinding_CheckedChanged);
			// 
			// rbtLocalBinding
			// 
			this.rbtLocalBinding.Location = new System.Drawing.Point(8, 56);
			this.rbtLocalBinding.Name = "rbtLocalBinding";
			this.rbtLocalBinding.Size = new System.Drawing.Size(152, 24);
			this.rbtLocalBinding.TabIndex = 26;
			this.rbtLocalBinding.Text = "lokales Binding";
			this.rbtLocalBinding.CheckedChanged += new System.EventHandler(this.rbtBinding_CheckedChanged);
			// 
			// EditBindToTyp
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.rbtNoBinding);
			this.Controls.Add(this.lbtBindTo);
			this.Controls.Add(this.rbtGlobalBinding);
			this.Controls.Add(this.rbtLocalBinding);
			this.Name = "EditBindToTyp";
			this.Size = new System.Drawing.Size(496, 88);
			this.ResumeLayout(false);

		}
		#endregion

		private void rbtBinding_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = sender as RadioButton;
			// A switch fires this for the button losing its check and for the one gaining it, and
			// only the latter changes visibility, though SetControls runs both times.
			if (rb != null && rb.Checked)
			{
				this.lbtBindTo.Visible = false;
				this.ucEditBinding.Visible = false;
				if (! rbtNoBinding.Checked)
				{
					if (rbtGlobalBinding.Checked)
					{
						this.lbtBindTo.Visible = true;
					}
					else if (rbtLocalBinding.Checked)
					{
						this.ucEditBinding.Visible = true;
					}
				}
			}
			SetControls();
		}
		private void SetControls()
		{
			this.SuspendLayout();
			// Layout starts below the radio buttons at the scaled 88-pixel designer height; with
			// scale 1 and a visible ucEditBinding of height 120, it goes to y=88 and Height
			// becomes 208.
			int py = Util.ScaledY(88);
			foreach (Control c in Controls)
			{
				if (c == rbtNoBinding || c == rbtGlobalBinding || c == rbtLocalBinding || c == lbtBindTo || ! c.Visible)
					continue; // Leave all these controls

				c.Location = new System.Drawing.Point(0, py);
				py = Math.Max(py, c.Top + c.Height);
			}
			this.Height = py;
			this.ResumeLayout();
		}

		private void ucEditBinding_SizeChanged(object sender, EventArgs e)
		{
			SetControls();
		}

		public bool CheckInputs()
		{
			bool b = true;
			if (this.rbtGlobalBinding.Checked)
			{
				string bindTo = this.lbtBindTo.Text;
				if (bindTo == null || bindTo.Length < 1)
				{
					b = false;
					MessageBox.Show(this, Util.GetLng("noNameInGlobalBinding"), Util.GetLng("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return(false);
				}
				// The empty case returned above, so index 0 exists here.
				if (Char.IsDigit(bindTo,0))
				{
					b = false;
					MessageBox.Show(this, Util.GetLng("FirstInBindToIsDigit"), Util.GetLng("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return(false);
				}
			}
			else if (rbtLocalBinding.Checked)
			{
				b &= ucEditBinding.CheckInputs();
			}
			return b;
		}
	}
}
