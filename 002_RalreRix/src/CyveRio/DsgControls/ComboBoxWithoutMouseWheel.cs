/*
 * Combo box that can suppress Up and Down key presses: a wheel event sets a flag that the next
 * key-down reads and clears, suppressing Up/Down when flagged with the wheel disabled, or
 * unflagged with cursor keys disabled.
 */
using System.Windows;
using System.Windows.Forms;

namespace CyveRio.DsgControls {
	public class ComboBoxWithoutMouseWheel : ComboBox {
		private bool enableCursorKeys;
		public bool _EnableCursorKeys {
			get {
				return enableCursorKeys;
			}
			set {
				enableCursorKeys = value;
			}
		}

		private bool enableMouseWheel;
		public bool _EnableMouseWheel {
			get {
				return enableMouseWheel;
			}
			set {
				enableMouseWheel = value;
			}
		}

		/// <summary>
		/// Treats the four arrow keys as input keys; every other key gets false.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {

			bool result = false;

			switch(keyData) {
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right: result = true; break;
			}

			return result;
		}

		private bool wheeling;
		protected override void OnKeyDown(KeyEventArgs e) {
			if(e.KeyData == Keys.Down || e.KeyData == Keys.Up) {
				if(wheeling && !this._EnableMouseWheel) e.SuppressKeyPress = true;
				if(!wheeling && !this._EnableCursorKeys) e.SuppressKeyPress = true;
			}

			wheeling = false;
			base.OnKeyDown(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			wheeling = true;
			base.OnMouseWheel(e);
		}
	}
}
