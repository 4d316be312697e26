/*
 * Builds a CAD browser tab page with three switchable tree views: the open documents, the shape
 * tree of the current view, and its groups. A flat toolbar acts as a set of radio buttons:
 * clicking one pushes only that button, copies its tooltip into the header label, and UpdateView
 * shows the matching panel. Setting CurrentView swaps the shape and group trees into their panels,
 * with blank placeholder trees when there is no view. Menu actions, context menus and the action
 * indexer all go to whichever tree is visible, through CurrentTreeView. Key presses anywhere in
 * the page's control tree can switch the top database page.
 */
namespace GCad
{
	using System;
	using System.Windows.Forms;

	using Apl;
	using DBs;
	using GSys;
	using OCAS;

	///<summary>
	///View for Documents
	///</summary>
	public partial class OcMultipleTreeView : GSysTabPage, IViewPageHandler
	{
		///list of image names
		static string[] _imageNames = new string[]{
		"CadDocs",
		"CadModelView",
		"CadSelection",
		"CadDoc",
		"CadLabel",
		"CadAttrib",
		"SelShape",
		"SelVertex",
		"SelEdge",
		"SelWire",
		"SelFace",
		"SelShell",
		"SelSolid",
		"SelCompSolid",
		"SelCompound",
		"CadDb",
		"CadShpGrp",
		"CadCompGrp",
		"ColorPalette",
		"CadAttribOff",
	  "TypePlane", "TypeSphere", "TypeCone", "TypeTorus", "TypeCylinder", "TypeSurface", "TypeUnknown"
		};

		///<summary>
		///image list used for tree node images
		///</summary>
		static ImageList _images;

		/// <summary>
		/// Header strip: the toolbar sits in the left panel and the header label in the right
		/// panel, both inside the top panel.
		/// </summary>
		Label _header;
		ToolBar _toolBar;
		ToolBarButton _docButton;
		ToolBarButton _modelButton;
		ToolBarButton _groupButton;

		Panel _topPanel;
		Panel _leftPanel;
		Panel _rightPanel;

		/// <summary>
		/// Only one of these three panels is visible at a time; UpdateView sets their visibility
		/// from the pushed toolbar button.
		/// </summary>
		Panel _docPanel;
		Panel _shapePanel;
		Panel _groupPanel;

		GSysSearchPathPanel _spPanel;

		IViewBox _currentView;

		/// <summary>
		/// The two empty trees are plain TreeView objects, not OcTreeView, so when one is shown
		/// CurrentTreeView yields null and actions, menus and context menus fall back to defaults.
		/// </summary>
		OcDocTreeView _docView;
		TreeView _emptyShapeView;
		TreeView _emptyGroupView;

		TreeView _shapeView;
		TreeView _groupView;

		OcEnterNameDialog _nameDialog;
		unsafe KQName *_lastName;

		static unsafe OcMultipleTreeView()
		{
			InitStatic();
		}

		public unsafe OcMultipleTreeView()
		{
			try
			{
				InitInst();
			}
			catch
			{
				base.Dispose( true );
				throw;
			}
		}

		/// <summary>
		/// Disposing from code runs disp, which unhooks the event handlers, clears the fields and
		/// ends with dispNative; finalization runs only dispNative. In both cases the base class is
		/// still disposed through the finally block.
		/// </summary>
		protected override void Dispose(  bool  a )
		{
			if( a )
			{
				try { disp(); }
				finally { base.Dispose( true ); }
			}
			else
			{
				try { dispNative(); }
				finally { base.Dispose( false ); }
			}
		}

		private void disp( )
		{
			// This comes first because it walks the page's current child controls, which must
			// still be attached for every KeyPress handler to be removed.
			UnregisterKeyPress( this );
			if( _header != null )
			{
				_header.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_header = null;
			}
			if( _toolBar != null )
			{
				_toolBar.ButtonClick -= new ToolBarButtonClickEventHandler( WhenToolBarButtonClick );
				_toolBar.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_toolBar = null;
			}
			_docButton = null;
			_modelButton = null;
			_groupButton = null;
			if( _topPanel != null )
			{
				_topPanel.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_topPanel = null;
			}
			if( _leftPanel != null )
			{
				_leftPanel.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_leftPanel = null;
			}
			if( _rightPanel != null )
			{
				_rightPanel.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_rightPanel = null;
			}
			_docPanel = null;
			_shapePanel = null;
			_groupPanel = null;
			if( _spPanel != null )
			{
				_spPanel.ReceivedFocus -= new EventHandler( WhenSppMouseDown );
				_spPanel.Apply -= new EventHandler( WhenStorePath );
				_spPanel = null;
			}
			_currentView = null;
			_docView = null;
			if( _emptyShapeView != null )
			{
				_emptyShapeView.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_emptyShapeView = null;
			}
			if( _emptyGroupView != null )
			{
				_emptyGroupView.MouseDown -= new MouseEventHandler( WhenEmptyMouseDown );
				_emptyGroupView = null;
			}
			_shapeView = null;
			_groupView = null;
			_nameDialog = null;
			dispNative();
		}

		///accessor to the current document if there is one.
		virtual public GDocData CurrentDocument
		{
			get{ return( _docView.CurrentDocument ); }
		}

		///<summary>
		///select a document in DocView
		///</summary>
		virtual public unsafe KOCXDEDoc *SelectedDocument
		{
			set{ _docView.SelectedDocument = value; }
		}

		///<summary>
		///accessor to the current view
		///</summary>
		virtual public IViewBox CurrentView
		{
			get{ return( _currentView ); }
			// A null value falls back to the placeholder trees. A tree is only moved into its
			// panel when it differs from the one shown, and it is created and given the shared
			// image list before it is added.
			set
			{
				_currentView = value;

				TreeView sv1;
				TreeView oldv;

				if( value != null )
				{
					sv1 = value.ShapeView as TreeView;
				}
				else
				{
					sv1 = _emptyShapeView;
				}
				oldv = _shapeView;
				if( sv1 != oldv  )
				{
					_shapePanel.Controls.Remove( oldv );
					_shapeView = sv1;
					sv1.CreateControl();
					_shapeView.ImageList = _images;
					_shapePanel.Controls.Add( _shapeView );
				}

				TreeView gv1;

				if( value != null )
				{
					gv1 = value.GroupView as TreeView;
				}
				else
				{
					gv1 = _emptyGroupView;
				}
				oldv = _groupView;
				if( gv1 != oldv )
				{
					_groupPanel.Controls.Remove( oldv );
					_groupView = gv1;
					gv1.CreateControl();
					_groupView.ImageList = _images;
					_groupPanel.Controls.Add( _groupView );
				}

				UpdateView();
			}
		}

		/// <summary>
		/// Returns the state of the action from the visible OcTreeView, or default(ActionCode) when
		/// the visible tree is a placeholder or none is visible.
		/// </summary>
		public override ActionCode this[ ActionId macid ]
		{
			get
			{
				ActionCode c1 = default( ActionCode );
				OcTreeView tv1 = CurrentTreeView;
				if( tv1 != null )
				{
					c1 = tv1[ macid ];
				}
				return( c1 );
			}
		}

		/// <summary>
		/// Loads the model of the current document again; false without a current document.
		/// </summary>
		public unsafe virtual bool LoadModel()
		{
			GDocData doc = CurrentDocument;
			if( doc == null )
				return( false );
			// The model name is the document's PkPath with the XML prefix added by GCadLocalizer;
			// SaveModel builds the same name.
			string modelName = GCadLocalizer.AddXmlPrefix( new string( doc.Document->PkPath ) );
			return( StaticInit.Queries().LoadModel( modelName ) );
		}

		/// <summary>
		/// The DB name an exported image gets: the caption of the current document, when there is one.
		/// </summary>
		public unsafe void EnterDbName( DBs.KQName* n )
		{
			GDocData doc = CurrentDocument;
			if( n != null && doc != null )
				Module1.GToKString( doc.Text, (KString*)((byte*)n + 12) );
		}

		public unsafe virtual void SaveModel()
		{
			string modelName;
			GDocData doc = CurrentDocument;
			if( doc != null )
			{
				modelName = new string( doc.Document->PkPath );
				modelName = GCadLocalizer.AddXmlPrefix( modelName );
				StaticInit.Queries().SaveModel( modelName );
			}
		}

		/// <summary>
		/// Only OcTreeView trees have a context menu. Their menu gets this page as its target, so
		/// commands come back to this page, and its item state is refreshed.
		/// </summary>
		private void UpdateContextMenu( TreeView tv )
		{
			GSysContextMenu cm;
			OcTreeView jdtv = ( tv as OcTreeView );
			if( jdtv != null )
			{
				cm = jdtv.LookupContextMenu();
				if( cm != null )
				{
					cm.Target = this;
					cm.UpdateState();
				}
			}
		}

		public virtual void UpdateContextMenu()
		{
			UpdateContextMenu( _docView );
			UpdateContextMenu( _shapeView );
			UpdateContextMenu( _groupView );
		}

		public override  void StateFromXmlDoc(GXmlElement inxml)
		{
			base.StateFromXmlDoc( inxml );
			//Command W_Close cannot affect the DocView.
			_docView.ContextMenu = ContextMenu;
			ContextMenu = null;
		}

		public override void MakeTopPage()
		{
			// The page id is recorded as the top database page before the base class makes the
			// page topmost.
			GQDBsBaseView.DBsTopPageId = PageId;
			base.MakeTopPage();
		}

		public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
		{
			bool r = false;
			OcTreeView tv = CurrentTreeView;
			if( tv != null ) r = tv.HandleMenuItemAction( mi, ai );

			return( r );
		}

		protected override GSysContextMenu LookupContextMenu()
		{
			OcTreeView tv = CurrentTreeView;
			if( tv != null )
				return( tv.LookupContextMenu() );
			else
			return( null );
		}

		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			// The page's own KeyPress handler is also registered, so base.OnKeyPress raises it
			// again; the Handled check in WhenIntKeyPress keeps a matched key from being processed
			// twice.
			WhenIntKeyPress( this, ea );
			base.OnKeyPress(ea);
		}

		protected OcTreeView CurrentTreeView
		{
			get
			{
				TreeView tv;
				// Panels are checked in the order documents, shapes, groups. The as-cast returns
				// null for the placeholder trees.
				if( _docPanel.Visible )
				{
					tv = _docView;
				}
				else if( _shapePanel.Visible )
				{
					tv = _shapeView;
				}
				else if( _groupPanel.Visible )
				{
					tv = _groupView;
				}
				else
				{
					tv = null;
				}
				return( tv as OcTreeView );
			}
		}

		private static void InitStatic()
		{
			System.Collections.IEnumerator ep;
			GImageList il = new GImageList( new System.Drawing.Size( 16, 16 ) );

			ep = _imageNames.GetEnumerator();
			// The do/while only runs when there is a first element, so an empty name array leaves
			// the list empty.
			if( ep.MoveNext() ) do
			{
				String fn;
				fn = ep.Current as String;
				il.GetImageIdx( new GSysString( fn ) );
			} while( ep.MoveNext() );
			_images = il.List;
			_images.TransparentColor = System.Drawing.Color.Transparent;
		}

		unsafe private void InitInst()
		{
			System.Windows.Forms.TreeView ed1;
			Splitter spt = new Splitter();

			// 100 raw bytes are allocated and initialised by cons. If cons throws, the block is
			// freed before rethrowing, and the constructor then disposes the base page.
			KQName* nm1 = ( KQName *)StaticInit.new_( 100 );
			try
			{
				if( nm1 != null )
				{
					_lastName = StaticInit.cons( nm1, 1 );
				}
				else
				{
					_lastName = null;
				}
			}
			catch
			{
				StaticInit.delete( nm1 );
				throw;
			}

			_header = new Label();
			_leftPanel = new Panel();
			_topPanel = new Panel();
			_rightPanel = new Panel();

			_toolBar = new ToolBar();
			_docButton = new ToolBarButton();
			_groupButton = new ToolBarButton();
			_modelButton = new ToolBarButton();

			_docView = new OcDocTreeView( this );
			_nameDialog = new OcEnterNameDialog();

			_emptyShapeView = CreateTreeView();
			_emptyGroupView = ( ed1 = CreateTreeView()  );

			_shapeView = _emptyShapeView;
			_groupView = ed1;

			_docPanel = new Panel();
			_spPanel = new GSysSearchPathPanel();
			_shapePanel = new Panel();
			_groupPanel = new Panel();

			// Layout is suspended while the child controls are set up and resumed after all of
			// them are added, so docking is worked out once.
			_docPanel.SuspendLayout();
			_leftPanel.SuspendLayout();
			_rightPanel.SuspendLayout();
			_topPanel.SuspendLayout();
			this.SuspendLayout();

			_header.BackColor = System.Drawing.Color.SteelBlue;
			_header.ForeColor = System.Drawing.Color.White;
			_header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_header.Dock = System.Windows.Forms.DockStyle.Fill;
			_header.Location = new System.Drawing.Point(2, 2);
			_header.Size = new System.Drawing.Size(212, 24);
			_header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			_header.MouseDown += new System.Windows.Forms.MouseEventHandler(WhenEmptyMouseDown);

			_topPanel.Controls.Add(_rightPanel);
			_topPanel.Controls.Add(_leftPanel);
			_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			_topPanel.Location = new System.Drawing.Point(0, 0);
			_topPanel.Size = new System.Drawing.Size(292, 28);
			_topPanel.TabIndex = 3;
			_topPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(WhenEmptyMouseDown);

			_leftPanel.Controls.Add( _toolBar );
			_leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			_leftPanel.Location = new System.Drawing.Point(0, 0);
			_leftPanel.Size = new System.Drawing.Size(80, 28);
			_leftPanel.TabIndex = 1;
			_leftPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(WhenEmptyMouseDown);

			_rightPanel.Controls.Add(_header);
			_rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_rightPanel.DockPadding.Bottom = 4;
			_rightPanel.Location = new System.Drawing.Point(76, 0);
			_rightPanel.Size = new System.Drawing.Size(216, 28);
			_rightPanel.TabIndex = 2;
			_rightPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(WhenEmptyMouseDown);

			_toolBar.Buttons.Add( _docButton );
			_toolBar.Buttons.Add( _modelButton );
			_toolBar.Buttons.Add( _groupButton );
			_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			_toolBar.AutoSize = false;
			_toolBar.ButtonSize = new System.Drawing.Size(24, 24);
			_toolBar.Divider = false;
			_toolBar.DropDownArrows = true;
			_toolBar.ImageList = _images;
			_toolBar.Location = new System.Drawing.Point(0, 0);
			_toolBar.ShowToolTips = true;
			_toolBar.Size = new System.Drawing.Size(288, 24);
			_toolBar.TabIndex = 0;
			_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(WhenToolBarButtonClick);
			_toolBar.MouseDown += new System.Windows.Forms.MouseEventHandler(WhenEmptyMouseDown);
			_toolBar.Name = "toolBar";
			// Image indices 0, 1 and 2 are the first three entries of _imageNames. The document
			// button starts pushed, matching the document panel being the one visible at start.
			_groupButton.ImageIndex = 2;
			_groupButton.ToolTipText = "Groups in current View";
			_docButton.Pushed = true;
			_docButton.ImageIndex = 0;
			_docButton.ToolTipText = "Open Documents";
			_modelButton.ImageIndex = 1;
			_modelButton.ToolTipText = "Documents in current View";

			_groupPanel.Controls.Add(_groupView);
			_groupPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_groupPanel.TabIndex = 1;
			_groupPanel.Visible = false;

			_docView.ImageList = _images;
			_docView.Dock = System.Windows.Forms.DockStyle.Fill;
			_docView.TabIndex = 1;

			_shapePanel.Controls.Add(_shapeView);
			_shapePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_shapePanel.Visible = false;

			spt.Dock = System.Windows.Forms.DockStyle.Bottom;
			spt.Location = new System.Drawing.Point(0, 303);
			// The splitter cannot shrink the search-path panel below its own minimum height, and
			// it leaves at least 64 pixels for the document tree.
			spt.MinSize = _spPanel.MinHeight;
			spt.MinExtra = 64;
			spt.Size = new System.Drawing.Size(384, 2);
			spt.TabIndex = 2;
			spt.TabStop = false;

			_spPanel.TabIndex = 3;
			_spPanel.Path = GCadStatic.Session().Path;
			_spPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			_spPanel.Size = new System.Drawing.Size( 64, _spPanel.MinHeight );
			_spPanel.ReceivedFocus += new EventHandler( WhenSppMouseDown );
			_spPanel.Apply += new EventHandler( WhenStorePath );
			_spPanel.Name = "spPanel";

			// WinForms docks the last-added control first. The search-path panel therefore takes
			// the bottom edge, the splitter sits above it, and the document tree fills the rest.
			_docPanel.Controls.Add(_docView);
			_docPanel.Controls.Add(spt);
			_docPanel.Controls.Add(_spPanel);
			_docPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_docPanel.Visible = true;
			_docPanel.Name = "docPanel";

			// _topPanel is added last so it claims the top strip first; the three Fill panels then
			// share the space below it, and only one of them is visible.
			this.Controls.Add(_docPanel);
			this.Controls.Add(_shapePanel);
			this.Controls.Add(_groupPanel);
			this.Controls.Add(_topPanel);

			Name = "OcMultipleTreeView";
			Size = new System.Drawing.Size(288, 296);
			_leftPanel.ResumeLayout();
			_rightPanel.ResumeLayout();
			_topPanel.ResumeLayout();
			_docPanel.ResumeLayout();
			this.ResumeLayout();

			P1Text = "CAD";
			P10Text = "CAD Browser";
			// The header text is copied after the language is restored, so it shows the document
			// button's tooltip text as set at that point.
			GDialogXmlFormat.RestoreLanguage( this );

			_header.Text = _docButton.ToolTipText;
			// Registration walks only the children present now. Trees swapped in later by
			// CurrentView are not hooked for key presses.
			RegisterKeyPress( this );
		}

		private TreeView CreateTreeView()
		{
			TreeView tv1 = new TreeView();

			tv1.BorderStyle = BorderStyle.FixedSingle;
			tv1.Dock = DockStyle.Fill;
			// An image index of -1 gives the placeholder trees' nodes no default image. Their
			// MouseDown only moves focus to this page.
			tv1.ImageIndex = -1;
			tv1.SelectedImageIndex = -1;
			tv1.Location = new System.Drawing.Point( 0, 24 );
			tv1.Size = new System.Drawing.Size( 264, 272 );
			tv1.MouseDown += new MouseEventHandler( WhenEmptyMouseDown );

			return( tv1 );
		}

		void WhenToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Every button is compared with the clicked one, so exactly one stays pushed.
			// UpdateView then shows the panel that matches it.
			foreach( ToolBarButton b in _toolBar.Buttons )
			{
				b.Pushed = ( b == e.Button );
			}
			_header.Text = e.Button.ToolTipText;
			UpdateView();
		}

		void UpdateView()
		{
			_docPanel.Visible = _docButton.Pushed;
			_shapePanel.Visible = _modelButton.Pushed;
			_groupPanel.Visible = _groupButton.Pushed;
			// OnEnter is raised again so the page reacts to the newly visible tree, as it does
			// when the page gains focus.
			OnEnter( EventArgs.Empty );
		}

		void WhenEmptyMouseDown(object sender, MouseEventArgs e)
		{
			SetFocusPage();
		}

		void WhenSppMouseDown(object sender, EventArgs e)
		{
			SetFocusPage();
		}

		void SetFocusPage()
		{
			// MakeFocusPage is called only when the page is not already the focus page, so
			// repeated clicks do nothing.
			if( IsNotTheFocusPage ) MakeFocusPage();
		}

		void RegisterKeyPress( Control act )
		{
			act.KeyPress += new KeyPressEventHandler( WhenIntKeyPress );
			int i;
			for( i = 0; i < act.Controls.Count; i++ )
			{
				Control c = act.Controls[ i ];
				RegisterKeyPress( c );
			}
		}

		void UnregisterKeyPress( Control act )
		{
			act.KeyPress -= new KeyPressEventHandler( WhenIntKeyPress );
			int i;
			for( i = 0; i < act.Controls.Count; i++ )
			{
				Control c = act.Controls[ i ];
				UnregisterKeyPress( c );
			}
		}

		unsafe void WhenIntKeyPress(object sender, KeyPressEventArgs ea)
		{
			if( !ea.Handled )
			{
				int pid;
				char ec;

				// The key is upper-cased, so 'a' and 'A' map to the same page. A page id of 0
				// means the key is not bound for the current action context, and the event is left
				// unhandled.
				ec = Char.ToUpper( ea.KeyChar );
				pid = StaticInit.PageIdForKey( StaticInit.CurrentAcId(), ec );
				if( pid != 0 )
				{
					GQDBsBaseView.DBsTopPageId = pid;
					// After the new top page id is set, VerifyDBsViews is called and the key is
					// marked handled so no other handler acts on it.
					StaticInit.DBsViews().VerifyDBsViews();
					ea.Handled = true;
				}
			}
		}

		void WhenStorePath(object sender, EventArgs e)
		{
			// Apply on the search-path panel saves the session path; the panel shows that path,
			// read from the session when the page is built.
			GCadStatic.Session().StorePath();
		}
	}
}
