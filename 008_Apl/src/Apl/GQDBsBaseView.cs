/*
 * Shows database units as a tree of markable nodes and links that tree to the rest of the
 * application. Marked nodes are gathered into a buffer for copying, a native paste buffer is
 * counted and pasted into the view's unit, and double-clicks and selection changes reach the
 * shared dispatcher through handlers that AddDelegates attaches. Static fields record which view
 * and page were last on top, and hold one object browser page that every view shares. The unit
 * comes from the tree's root data node, so paste, edit and enable checks do nothing or report
 * disabled until that node exists.
 */
using System;
using GDef;
using System.Windows.Forms;
using System.Drawing;
using GSys;
using CyveRio;
using ValteTec;
using DBs;

namespace Apl
{
	public partial class GQDBsBaseView : GDef.GTreeView
	{
		// Privates:
		private DBsObjDoubleClickedEventHandler
									DBsObjDoubleClickedEvent;
		private StartIpEventHandler
									StartIpEvent;
		/// <summary>
		/// Shared by all views and left null until CreateObjBrowserPage sets it, which is why the
		/// static Verify and Hide methods check for null.
		/// </summary>
		private static GQObjBrowserPage _ObjBrowserPage;
		private GSys.GSysToolTipLabel	_ToolTip;
		/// <summary>
		/// GetAllMarkedItems refills this buffer on every call, and CopyMarkedItems reads it back
		/// by index.
		/// </summary>
		private GSys.GRWLockedArrayList _MarkedItemsBuffer;
		protected static bool _ShowPages = false;
		private static bool			_SearchOnTop = false;
		private static int			_DBsTopPageId = 0;
		private static GQDBsBaseView	_TopBaseView = null;

		// Constructors:
		public GQDBsBaseView(GSys.GXmlElement xml) : base((GSys.GXmlElement) null)
		{
			// The buffer and tooltip are created before any XML state is restored, and the base
			// receives no XML, so only this class applies it. A null argument gives a fresh, empty
			// view.
			InitInst();
			if (xml == null)
				return;
			ExecStateFromXmlDoc(xml);
		}

		// Cleanup:
		private void CleanUp()
		{
			if (_MarkedItemsBuffer != null)
				_MarkedItemsBuffer.Clear();
			if (_ToolTip != null)
				_ToolTip.Dispose();
			// Nulling the tooltip makes a later RemoveDelegates skip removing it from its parent.
			_ToolTip = null;
		}

		// Publics:

		public GQDBsRootDataNode	TreeDataNode { get { return _TreeRootData as GQDBsRootDataNode; } }
		public GQDBsNameDataNode	FirstMarkedObjectName
		{
			get
			{
				GQDBsNameDataNode		nd = null;
				GSysTreeNode	first = FirstMarkedNode();
				if (first != null)
				{
					// Null when nothing is marked or when the first marked node holds some other
					// kind of data.
					nd = first.NodeData as GQDBsNameDataNode;
				}
				return nd;
			}
		}
		public GQDBsTypeNameDataNode	FirstMarkedTypeName
		{
			get
			{
				GQDBsTypeNameDataNode		nd = null;
				GSysTreeNode	first = FirstMarkedNode();
				if (first != null)
				{
					// Same lookup as FirstMarkedObjectName, but the result is null unless the
					// first marked node is a type-name node.
					nd = first.NodeData as GQDBsTypeNameDataNode;
				}
				return nd;
			}
		}
		public GQDBsNameDataNode	get_BufferedMarkedItemAtn(uint n) { return _MarkedItemsBuffer[n] as GQDBsNameDataNode; }
		public virtual uint			BufferedMarkedItems { get { return (uint) _MarkedItemsBuffer.Count; } }
		public virtual bool			MarkedItemsBufferEmpty { get { return BufferedMarkedItems == 0; } }
		public virtual bool			PasteEmpty { get { return ItemsToPaste == 0; } }
		/// <summary>
		/// The count comes from the native paste buffer, chosen by an int read at a fixed offset in
		/// the database table.
		/// </summary>
		public virtual unsafe uint	ItemsToPaste { get { return (uint) Module1.PasteBufferCount(*((int *) Module1.GetDataBaseTable() + 28)); } }
		public virtual unsafe bool	IsReadOnly
		{
			get
			{
				return Module1.DBsUnitIsReadOnly(Module1.GetDataBaseTable(), GetUnit());
			}
		}
		public DBs.DBsU				DBsUnit { get { return GetUnit(); } }
		public static bool			SearchOnTop
		{
			get { return _SearchOnTop; }
			set { _SearchOnTop = value; }
		}
		public static int			DBsTopPageId
		{
			get { return _DBsTopPageId; }
			set { _DBsTopPageId = value; }
		}
		public static GQDBsBaseView	TopBaseView
		{
			get { return _TopBaseView; }
			set { _TopBaseView = value; }
		}
		public static bool			TopBaseViewOk { get { return TopBaseView != null; } }
		public void ShowObjBrowserPage()
		{
				// CreateObjBrowserPage runs first so the static field is set.
				// GQObjBrowserPage.MakeTopPage then reloads the object if the page was not already
				// on top.
				CreateObjBrowserPage();
				_ObjBrowserPage.MakeTopPage();
		}
		public static void VerifyObjBrowserPage()
		{
			if (_ObjBrowserPage != null)
			{
				// A page whose object is no longer valid is hidden, which also clears its dialog
				// objects. A valid one is reloaded only when it is the top page.
				bool	objStillValid = _ObjBrowserPage.ObjStillValid;
				if (objStillValid)
					_ObjBrowserPage.ReLoadObjectIfOnTop();
				else
					_ObjBrowserPage.HidePage();
			}
		}
		public static void HideObjBrowserPage()
		{
			if (_ObjBrowserPage != null)
				_ObjBrowserPage.Hide();
		}
		public uint SelectAllItems()
		{
			uint	chdCount = MarkAllItems();
			Refresh();
			return chdCount;
		}
		public uint CopyMarkedItems(bool apn)
		{
			// The paste buffer is cleared first, so the copy replaces its earlier contents instead
			// of adding to them.
			ClearPaste();
			uint	mrkCount = GetAllMarkedItems();
			// Walks indices 1 through the count from GetAllMarkedItems. Entries that are not name
			// nodes come back null and are skipped, but the returned count still includes them.
			for (uint mrk = 1; mrk <= mrkCount; mrk++)
			{
				GQDBsNameDataNode	mrkNd = get_BufferedMarkedItemAtn(mrk);
				if (mrkNd != null)
					AddToPaste(mrkNd);
			}
			return mrkCount;
		}
		public unsafe uint Paste()
		{
			DBs.DBsU	unit;
			uint		items = ItemsToPaste;
			if (items > 0)
			{
				unit = GetUnit();
				// Unit 0 means there is no root data node. Nothing is pasted then, yet the pending
				// item count is still returned.
				if (unit != 0)
					Module1.DataBaseTablePaste(Module1.GetDataBaseTable(), DBs.DBsU.BBasDBs, unit);
			}
			return items;
		}
		public uint GetAllMarkedItems()
		{
			_MarkedItemsBuffer.Clear();
			if (TreeDataNode != null)
				TreeDataNode.FillMarkedItemsBuffer(0x7fffffff, _MarkedItemsBuffer);
			return (uint) _MarkedItemsBuffer.Count;
		}
		public uint MarkAllItems()
		{
			return MarkAllNodes();
		}
		public void UnMarkAllItems()
		{
			UnMarkAllNodes();
		}
		public override void BeforeDeletePage()
		{
			RemoveDelegates();
			base.BeforeDeletePage();
		}
		public void AddDelegates()
		{
			// When the view is embedded, the tooltip lives on the host tab page instead of the
			// tree; RemoveDelegates makes the same choice.
			if (IsEmbedded)
				HostTabPage.Controls.Add(_ToolTip);
			else
				Controls.Add(_ToolTip);
			// Events are multicast, so calling this twice subscribes each dispatcher handler
			// twice.
			TreeViewSelectChanged +=new GSys.TreeViewSelectChangedEventHandler(Module1.GetDBsEvntDispatcher().OnTreeViewSelectChanged);
			DBsObjDoubleClicked += new DBsObjDoubleClickedEventHandler(Module1.GetDBsEvntDispatcher().OnDBsObjDoubleClicked);
			StartIp += new StartIpEventHandler(Module1.GetDBsEvntDispatcher().OnStartIp);
		}
		public void RemoveDelegates()
		{
			if (_ToolTip != null)
			{
				if (IsEmbedded)
					HostTabPage.Controls.Remove(_ToolTip);
				else
					Controls.Remove(_ToolTip);
			}
			// Removal relies on delegate equality of target and method. It detaches only if
			// GetDBsEvntDispatcher returns the same dispatcher object as when AddDelegates ran.
			TreeViewSelectChanged -= new GSys.TreeViewSelectChangedEventHandler(Module1.GetDBsEvntDispatcher().OnTreeViewSelectChanged);
			DBsObjDoubleClicked -= new DBsObjDoubleClickedEventHandler(Module1.GetDBsEvntDispatcher().OnDBsObjDoubleClicked);
			StartIp -= new StartIpEventHandler(Module1.GetDBsEvntDispatcher().OnStartIp);
		}

		public unsafe bool FirstMarkedTypeAndName(DBs.TypeId.QDaTy* dty, KString* ks)
		{
			*dty = DBs.TypeId.QDaTy.NullTyp;
			GQDBsNameDataNode	mrkNd = FirstMarkedObjectName;
			bool	isOk = mrkNd != null;
			if (isOk)
			{
				*dty = (DBs.TypeId.QDaTy) mrkNd.QDaTyId;
				Module1.GToKString(mrkNd.DBsTypeAndName, ks);
			}
			return isOk;
		}

		// Events:

		public event DBsObjDoubleClickedEventHandler DBsObjDoubleClicked
		{
			add { DBsObjDoubleClickedEvent = (DBsObjDoubleClickedEventHandler) Delegate.Combine(DBsObjDoubleClickedEvent, value); }
			remove { DBsObjDoubleClickedEvent = (DBsObjDoubleClickedEventHandler) Delegate.Remove(DBsObjDoubleClickedEvent, value); }
		}
		protected void raise_DBsObjDoubleClicked(object value0, DBsObjDoubleClickedEventArgs value1)
		{
			// Copying the field to a local first means an unsubscribe on another thread between
			// the null check and the call cannot cause a null invocation.
			DBsObjDoubleClickedEventHandler  multiCast = DBsObjDoubleClickedEvent;
			if(multiCast != null)
				multiCast(value0, value1);
		}
		public event StartIpEventHandler StartIp
		{
			add { StartIpEvent = (StartIpEventHandler) Delegate.Combine(StartIpEvent, value); }
			remove { StartIpEvent = (StartIpEventHandler) Delegate.Remove(StartIpEvent, value); }
		}
		protected void raise_StartIp(object value0, StartIpEventArgs value1)
		{
			StartIpEventHandler  multiCast = StartIpEvent;
			if(multiCast != null)
				multiCast(value0, value1);
		}

		// Implementation:
		protected override unsafe void OnKeyDown(KeyEventArgs ea)
		{
			Keys	ky = ea.KeyCode;
			switch (ky)
			{
				case Keys.F4:
					if (GSysTreeView.CtrlDown)
					{
						// Ctrl+F4 picks one of two native calls on the device table, depending on
						// a byte flag in that table. F4 without Ctrl does nothing here.
						if (*((sbyte *) Module1.BaseDevTbl() + 13) != 0)
							Module1.bhjs(Module1.BaseDevTbl());
						else
							Module1.bhjr(Module1.BaseDevTbl());
					}
					break;
				case Keys.F5:
						SortAllData();
					break;
			}
			// Every key reaches the base handler, whether or not it was handled above.
			base.OnKeyDown(ea);
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// The page id is recorded for every button, before a middle click can return early.
			DBsTopPageId = PId;
			// A middle click that shows a tooltip is consumed and never reaches the base; if no
			// tooltip appears, the click falls through.
			if (ea.Button == MouseButtons.Middle && ShowToolTip(ea.X, ea.Y))
				return;
			base.OnMouseDown(ea);
		}
		protected override void OnDoubleClick(EventArgs ea)
		{
			// EventArgs carries no position, so the cursor's screen position is converted to tree
			// coordinates. The base handler is not called.
			Point		mousePos = Control.MousePosition;
			Point		treePos = PointToClient(mousePos);

			GQDBsNameDataNode	nd = ItemUnderMouse(treePos) as GQDBsNameDataNode;
			if (nd != null)
				raise_DBsObjDoubleClicked(this, new DBsObjDoubleClickedEventArgs(PId, nd));
		}
		protected override unsafe void OnBeforeLabelEdit(NodeLabelEditEventArgs ea)
		{
			GSysTreeNode		nd = ea.Node as GSysTreeNode;
			GQDBsNameDataNode	dNd = nd != null ? nd.NodeData as GQDBsNameDataNode : null;
			// Editing is refused for nodes without name data and for nodes whose own unit is
			// read-only; the check uses each node's unit, not the view's unit.
			if (dNd == null || Module1.DBsUnitIsReadOnly(Module1.GetDataBaseTable(), dNd.Unit))
				ea.CancelEdit = true;

			base.OnBeforeLabelEdit(ea);
		}
		protected virtual DBs.DBsU GetUnit()
		{
			// Returns 0 when the tree has no root data node; Paste and UnitIsRWDDBs treat 0 as no
			// unit.
			int		unit = 0;
			if (TreeDataNode != null)
				unit = (int) TreeDataNode.Unit;
			return (DBs.DBsU) unit;
		}
		protected unsafe GSys.ActionCode UnitIsRWDDBs()
		{
			// Only a nonzero, writable unit is enabled; unit 0 or a read-only unit gives
			// AcCodeDsb.
			GSys.ActionCode	acd = ActionCode.AcCodeEnb;
			DBsU	unit = GetUnit();
			if (unit == 0)
				acd = ActionCode.AcCodeDsb;
			else
			{
				if (Module1.DBsUnitIsReadOnly(Module1.GetDataBaseTable(), unit))
					acd = ActionCode.AcCodeDsb;
			}
			return acd;
		}

		// Misc
		private void InitInst()
		{
			_MarkedItemsBuffer = new GSys.GRWLockedArrayList();
			_ToolTip = new GSysToolTipLabel();
		}
		protected override void Dispose(bool disposing)
		{
			// CleanUp touches the managed tooltip and buffer only when disposing, and the finally
			// block makes sure base disposal runs even if CleanUp throws.
			if (disposing)
				try
				{
					CleanUp();
				}
				finally
				{
					base.Dispose(true);
				}
			else
				base.Dispose(false);
		}
	} // class GQDBsBaseView End
}
