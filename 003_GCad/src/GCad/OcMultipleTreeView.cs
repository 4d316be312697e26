/*
 * Hosts a document tree, a shape panel and a group panel on one tab page, and a toolbar switches
 * which of the three is shown. Menu state, menu actions and context-menu lookup all go to
 * whichever tree is visible, through CurrentTreeView. Setting CurrentView swaps in that view box's
 * shape and group trees, or placeholder trees when it is null. The document tree is always
 * present, while the other two change with the active view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OCAS;
using GDef;
using GSys;

namespace GCad
{
	/// <summary>
	/// Summary description for GOcMulTrVew.
	/// </summary>
	public partial class OcMultipleTreeView : GSysTabPage, IViewPageHandler
	{
		private Label _header;
		private ToolBar _toolBar;
		private ToolBarButton _docButton;
		private ToolBarButton _modelButton;
		private ToolBarButton _groupButton;
		private Panel _topPanel;
		private Panel _leftPanel;
		private Panel _rightPanel;
		private Panel _shapePanel;
		private Panel _groupPanel;
		private IViewBox    _currentView;

		private OcDocTreeView _docView;
		private TreeView  _emptyShapeView;
		private TreeView  _emptyGroupView;
		private TreeView _shapeView;
		private TreeView _groupView;
		private System.ComponentModel.IContainer _components;
		private ImageList _images;

		public OcMultipleTreeView() : base()
		{
			InitInst();
		}

		public GDocData CurrentDocument { get {return _docView.CurrentDocument;} }
		public unsafe KOCXDEDoc* SelectedDocument { set {_docView.SelectedDocument = value;} }

		public override IViewBox CurrentView 
		{ 
			get {return _currentView;} 
		
			set
			{
				TreeView tree = null;
				_currentView = value;
				// A null view puts the placeholder tree in the panel, so the panel never holds a
				// null control. The swap runs only when the tree actually changes, and each
				// incoming tree is given the shared image list.
				tree = value != null ? value.ShapeView : _emptyShapeView;

				if (tree != _shapeView)
				{
					_shapePanel.Controls.Remove(_shapeView);
					_shapeView = tree;
					_shapeView.ImageList = _images;
					_shapePanel.Controls.Add(_shapeView);
				}
				tree = value != null ? value.GroupView : _emptyGroupView;

				if (tree != _groupView)
				{
					_groupPanel.Controls.Remove(_groupView);
					_groupView = tree;
					_groupView.ImageList = _images;
					_groupPanel.Controls.Add(_groupView);
				}
			}
		}

		/// <summary>
		/// Returns 0 when no visible tree is an OcTreeView, for example when a placeholder tree is
		/// showing.
		/// </summary>
		public override ActionCode this[MenuActionId i] 
		{ 
			get 
			{	
				OcTreeView tree = null;
				ActionCode result = 0;
				tree = CurrentTreeView;

				if (tree != null)
					result = tree[i];

				return result;
			}
		}

		/// <summary>
		/// Returns false, meaning not handled, when no OcTreeView is visible to take the action.
		/// </summary>
		public override bool HandleMenuItemAction(GSysMenuItem mi, GMenuItemActionInfo ai)
		{
			OcTreeView tree = null;
			bool result = false;
			tree = CurrentTreeView;

			if (tree != null)
				result = tree.HandleMenuItemAction(mi, ai);
			
			return result;
		}

		public override void StateFromXmlDoc(GXmlElement inxml)
		{
			base.StateFromXmlDoc (inxml);

			// Move the contextmenu from this onto the doc treeview
			_docView.ContextMenu = this.ContextMenu;
			// The menu loaded by the base state is moved onto the document tree, so right-clicks
			// there show it and the page itself keeps none.
			this.ContextMenu = null;
		}

		protected OcTreeView CurrentTreeView
		{
			get 
			{
				TreeView tree = null;
				// Checks the document tree first, then the shape panel, then the group panel. The
				// `as` cast returns null for the plain placeholder TreeViews.
				tree = _docView.Visible ? (TreeView) _docView : 
					_shapePanel.Visible ? _shapeView : 
					_groupPanel.Visible ? _groupView : null;

				return tree as OcTreeView;
			}
		}

		protected override GSysContextMenu LookupContextMenu()
		{
			OcTreeView tree = null;
			tree = CurrentTreeView;

			return tree != null ? tree.LookupContextMenu() : null;
		}

		#region Control Code

		protected override void Dispose( bool disposing )
		{
			if( disposing && _components != null )
			{
				_components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Builds a placeholder tree that fills its panel. A mouse press on it makes this page the
		/// focus page even though the tree has no content.
		/// </summary>
		private TreeView CreateTreeView()
		{
			TreeView tree = null;
			tree = new TreeView();
			tree.BorderStyle = BorderStyle.FixedSingle;
			tree.Dock  = DockStyle.Fill;
			tree.ImageIndex = -1;
			tree.SelectedImageIndex = -1;
			System.Drawing.Point pt = new Point(0,24);
			tree.Location = pt;
			System.Drawing.Size sz = new Size(264,272);
			tree.Size = sz;
			tree.MouseDown += new MouseEventHandler(this.OnEmptyMouseDown);

			return tree;
		}

		private void OnToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Ensure only one is pushed in
			ToolBarButton tbi = null;
			System.Collections.IEnumerator ptr = null;
			tbi = null;
			ptr = _toolBar.Buttons.GetEnumerator();
			// Sets Pushed on every button, true only for the clicked one, so the buttons act as a
			// radio group.
			while (ptr.MoveNext())
			{
				tbi = ptr.Current as ToolBarButton;
				tbi.Pushed = (tbi == e.Button);
			}

			// Update the header
			_header.Text = e.Button.ToolTipText;

			// Update the tree
			this.UpdateView();

		}

		/// <summary>
		/// After a toolbar click exactly one button is pushed, so only one of the three trees is
		/// visible. OnEnter then runs the page's enter handling for the tree just shown.
		/// </summary>
		private void UpdateView()
		{
			_docView.Visible = _docButton.Pushed;
			_shapePanel.Visible = _modelButton.Pushed;
			_groupPanel.Visible = _groupButton.Pushed;

			// Make sure the current page gets focus
			OnEnter(EventArgs.Empty);
		}

		private void OnEmptyMouseDown(object sender, MouseEventArgs e)
		{
			this.MakeFocusPage();
		}
		#endregion
	}
}
