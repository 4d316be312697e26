using System;
using System.Drawing;
using System.Windows.Forms;
using Apl;
using GSys;
using static Apl.GQTolBandSeg;

namespace Calveto {
	// The missing halves of the tolerance-band editor: the display's plot and its drawing of the list's
	// segments, and one list row per segment (type, correction, position, radius/height, smooth, as the
	// list's columns).

	public partial class GQTolBandDisplay {
		private GQTolBandListView _ListView;

		void InitInst() {
			_Plot = new GSPLinPlot();
			Dock = DockStyle.Fill;
		}

		/// <summary>The segment list whose band the display draws.</summary>
		public GQTolBandListView ListView {
			get { return _ListView; }
			set { _ListView = value; Invalidate(); }
		}

		/// <summary>
		/// The plot is scaled to the segments' ranges (5% margin), then its axes and the list's segments
		/// are drawn, the selected segments in red.
		/// </summary>
		protected override unsafe void OnPaint(PaintEventArgs ea) {
			base.OnPaint(ea);
			GQTolBandSeg[] segs = _ListView == null ? null : _ListView.MakeSegmentArray();
			if (segs == null || segs.Length < 2)
				return;
			_ListView.LinkSegments();
			double x1 = double.MaxValue, x2 = double.MinValue, y1 = double.MaxValue, y2 = double.MinValue;
			foreach (GQTolBandSeg sgm in segs) {
				double a, b, c, d;
				sgm.GetM1M2(&a, &b, &c, &d);
				x1 = Math.Min(x1, Math.Min(a, b)); x2 = Math.Max(x2, Math.Max(a, b));
				y1 = Math.Min(y1, Math.Min(c, d)); y2 = Math.Max(y2, Math.Max(c, d));
			}
			double dx = x2 > x1 ? (x2 - x1) * 0.05 : 1, dy = y2 > y1 ? (y2 - y1) * 0.05 : 1;
			_Plot.SetM1M2(GSPBasePlot.Ax.Xax, (float)(x1 - dx), (float)(x2 + dx));
			_Plot.SetM1M2(GSPBasePlot.Ax.Yax, (float)(y1 - dy), (float)(y2 + dy));
			UpdateP1P2();
			_Plot.DrawAxes(ea.Graphics);
			using (Pen pen = new Pen(ForeColor))
				_ListView.PaintSegments(ea.Graphics, _Plot, pen);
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
