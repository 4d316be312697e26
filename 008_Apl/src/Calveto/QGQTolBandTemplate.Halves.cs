using System;
using System.Windows.Forms;
using Apl;
using GSys;
using static Apl.GQTolBandSeg;

namespace Calveto {
	// The missing halves of the tolerance-band editor: the display's plot, and one list row per
	// segment (type, correction, position, radius/height, smooth, as the list's columns).

	public partial class GQTolBandDisplay {
		void InitInst() {
			_Plot = new GSPLinPlot();
			Dock = DockStyle.Fill;
		}
	}

	public partial class GQTolBandListView {
		static readonly TypCol[] ColumnValues = { TypCol.Cor, TypCol.Pos, TypCol.Rad, TypCol.Smt };

		unsafe ListViewItem CreateListViewItem(GQTolBandSeg sgm) {
			ListViewItem li = new ListViewItem(sgm.Text);
			foreach (TypCol c in ColumnValues) {
				bool ok;
				string s = sgm.NthValString(c, &ok);
				li.SubItems.Add(ok ? s : "");
			}
			li.Tag = sgm;
			return li;
		}

		/// <summary>
		/// The actual points become the band: one line segment ending at each point (position,
		/// correction).
		/// </summary>
		unsafe void ExecAPtsToSegments() {
			Items.Clear();
			int n = _APts == null ? 0 : Module1.PtsCount(_APts);
			for (int i = 1; i <= n; i++) {
				double x, y;
				if (!Module1.PtsGetXY(_APts, i, &x, &y))
					continue;
				GQTolBandSeg sgm = GQTolBandSeg.CreateSeg(SgType.Line);
				sgm.SetNthValue(TypCol.Pos, x.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
				sgm.SetNthValue(TypCol.Cor, y.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
				Items.Add(CreateListViewItem(sgm));
			}
			LinkSegments();
			Refresh();
		}

		/// <summary>The segments' end points become the actual points.</summary>
		unsafe void ExecSegmentsToAPts() {
			if (_APts == null)
				return;
			Module1.PtsClear(_APts);
			foreach (ListViewItem li in Items) {
				GQTolBandSeg sgm = li.Tag as GQTolBandSeg;
				if (sgm != null)
					Module1.PtsAddXY(_APts, sgm[TypCol.Pos], sgm[TypCol.Cor]);
			}
		}
	}
}
