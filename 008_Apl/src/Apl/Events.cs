/*
 * Event argument types that carry the statement involved in an active-line change, or in a
 * statement change along with a column.
 */
using System;

namespace Apl {
	public partial class LSEActiveLineChangedEventArgs : EventArgs {
		public LSEActiveLineChangedEventArgs(GKQStatement pb) {
			_Statement = pb;
		}
	};

	public partial class LSEStmChangedEventArgs : EventArgs {
		public int _col;
		public LSEStmChangedEventArgs(GKQStatement pb, int col) {
			_Statement = pb;
			_col = col;
		}
	};
}
