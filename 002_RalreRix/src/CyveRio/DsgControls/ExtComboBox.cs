using System;
using System.Windows.Forms;

namespace CyveRio.DsgControls
{
	/// <summary>
	/// Combo box that raises EnterPressed, CuupPressed and CudwPressed for the Enter, Up and Down
	/// keys, and keeps a FlatAppearance for its flat style.
	/// </summary>
	public class ExtComboBox : ComboBox
	{
		private FlatAppearance flatAppearance = new FlatAppearance();

		public event EventHandler EnterPressed;
		public event EventHandler CuupPressed;
		public event EventHandler CudwPressed;

		public ExtComboBox()
		{
		}

		public FlatAppearance FlatAppearance
		{
			get { return flatAppearance; }
			set { flatAppearance = value; }
		}

		protected override bool IsInputKey(Keys keyData)
		{
			if (keyData == Keys.Enter)
				return true;
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Enter raises EnterPressed; Up and Down raise their events and still move the selection.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Enter:
					OnEnterPressed(EventArgs.Empty);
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
