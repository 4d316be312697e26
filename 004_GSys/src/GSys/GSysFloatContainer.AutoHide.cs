using System.Drawing;
using System.Windows.Forms;

namespace GSys {
	public partial class GSysFloatContainer {
		private bool _Collapsed;

		/// <summary>
		/// Records the current size as the container's width and height (the layout uses them);
		/// a collapsed auto-hide container keeps its open size.
		/// </summary>
		public void UpdateWH(bool besteffort) {
			if (!_Collapsed) {
				_TheWidth = Width;
				_TheHeight = Height;
			}
		}

		/// <summary>
		/// Switching auto-hide on remembers the open size; switching it off reopens the container.
		/// </summary>
		private void UpdateAWH(bool autohide) {
			if (autohide) {
				_AHW = Width;
				_AHH = Height;
			} else if (_Collapsed) {
				Expand();
			}
		}

		/// <summary>
		/// Timer tick of the main window: an auto-hide container without focus and without the
		/// mouse over it shrinks to its header; it opens again when the mouse comes back.
		/// </summary>
		public void HandleAutoHideTick() {
			if (!_AutoHide || LockAutoHide || !Visible || !IsHandleCreated)
				return;
			bool over = ClientRectangle.Contains(PointToClient(Cursor.Position));
			if (over || _HasFocus) {
				if (_Collapsed) Expand();
			} else if (!_Collapsed) {
				_AHW = Width;
				_AHH = Height;
				_Collapsed = true;
				Height = _Header.Height;
			}
		}

		private void Expand() {
			_Collapsed = false;
			if (_AHH > 0) Height = _AHH;
		}
	}
}
