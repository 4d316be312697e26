using System;
using CyveRio;
using CyveRio.DsgControls;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace GSys
{
    /// <summary>
    /// System wide TabControl, a central
    /// element of the MyPlotter GUI.
    /// The GSys.GSysTab may only hold
    /// GSys.GSysTabPages (see). 
    /// </summary>
    public partial class GSysTabControl : FlatTabControl
	{
	    /// <summary>
		/// Alt mask is set
		/// </summary>
		public static bool   AltDown { get {
			return Control.ModifierKeys.HasFlag(Keys.Alt); } }
		/// <summary>
		/// <para> Control mask is set </para> 
		/// </summary>
		public static bool   CtrlDown { get {
			return Control.ModifierKeys.HasFlag(Keys.Control); } }
		/// <summary>
		/// <para> Shift mask is set </para> 
		/// </summary>
		public static bool   ShiftDown { get {
			return Control.ModifierKeys.HasFlag(Keys.Shift); } }
		/// <summary>
		/// <para> No other masks are set </para> 
		/// </summary>
		public static bool   NoModifiers { get {
			return Control.ModifierKeys==Keys.None; } }

		public GSysTabControl() : base()
		{
			InitInst();
		}

		/// <summary>
		/// The delegate type to return the selectedPage property value
		/// </summary>
		public delegate GSysTabPage PageDlg();

		/// <summary>
		/// <para> The currently selected GSysTabPage in this control. </para>
		/// </summary>
		public GSysTabPage SelectedPage
		{
			get {
				if(InvokeRequired) {
					return Invoke(new PageDlg(ExecGetSelectedPage))
						as GSysTabPage;
				}
				return ExecGetSelectedPage();
			}
		}

		/// <summary>
		/// <para> The GSysMainWindow </para>
		/// </summary>
		public GSysMainWindow SysMainWnd { get {
			return Module1.GetGuis().MainUIForm; } }

		/// <summary>
		/// <para> Find and return the GSysTabPage, if any, that is
		/// the top-page. Null is returned if there is no
		/// such page. </para>
		/// </summary>
		public GSysTabPage FindTopControl()
		{
			int i;
			GSysTabPage ret=null;
			bool found=false;

			// Stops at the first page whose IsTopPage is set, so the earliest such page in tab
			// order wins.
			for(i=0 ; i<TabCount && !found ; i++) {
				ret=GetPageAt(i);
				found=ret.IsTopPage;
			}
			// When the loop ends without a match, ret still holds the last page examined, so it
			// has to be cleared here.
			if(!found) {
				ret=null;
			}
			return ret;
		}
		
		/// <summary>
		/// <para> If the specified Control is in fact one of our tabpage
		/// controls, then search for and make the Topcontrol </para>
		/// </summary>
		public bool MakeTopControl(Control ctrl)
		{
			GSysTabPage pg;
			// A GSysTabPage passed in directly is used as is; any other control is looked up as
			// the embedded control of some page.
			bool ok=(pg=ctrl as GSysTabPage)!=null;
			int i;
			if(!ok) {
				for(i=0 ; i<TabCount ; i++) {
					pg=GetPageAt(i); 
					// The assignment is deliberate: ok ends up true only when a page embedding
					// ctrl is found, and pg keeps that page.
					if(ok=(ctrl==pg.EmbdCtrl)) {
						break; } } }
			if(ok) {				
				// Only calls MakeTopPage when the page is not already top, so repeating the
				// request does nothing.
				if(!pg.IsTopPage) {
					pg.MakeTopPage();
				}
			}
			return ok;
		}

		/// <summary>
		/// <para> Check if a certain IdType is known. Alt.: Look with
		/// <code>FindTabPage and examine the return;
		/// null value: control not found, others: control found </code>
		/// </para>
		/// </summary>
		public bool ControlFound(int pid)
		{
			return FindTabPage(pid)!=null;
		}

		/// <summary>
		/// Make first page enabled and set as top.
		/// This is used to inhibit a tabcontrol without tabpages.
		/// </summary>
		public void EnableFirstPage()
		{
			// With no pages, FirstPage would index TabPages[0] and throw.
			if(Controls.Count>0) {
				GSysTabPage pg=FirstPage;
				pg.Enable=true;
				MakeTopControl(pg);
			}
		}
		
		/// <summary>
		/// <para> Close all pages </para>
		/// </summary>
		public void CloseAllPages()
		{
			if(TabCount>0) {
				// Always closes index 0 and re-reads TabCount, which assumes ClosePage takes the
				// page out of TabPages; a page that stays would keep this loop running forever.
				do {
					GetPageAt(0).ClosePage();
				} while(TabCount>0); }
		}

		/// <summary>
		/// <para> Find and return the Control corresponding to the
		/// specified position, where position 1 is the first one
		/// </para>
		/// </summary>
		public GSysTabPage FindNthTabPage(int n)
		{
			GSysTabPage rtp=null;
			int c=TabCount;
			// Positions are 1-based: with 3 tabs, n from 1 to 3 maps to indexes 0 to 2, and 0,
			// negative or larger values give null.
			if(n>0 && n<=c) {
				rtp=GetPageAt(n-1); }
			return rtp;
		}
		
		/// <summary>
		/// <para> Find and return the PageId corresponding to the
		/// specified position, where position 1 is the first one
		/// </para>
		/// </summary>
		public int FindNthTabPageId(int n)
		{
			GSysTabPage rtp=FindNthTabPage(n);
			int ret;
			// 0 is returned both for an out-of-range position and for a page whose PageId is 0.
			ret=(rtp==null ? 0 : rtp.PageId);
			return ret;
		}
		

		/// <summary>
		/// <para> Find the control with the indicated PageId. null is returned
		/// when nothing is found. </para>
		/// </summary>
		public GSysTabPage FindTabPage(int pid)
		{
			int i;
			GSysTabPage rt=null;
			bool found=false;

			for(i=0 ; i<TabCount && !found ; i++) {
				rt=GetPageAt(i); 
				found=(pid==rt.PageId); }
			if(!found) {
				rt=null; 
			}
			return rt; 
		}

		/// <summary>
		/// <para> Perform actions before deletion </para>
		/// </summary>
		public void BeforeDeleteTabPage(GSysTabPage tp)
		{
			// The focus id is cleared before removal so the main window is not left pointing at a
			// page that is going away.
			if(tp.IsTheFocusPage) {
				SysMainWnd.FocusPageId=0; }
			// The page is disabled and taken out of the control before its own BeforeDeletePage
			// runs.
			RemoveTabPage(tp);
			tp.BeforeDeletePage();
		}

		/// <summary>
		/// <para> Delete all tabpages </para>
		/// </summary>
		public void DeleteAllPages()
		{
			if(TabCount>0) {
				// Removal happens inside BeforeDeleteTabPage, so index 0 always holds the next
				// page to delete.
				do {
					GSysTabPage tp=GetPageAt(0);
					BeforeDeleteTabPage(tp);
					tp?.Dispose();
				} while(TabCount>0);
			}
		}
		
		/// <summary>
		/// Hide the page with the indicated PageId
		/// </summary>
		public virtual GSysTabPage HidePage(int pid)
		{
			GSysTabPage tp=FindTabPage(pid);
			if(tp!=null&&!tp.IsHidden) {
				tp.HidePage(); }
			return tp;
		}

		/// <summary>
		/// <para> Mark a page as focus page </para>
		/// </summary>
		public virtual void MakeFocusPage(GSysTabPage tp)
		{
			if(tp!=null) {
				SelectTab(tp);
				tp.MakeFocusPage(); }
		}
		
		/// <summary>
		/// <para> Mark a page as top page. </para> 
		/// </summary>
		public virtual void MakeTopPage(GSysTabPage tp)
		{
			if(tp!=null) { SelectTab(tp);
				tp.MakeTopPage(); } 
		}

		/// <summary>
		/// <para> Add a page if not already included. If a TabOrder is
		/// indicated (non-zero) the page will be included at the position
		/// indicated by TabOrder. </para>
		/// </summary>
		public void AddTabPage(GSysTabPage tp)
		{
			if(!TabPages.Contains(tp)) {
				tp.Dock=DockStyle.Fill;
				int atindex,tc,j,nremoved,i;
				ArrayList pgsremoved;
				GSysTabPage cpg;
				
				int to=tp.TabOrder;
				// Finds the first page whose TabOrder is larger than the new one; equal TabOrder
				// values keep their existing order and the new page goes after them. For example,
				// with orders 1, 3, 5 a new page with order 4 gets index 2.
				tc=TabCount;
				atindex=0;
				if(to!=0 && tc!=0) {
					do {
						cpg=GetPageAt(atindex);
						atindex++;
					} while(to>=cpg.TabOrder && atindex<tc);
					// The loop stepped one past the page with the larger order, so step back onto
					// it. If the loop ran out instead, atindex equals tc and the page is appended.
					if(to<cpg.TabOrder) {
						atindex--; } }
				else {
					// TabOrder 0 or an empty control means append; tc+1 just forces the Add branch
					// below.
					atindex=tc+1; }
				if(atindex>=tc) {
					TabPages.Add(tp); }
				else {
					// TabPages has no insert at an index here, so every page from atindex on is
					// removed, the new page is added, and the removed pages are added back in
					// their old order.
					j=atindex;
					nremoved=tc-atindex;
					pgsremoved=new ArrayList(nremoved);
					do {
						cpg=GetPageAt(j);
						pgsremoved.Add(cpg);
						
						j++;
					} while(j<tc);
					
					j=0;
					i=nremoved;
					do {
						cpg=pgsremoved[j++] as GSysTabPage;
						TabPages.Remove(cpg);
						i--;
					} while(i>0);
					
					TabPages.Add(tp);
					
					j=0;
					i=nremoved;
					if(j<i) do {
						cpg=pgsremoved[j++] as GSysTabPage;
						TabPages.Add(cpg);
					} while(j<i); }
			}
			// Runs even when the page was already present.
			tp.Invalidate();
		}

		/// <summary>
		/// <para> Remove a page. </para>
		/// </summary>
		public void RemoveTabPage(GSysTabPage tp)
		{
			// The page is disabled before it is removed from the control.
			tp.Enable=false;
			RemoveTabPageBase(tp);
		}

		protected override void OnSelected(TabControlEventArgs ea)
		{
			base.OnSelected(ea);
			GSysTabPage tp=(ea.TabPage as GSysTabPage);
			if(tp!=null) {
				tp.Enable=true;
				tp.OnPageSelected(); }
		}

		protected override void OnDeselected(TabControlEventArgs ea)
		{
			base.OnDeselected(ea);
			GSysTabPage tp=(ea.TabPage as GSysTabPage);
			if(tp!=null) {
				tp.Enable=false;
				tp.OnPageDeselected(); }
		}

		/// <summary>
		/// <para> Assigning a drag-enter event handler somewhere in the
		/// GUI causes us to receive this event too. </para>
		/// </summary>
		protected override void OnDragEnter(DragEventArgs ea)
		{
			// X and Y of a drag event are screen coordinates and are converted inside, so hovering
			// a drag over a tab label selects that page.
			SelectFomMouseScreenPosition(ea.X,ea.Y);
			base.OnDragEnter(ea);
		}

		protected override void OnMouseDown(MouseEventArgs ea)
		{
			int index;
			GSysTabPage tp;
			int tc;
			Point pt=new Point(ea.X,ea.Y);

			// Mouse event coordinates are already client coordinates, unlike the drag case.
			index=PageIndexFomMousePosition(pt);
			tc=TabCount;
			if(index>=0 && index<tc) {
				tp=GetPageAt(index);
				tp.MakeFocusPage();
				tp.HandleTabLabelClick(); }
			
			// The base handler runs after the page has been marked focus page, so any selection
			// change it triggers happens later.
			base.OnMouseDown(ea);
		}

		/// <summary>
		/// <para> The first page </para>
		/// </summary>
		protected GSysTabPage FirstPage { get {
			return GetPageAt(0); } }

		/// <summary>
		/// <para> Private Init: called by constructor </para>
		/// </summary>
		private void InitInst()
		{
			// Needed so OnDragEnter is raised at all.
			AllowDrop=true;
		}

		/// <summary>
		/// <para> Get the page at indicated positionm null if
		/// not a tabpage </para>
		/// </summary>
		private GSysTabPage GetPageAt(int at)
		{
			// Returns null for a tab that is not a GSysTabPage; callers here dereference the
			// result without checking.
			return TabPages[at] as GSysTabPage;
		}
	
		/// <summary>
		/// <para> Set the current selection from a mouse position </para>
		/// </summary>
		private void SelectFomMouseScreenPosition(int x, int y)
		{
			int index;
			Point pt=new Point(x,y);

			pt=PointToClient(pt);
			index=PageIndexFomMousePosition(pt);
			// Re-selecting the current tab is skipped, so Selected and Deselected are not raised
			// again.
			if(index!=-1 &&
				SelectedIndex!=index) {
				SelectTab(index); }
		}

		/// <summary>
		/// <para> Make page index for mouse event position specified in
		/// client coordinates. -1 is returned when the position is outside
		/// one of tab-rectangles. </para>
		/// </summary>
		private int PageIndexFomMousePosition(Point pt)
		{
			int i,tc;
			int retval=-1;
			Rectangle rect;

			tc=TabCount;
			
			// Stops at the first tab rectangle that contains the point.
			for(i=0 ; i<tc && retval<0 ; i++) {
				rect=GetTabRect(i);
				if(rect.Contains(pt)) {
					retval=i; } }
			return retval; }

		/// <summary>
		/// <para> Private: to be called for ControlInvoke </para>
		/// </summary>
		private GSysTabPage ExecGetSelectedPage()
		{
			return SelectedTab as GSysTabPage;
		}
	}
}
