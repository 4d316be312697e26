/*
 * Split container with helpers to fill, collapse and expand panels and to find the nearest
 * enclosing GSysSplitContainer. CollapseExpandPanel never leaves both panels collapsed: when the
 * other panel is already hidden, it collapses the container's slot in its parent split container
 * instead. After collapsing or expanding, the main window is notified. GetParentSplitContainer and
 * GetContainerWHPO report through pointers which panel a control sits in and that panel's size.
 * SplitDis raises a requested distance to a minimum derived from the panel minimum sizes.
 */
#pragma warning disable 28

using System.Windows.Forms;

namespace GSys
{
	public class GSysSplitContainer : SplitContainer
	{
		/// <summary>
		/// this() runs InitInst first, so the control is docked to fill and also given an explicit
		/// size.
		/// </summary>
		public GSysSplitContainer(int w, int h) : this()
		{
			Width = w;
			Height = h;
		}
		
		public GSysSplitContainer() : base()
		{
			InitInst();
		}
		
		/// <summary>
		/// Write-only; false fixes Panel2, so there is no way to fix neither panel.
		/// </summary>
		public bool FixPanel1
		{
			set
			{
				if(value) {
					FixedPanel = FixedPanel.Panel1;
				} else {
					FixedPanel = FixedPanel.Panel2;
				}
			}
		}
		
		public int SplitDis
		{
			get
			{
				return(SplitterDistance);
			}
			set
			{
				UpdSplitDis(value);
			}
		}
		
		public void ClearPanels()
		{
			Panel1.Controls.Clear();
			Panel2.Controls.Clear();
		}
		
		public void CollapsePanel1()
		{
			Panel1Collapsed = true;
		}
		
		public void CollapsePanel2()
		{
			Panel2Collapsed = true;
		}
		
		public void CollapseBothPanels()
		{
			Panel1Collapsed = true;
			Panel2Collapsed = true;
		}
		
		public void ExpandBothPanels()
		{
			Panel1Collapsed = false;
			Panel2Collapsed = false;
		}
		
		public bool CollapseParent()
		{
			bool HasParent = false;
			SplitContainer sc;
			// Returns true whenever the parent is a splitter panel, even if that panel's parent is
			// not a SplitContainer.
			SplitterPanel ScPn = Parent as SplitterPanel;
			if(ScPn != null) {
				HasParent = true;
				sc = ScPn.Parent as SplitContainer;
				if(sc != null) {
					if(ScPn == sc.Panel1) {
						sc.Panel1Collapsed = true;
					} else {
						sc.Panel2Collapsed = true;
					}
				}
			}
			return(HasParent);
		}
		
		public void AddControlToPanel1(Control c)
		{
			c.Dock = DockStyle.Fill;
			Panel1.Controls.Add(c);
		}
		
		public void AddControlToPanel2(Control c)
		{
			c.Dock = DockStyle.Fill;
			Panel2.Controls.Add(c);
		}
		
		public static void CollapseExpandPanel(Control c, PanelName pn)
		{
			GSysSplitContainer sc;
			SplitterPanel ScPn = c.Parent as SplitterPanel;
			if(ScPn != null) {
				sc = ScPn.Parent as GSysSplitContainer;
				if(sc != null) {
					switch(pn) {
					case PanelName.Collapse: {
						if(ScPn == sc.Panel1) {
							// Example: collapsing Panel1 while Panel2 is hidden collapses this
							// container inside its parent instead.
							if(sc.Panel2Collapsed) {
								sc.CollapseParent();
							} else {
								sc.Panel1Collapsed = true;
							}

						} else {
							if(sc.Panel1Collapsed) {
								sc.CollapseParent();
							} else {
								sc.Panel2Collapsed = true;
							}
						}
						break; }
					case PanelName.Expand: {
						if(ScPn == sc.Panel1) {
							if(sc.Panel2Collapsed) {
								sc.Panel2Collapsed = false;
							} else {
								(ScPn.Parent as GSysSplitContainer).ExpandBothPanels();
							}

						} else {
							if(sc.Panel1Collapsed) {
								sc.Panel1Collapsed = false;
							} else {
								// psc is sc; this climbs to the split container two levels up and
								// shows both of its panels.
								GSysSplitContainer psc = ScPn.Parent as GSysSplitContainer;
								SplitterPanel pScPn = (psc == null) ? null : psc.Parent as SplitterPanel;
								GSysSplitContainer gsc = (pScPn == null) ? null : pScPn.Parent as GSysSplitContainer;
								if(gsc != null) {
									gsc.ExpandBothPanels();
								}
							}
						}
						break; }
					}
					// The refresh happens only when the form is a GSysMainWindow.
					GSysMainWindow MainWin = c.FindForm() as GSysMainWindow;
					if(MainWin != null) {
						MainWin.OnMainWindowRefreshed();
					}
				}
			}
		}
		
		public static unsafe GSysSplitContainer GetParentSplitContainer(Control c, int* pn)
		{
			*pn = 0;
			Control p;
			GSysSplitContainer sc = null;
			if(c.Parent != null) {
				Control cur = c;
				bool found = false;
				// Climbs until a parent is a GSysSplitContainer or the top is reached. The panel
				// number reflects which panel of that container the previous control was.
				do {
					SplitterPanel sp = cur as SplitterPanel;
					p = cur.Parent;
					sc = p as GSysSplitContainer;
					if(sc == null) {
						found = (p == null);
					} else {
						if(sp == sc.Panel1) {
							*pn = 1;
						} else {
							*pn = 2;
						}
					}
					cur = p;
				} while(found == false && sc == null);
			}
			return(sc);
		}

		public static unsafe GSysSplitContainer GetContainerWHPO(Control c, int* w, int* h, int* pn, Orientation* o)
		{
			// When no container is found, w, h and o are left unchanged. Otherwise only one of w
			// and h is written. Example: Horizontal, distance 120, height 300, panel 2 gives h =
			// 180.
			GSysSplitContainer sc = GetParentSplitContainer(c, pn);
			if(sc != null) {
				int d = sc.SplitterDistance;
				Orientation f = sc.Orientation;
				*o = f;
				switch(f) {
				case Orientation.Horizontal: {
					if(*pn == 1) {
						*h = d;
					} else {
						*h = sc.Height - d;
					}
					break; }
				default: {
					if(*pn == 1) {
						*w = d;
					} else {
						*w = sc.Width - d;
					}
					break; }
				}
			}
			return(sc);
		}

		private void InitInst()
		{
			TabStop = false;
			Dock = DockStyle.Fill;
		}
		
		private int UpdSplitDis(int d)
		{
			int sd, sd0;
			int mw1 = Panel2MinSize;
			int mw0 = Panel1MinSize;
			int mw = (mw0 > mw1) ? mw0 : mw1;
			// Example: minimum sizes 25 and 40 with splitter width 4 give dm = 48, so a request of
			// 30 becomes 48.
			int dm = mw + SplitterWidth + 4;
			/// cannot be less than m+SplitterWidth
			sd = (d > dm) ? d : dm;
			// The distance is applied only when the container is at least as wide as sd.
			if(Width < sd) {
				sd0 = 0;
			} else {
				sd0 = 1;
			}
			if(sd0 != 0 && SplitterDistance != sd) {
				SplitterDistance = sd;
			}
			// The requested value is returned unchanged, and the SplitDis setter ignores it.
			return(d);
		}
	}
}
