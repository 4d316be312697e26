using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Text box that raises EnterPressed, CuupPressed and CudwPressed for the Enter, Up and Down
	/// keys, and takes a flat style with a FlatAppearance.
	/// </summary>
	public class ExtTextBox : TextBox
	{
		private FlatStyle flatStyle = FlatStyle.Standard;
		private FlatAppearance flatAppearance = new FlatAppearance();

		public event EventHandler EnterPressed;
		public event EventHandler CuupPressed;
		public event EventHandler CudwPressed;

		public ExtTextBox()
		{
		}

		/// <summary>
		/// Flat draws a single border when the FlatAppearance has a border size, else none;
		/// every other style keeps the 3D border.
		/// </summary>
		public FlatStyle FlatStyle
		{
			get { return flatStyle; }
			set { flatStyle = value; ApplyFlatStyle(); }
		}

		public FlatAppearance FlatAppearance
		{
			get { return flatAppearance; }
			set { flatAppearance = value; ApplyFlatStyle(); }
		}

		private void ApplyFlatStyle()
		{
			if (flatStyle == FlatStyle.Flat)
				BorderStyle = (flatAppearance != null && flatAppearance.BorderSize > 0) ? BorderStyle.FixedSingle : BorderStyle.None;
			else
				BorderStyle = BorderStyle.Fixed3D;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Enter:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Enter raises EnterPressed and adds no line break; Up and Down raise their events and
		/// then go on to the base handling.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Enter:
					OnEnterPressed(EventArgs.Empty);
					e.SuppressKeyPress = true;
					break;
				case Keys.Up:
					OnCuupPressed(EventArgs.Empty);
					break;
				case Keys.Down:
					OnCudwPressed(EventArgs.Empty);
					break;
			}
			base.OnKeyDown(e);
		}

		protected virtual void OnEnterPressed(EventArgs ea)
		{
			if (EnterPressed != null)
				EnterPressed(this, ea);
		}

		protected virtual void OnCuupPressed(EventArgs ea)
		{
			if (CuupPressed != null)
				CuupPressed(this, ea);
		}

		protected virtual void OnCudwPressed(EventArgs ea)
		{
			if (CudwPressed != null)
				CudwPressed(this, ea);
		}
	}
}
