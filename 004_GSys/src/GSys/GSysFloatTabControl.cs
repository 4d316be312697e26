namespace GSys
{
    /// <summary>
    /// GSys.GSysFloatTabControl
    /// <para> A FloatTabControl is a float tabcontrol view that holds
    /// GSys.GSysTabPage objects </para>
    /// </summary>
    public class GSysFloatTabControl : GSysTabControl
	{
		/// <summary>
		/// <para> The Toolbar family </para>
		/// </summary>
		protected GSysToolBar _ToolBar;
		/// <summary>
		/// <para> Container index (non-multiple TabControl) </para>
		/// </summary>
		protected ContainerIndex _MyIndex;

		/// <summary>
		/// <para> Constructor </para>
		/// </summary>
		public GSysFloatTabControl(ContainerIndex ci) : base()
		{
			InitInst(ci);
		}

		/// <summary>
		/// <para> Release the toolbar </para>
		/// </summary>
		private void ReleaseToolBar()
		{			
			_ToolBar=null;
		}

		/// <summary>
		/// <para> The container index </para>
		/// </summary>
		public virtual ContainerIndex CntnrIndex { get { return _MyIndex; } }

		/// <summary>
		/// <para> Add a page if not already included. If a TabOrder is
		/// indicated (non-zero) the page will be included at the position
		/// indicated by TabOrder. </para>
		/// </summary>
		public void AddTabPage(GSysTabPage tp)
		{
			// DefaultCntnrIdx is set even when the page was already present and base added
			// nothing.
			base.AddTabPage(tp);
			// This method hides the base AddTabPage rather than overriding it, so a call through a
			// GSysTabControl reference skips this step.
			tp.DefaultCntnrIdx=_MyIndex;
		}
		
		/// <summary>
		/// <para> The fcntnr property : the topmost containing GSysFloatContainer,
		/// null if none. </para>
		/// </summary>
		protected GSysFloatContainer FloatCntnr { get {
			return Parent as GSysFloatContainer; } }
		
		/// <summary>
		/// <para> Private Init. Called by constructor </para>
		/// </summary>
		private void InitInst(ContainerIndex ci)
		{
			Anchor=(System.Windows.Forms.AnchorStyles.Left |
					System.Windows.Forms.AnchorStyles.Right);
			Dock=System.Windows.Forms.DockStyle.Fill;
			Alignment=System.Windows.Forms.TabAlignment.Top;
			
			_MyIndex=ci;
			_ToolBar=null;
		}

		protected override void Dispose(bool disposing)
		{
			// The toolbar reference is dropped only on explicit disposal; base disposal still runs
			// if that fails.
			if(disposing) {
				try {
					ReleaseToolBar();
				} finally {
					base.Dispose(true); }
			} else {
				base.Dispose(false); }
		}
	}
}
