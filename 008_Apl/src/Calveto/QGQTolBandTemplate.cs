/*
 * Defines two tolerance-band segment types, a plot display control and a list view that holds the
 * segments in order. The list view keeps each segment in the Tag of a row and relinks all rows
 * into a Prev/Succ chain after every insert, remove or drop. PaintSegments walks that chain and
 * draws selected segments in red. The display control maps a 10% margin of its client area onto
 * its plot axes.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using GSys;
using Apl;
using static Apl.GQTolBandSeg;


namespace Calveto {
	/// <summary>
	/// Adds a smoothing side (Top, Bottom or None) to the base segment and exposes it through the
	/// Smt column. A new instance starts at Top.
	/// </summary>
	public class GQTolBandSegPar2PS : GQTolBandSeg {

		public enum SmoothOn {
			Bottom	= 2,
			Top	= 1,
			None	= 0
		}

		private SmoothOn bipv;

		public GQTolBandSegPar2PS() {
			bipv = SmoothOn.Top;
		}
		public SmoothOn Smooth { get { return bipv; } set { bipv = value; } }
		/// <summary>
		/// Takes the numeric form that the Smt column returns: -1 gives Top, 1 gives Bottom, and
		/// any other value, 0 included, gives None.
		/// </summary>
		public int iSmooth {
			set {
				if (value == -1)	bipv = SmoothOn.Top;
				else if (value == 1)	bipv = SmoothOn.Bottom;
				else			bipv = SmoothOn.None;
			}
		}

		#region overrides

		[System.Runtime.CompilerServices.IndexerName("Val")]
		public override double this[TypCol n] {
			get {
				double pv = 0;
				// Smt is answered here and never by the base: Top yields -1, Bottom yields 1, None
				// stays 0.
				if (n == TypCol.Smt) {
					switch (bipv) {
						case SmoothOn.Top:	pv = -1; break;
						case SmoothOn.Bottom:	pv =  1; break;
					}
				} else
					pv = base[n];
				return pv;
			}
		}
		public override string Text { get { return "Par2PS"; } }
		public override SgType SegType { get { return SgType.Par2PS; } }

		#region I/O

		public override unsafe string NthValString(TypCol n, bool* ok) {
			string pv = base.NthValString(n, ok);
			// Runs only when the base could not supply the column; a column other than Smt leaves
			// ok false.
			if (*ok == false) {
				if (*ok = (n == TypCol.Smt) ? true : false) {
					switch (bipv) {
						case SmoothOn.Bottom:	pv = "Bottom";	break;
						case SmoothOn.Top:	pv = "Top";	break;
						default:		pv = "None";	break;
					}
				}
			}
			return pv;
		}
		public override bool SetNthValue(TypCol n, string s) {
			bool bi = base.SetNthValue(n, s);
			// As in NthValString, the base handles every column it knows, and only an Smt value it
			// rejected sets the smoothing side here.
			if (bi == false) {
				if (bi = (n == TypCol.Smt) ? true : false)
					bipv = IsSmoothAt(s);
			}
			return bi;
		}

		#endregion I/O

		#region Copy

		/// <summary>
		/// P2X and P2Y are always copied, but the smoothing side only when the source is also a
		/// Par2PS; any other source leaves it unchanged.
		/// </summary>
		public override void Equal(GQTolBandSeg b) {
			P2X = b.P2X;
			P2Y = b.P2Y;
			if (b is GQTolBandSegPar2PS) {
				bipv = ((GQTolBandSegPar2PS)b).bipv;
			}
		}

		#endregion Copy


		#endregion overrides

		#region privates

		private void InitInst() {
			bipv = SmoothOn.Top;
		}

		/// <summary>
		/// Null or empty text gives None, text starting with 'B' gives Bottom, and any other
		/// non-empty text gives Top.
		/// </summary>
		private SmoothOn IsSmoothAt(string s) {
			SmoothOn rv = SmoothOn.None;
			if (s != null && s.Length > 0) {
				rv = (s[0] != 'B') ? SmoothOn.Top : SmoothOn.Bottom;
			}
			return rv;
		}
		#endregion privates
	}





	/// <summary>
	/// Adds nothing to the base except its display name and segment type.
	/// </summary>
	public class GQTolBandSegPar3P : GQTolBandSeg {

		public GQTolBandSegPar3P() {
			// currently nothing to do
		}

		#region overrides

		public override bool SetNthValue(TypCol n, string s) {
			return base.SetNthValue(n, s);
		}

		public override string Text { get { return "Par3P"; } }
		public override SgType SegType { get { return SgType.Par3P; } }

		#endregion overrides

	}




	public partial class GQTolBandDisplay : Control {

		// data members

		private GSPLinPlot	_Plot;
		private unsafe KFontInfo* _FontInfo;

		public GQTolBandDisplay() {
			bool normal = false;
			try {
				InitInst();
				normal = true;
			}
			finally {
				// If InitInst throws, the half-built control is disposed before the exception
				// leaves the constructor.
				if (normal == false) {
					Dispose(true);
				}
			}
		}

		public GSPLinPlot Plot	{ get { return _Plot; } }

		protected override void OnResize(EventArgs ea) {
			UpdateP1P2();
			base.OnResize(ea);
		}

		protected override void OnClick(EventArgs ea) {
			UpdateP1P2();
			Refresh();
			base.OnClick(ea);
		}

		// privates
		#region privates

		private void UpdateP1P2() {
			// Keeps a 10% margin on each side. For a width of 500, al is 50 and the X axis gets 50
			// and 400. For a height of 300, al is 30 and the Y axis gets 270 then 30, so larger Y
			// values are drawn higher.
			float al, wv;
			Size s = ClientSize;
			wv = s.Width;
			al = (float)(wv * 0.10f);
			_Plot.SetP1P2(GSPBasePlot.Ax.Xax, al, (float)(wv - al * 2));
			wv = s.Height;
			al = (float)(wv * 0.10f);
			_Plot.SetP1P2(GSPBasePlot.Ax.Yax, (float)(wv - al), al);
		}

		#endregion privates
	}

	public partial class GQTolBandListView : GDDListView {

		public GQTolBandListView(GQTolBandDisplay d,  GXmlElement top) : base() {
			bool normal = false;
			try {
				InitInst(d, top);
				normal = true;
			} finally {
				// Same guard as the display constructor: a failed InitInst disposes the list
				// before the exception propagates.
				if (normal == false) {
					Dispose(true);
				}
			}
		}

		public override Type TypeOfItems { get { return typeof(GQTolBandSeg); } }
		public uint SelectedSegments { get { return (uint)SelectedItems.Count; } }
		public bool SegmentsSelected { get { return SelectedSegments != 0; } }

		/// <summary>
		/// Returns null when no row is selected or the first selected row's Tag is not a segment.
		/// </summary>
		public GQTolBandSeg FirstSelectedSegment {
			get {
				GQTolBandSeg rv = null;
				if (SegmentsSelected) {
					rv = SelectedItems[0].Tag as GQTolBandSeg;
				}
				return rv;
			}
		}
		#region accessors

		public int InsertCount {
			get { return _InsertCount; }
			set { _InsertCount = value; }
		}

		#endregion accessors

		public void ResetSelected() {
			int n = Items.Count;
			for (int i = 0; i < n; i++) {
				Items[i].Selected = false;
			}
			Refresh();
		}

		public void RemoveSelected() {
			int n = SelectedItems.Count;
			if (n > 0) {
				// If items are removed, op SelectedItems disappears.
				// To avoid this problem, cache the item list first.

				ListViewItem[] items = new ListViewItem[n];
				for (int i = 0; i < n; i++) {
					items[i] = SelectedItems[i];
				}

				for (int i = 0; i < n; i++) {
					Items.Remove(items[i]);
				}

				// The remaining rows are relinked so no segment keeps a neighbour that was
				// removed.
				LinkSegments();
			}
			Refresh();
		}

		/// <summary>
		/// Gives each segment links to the rows directly above and below it; the first has no Prev
		/// and the last no Succ. With fewer than two rows nothing is linked, and the row count is
		/// returned.
		/// </summary>
		public uint LinkSegments() {
			GQTolBandSeg[] segs;
			int n = Items.Count;
			if (n >= 2) {
				segs = MakeSegmentArray();
				for (int i = 0; i < n; i++) {
					segs[i] = this[(uint)i];
				}
				segs[0].Prev = null;
				segs[0].Succ = segs[1];
				if (n >= 3) {
					int j;
					for (int i = 1, n1 = n - 1;  i < n1; i++) {
						j = i + 1;
						segs[i].Prev   = segs[j - 2];
						segs[i].Succ   = segs[j];
					}
				}
				int m1 = n - 1;
				segs[m1].Prev = segs[n - 2];
				segs[m1].Succ = null;
			}
			return (uint)n;
		}

		public void PaintSegments(Graphics gc, GSPLinPlot plot, Pen pen) {
			int n = SelectedItems.Count;
			GQTolBandSeg[] selist = null;

			if (n > 0) {
				selist = new GQTolBandSeg[n];
				for (int i = 0; i < n; i++) {
					selist[i] = SelectedItems[i].Tag as GQTolBandSeg;
				}
			}

			// Relinking before drawing lets each segment paint from its current neighbours.
			int segCount = (int)LinkSegments();

			// Drawing starts at index 1, so row 0 is painted only as the Prev of row 1.
			for (int i = 1; i < segCount;  i++) {

				GQTolBandSeg seg = this[(uint)i];

				if (seg != null) {
					bool si;
					if (n > 0 && Array.IndexOf(selist, seg) >= 0) {
						si = true;
					} else {
						si = false;
					}

					Pen pe = pen;
					if (si) {
						pe = Pens.Red;
					}
					seg.PaintSeg(gc, plot, pe);
				}
			}
		}

		/// <summary>
		/// Returns null for an empty list, not an empty array.
		/// </summary>
		public GQTolBandSeg[] MakeSegmentArray() {
			int n = Items.Count;
			GQTolBandSeg[] ta = null;
			if (n > 0) {
				ta = new GQTolBandSeg[n];
				for (int i = 0; i < n; i++) {
					ta[i] = this[(uint)i];
				}
			}
			return ta;
		}

		public void APtsToSegments() {
			// Invoke runs the conversion on the control's UI thread and waits for it to finish.
			if (InvokeRequired) {
				base.Invoke(new MethodInvoker(this.ExecAPtsToSegments));
			} else {
				ExecAPtsToSegments();
			}
		}

		public void SegmentsToAPts() {
			if (InvokeRequired) {
				base.Invoke(new MethodInvoker(this.ExecSegmentsToAPts));
			} else {
				ExecSegmentsToAPts();
			}
		}

		public unsafe void SetupSegments(DBs.KQPtsRAB* apts) {
			_APts = apts;
		}

		/// <summary>
		/// A new segment goes before the first selected row, or at the end when nothing is
		/// selected.
		/// </summary>
		public void InsertSegm(GQTolBandSeg sgm) {
			ListViewItem li = CreateListViewItem(sgm);
			if (SegmentsSelected) {
				int idx = SelectedIndices[0];
				Items.Insert(idx, li);
			} else {
				Items.Add(li);
			}

			LinkSegments();
			this.Refresh();
		}
		
		public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff) {
			
			// Dropped items are read from the source with 1-based indices.
			uint n = (uint)dds.ItemsToDrop;
			if (n > 0) {
				int indt = -1;
				Point pt =  new Point(ea.X, ea.Y);
				Point pc ;

				// The drag position is in screen coordinates and must be converted before the hit
				// test.
				pc = PointToClient(pt);

				ListViewItem dav  = GetItemAt(pc.X, pc.Y);
				if (dav != null) {
					indt = Items.IndexOf(dav);
				}

				for (uint i = 1; i <= n; i++) {
					ListViewItem it = dds[i] as ListViewItem;
					if (it != null) {
						GQTolBandSeg sd = it.Tag as GQTolBandSeg;
						// The list gets a fresh copy of each dragged segment, not the dragged
						// object itself.
						GQTolBandSeg sa = GQTolBandSeg.CreateSeg(sd.SegType);
						sa.Equal(sd);
						ListViewItem li = CreateListViewItem(sa);
						if (indt >= 0) {
							Items.Insert(indt, li);
							// Advancing the index keeps several dropped items in their original
							// order.
							indt++;
						} else {
							Items.Add(li);
						}
					}
				}
				LinkSegments();
			}
			return n > 0;
		}
		// OverRides
		#region OverRides
		protected override void OnSizeChanged(EventArgs ea) {
			UpdateColumnWidth();
			base.OnSizeChanged(ea);
		}

		protected override void OnSelectedIndexChanged(EventArgs ea) {
			// The display repaints so that PaintSegments can show the new selection in red.
			_Display.Refresh();
			base.OnSelectedIndexChanged(ea);
		}

		#endregion OverRides

		// data members
		private unsafe DBs.KQPtsRAB* _APts;
		private int	_InsertCount;
		private GQTolBandDisplay _Display;

		/// <summary>
		/// Must match the five columns added in InitInst, because the width and alignment loops
		/// index Columns up to this count.
		/// </summary>
		private const int maxcol = 5;

		// privates
		#region privates
		private void InitInst(GQTolBandDisplay d, GXmlElement top) {
			FullRowSelect		= false;
			BorderStyle		= BorderStyle.FixedSingle;
			HeaderStyle		= ColumnHeaderStyle.Nonclickable ;
			View			= View.Details;

			_InsertCount 		= 0;
			_Display			= d;

			string tt 	= "Type";	Columns.Add(tt, tt);
			Columns.Add("X2", "Corr-Value");
			Columns.Add("Y2", "Position");
			Columns.Add("RH", "Radius/Height");
			Columns.Add("SM", "Smooth ");
			ApplyColumnHeaderText(top);

			for (int i = 0; i < maxcol; i++) {
				Columns[i].TextAlign = HorizontalAlignment.Center;
			}

		}

		private void UpdateColumnWidth() {
			// Each column gets an equal share plus one pixel; a width of 402 gives five columns of
			// 81.
			int wid = Width / maxcol + 1;
			for (int i = 0; i < maxcol; i++) {
				Columns[i].Width = wid;
			}
		}

		#endregion privates

		#region shortcuts

		/// <summary>
		/// Casts the index to int and returns null when the row's Tag is not a segment.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Segment")]
		private GQTolBandSeg this[uint n] {
			get {
				GQTolBandSeg seg = null;
				seg = Items[(int)n].Tag as GQTolBandSeg;
				return seg;
			}
		}

		#endregion shortcuts
	}
}
