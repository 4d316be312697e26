/*
 * Shows an XmlNode subtree in a tree view and lets the user edit it, keeping tree nodes and XML in
 * step. Setting SourceXml reads an optional TreeViewMode attribute, then BuildTreeView walks the
 * XML recursively, labelling nodes from the display properties, and Expand opens the result to
 * StartExpandLevel. Selecting a node rebuilds the context menu, whose handlers edit, insert, cut,
 * copy, paste or delete by changing the XML node held in the tree node's Tag and then the tree
 * node itself. Drag and drop moves or copies subtrees the same way, and WndProc paints through an
 * off-screen bitmap so the drop marker line can be drawn over the tree.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Drawing;
using System.Threading;
using System.Data.SqlTypes;

namespace CyveRio.DsgControls {

	internal partial class XmlEditTreeView : EnterTreeView {
		//#################################### konstruktors ####################################
		public XmlEditTreeView() {
			InitializeComponent();

			this.BorderStyle = BorderStyle.None;

			this.ImageList = imageList1;
			// With no default image, nodes show no icon unless SetIcon gives one; BuildTreeView
			// passes -1 to AddTreeNode, so the built nodes get none.
			this.ImageIndex = -1;
			this.SelectedImageIndex = -1;
		}
		//#################################### delegates ####################################
		private delegate void MyCallback(TreeNode node);

		//#################################### fields ####################################
		private static TreeNode _currentTreeNode;

		/// <summary>
		/// Chooses the label format in GetTreeNodeName and GetAttributeString, and whether the
		/// image list and lines are used.
		/// </summary>
		private EditTreeViewMode _treeViewMode;
		private XmlNode _xmlNode;
		/// <summary>
		/// Node remembered by Cut or Copy; PasteItem clones it at paste time, so one cut or copy
		/// can be pasted repeatedly.
		/// </summary>
		private XmlNode _nodeToClone;
		private XmlSchema _xmlSchema;
		/// <summary>
		/// Depth in the XML below which nodes are skipped; their descendants at this depth become
		/// top-level tree nodes.
		/// </summary>
		private int _startLevel;
		/// <summary>
		/// Negative means expand everything, zero leaves the expansion as it is, and a positive
		/// value opens that many levels.
		/// </summary>
		private int _startExpandLevel = -1;
		/// <summary>
		/// Current XML depth during AssignNodesRec; BuildTreeView starts it at -1 so the source
		/// node itself is depth 0.
		/// </summary>
		private int _levelCount;
		private int _startLevelCount;
		private string _attForName;
		/// <summary>
		/// Keys are attribute names, values unused; being a SortedList, the names come back sorted
		/// from AttsToShow and a duplicate name makes Add throw.
		/// </summary>
		private SortedList _attsToShow = new SortedList();
		private bool _attsTextOnly = true;
		private ContextMenuStrip _contextMenu;

		// for editing
		private TreeNode _dstTreeNode, _srcTreeNode, _previousNode;
		/// <summary>
		/// Drop zone worked out by OnDragOver and consumed by OnDragDrop.
		/// </summary>
		private InsertPosition _insState = InsertPosition.None;
		/// <summary>
		/// Off-screen buffer sized to the control by OnResize; WndProc renders into it and then
		/// copies it to the screen in one draw.
		/// </summary>
		private Bitmap _internalBitmap;
		private Graphics _internalGraphics;

		private bool _drawDragLine = false;
		private Rectangle _dragLine;
		private DragDropEffects _lastEffect;
		/// <summary>
		/// One-shot timers for hover expand and collapse; each is nulled when it fires, and
		/// OnDragOver starts a new one only while both are null.
		/// </summary>
		private System.Threading.Timer expandTimer;
		private System.Threading.Timer collapseTimer;
		private bool _itemHasFocus;

		//#################################### properties ####################################
		[Browsable(false)]
		public XmlNode SourceXml {
			get { return _xmlNode; }	
			set {
				_xmlNode = value;
				// The mode attribute is applied first because the TreeViewMode setter itself
				// rebuilds; the explicit rebuild then covers a source without that attribute.
				SetXmlTreeViewMode(_xmlNode);
				BuildTreeView();

				if (Nodes.Count > 0) {
					Nodes[0].EnsureVisible();
				}
			}
		}

		[Browsable(false)]
		public XmlSchema SourceXsd {
			get { return _xmlSchema; }
			set { _xmlSchema = value; }
		}

		[Browsable(false)]
		public override string Text {
			get {
				// Returns the selected node's path, joining ancestor labels with a backslash
				// unless a label already ends in one. Example: root "C:\", child "data", selected
				// "x.xml" gives "C:\data\x.xml".
				string selectedName = "";
				if (this.SelectedNode != null) {
					StringBuilder sb = new StringBuilder();
					sb.Append(SelectedNode.Text);

					// Append all parent nodes...
					TreeNode treeNode = SelectedNode.Parent;
					while (treeNode != null) {
						if (!treeNode.Text.EndsWith("\\")) sb.Insert(0, "\\");
						sb.Insert(0, treeNode.Text);
						treeNode = treeNode.Parent;
					}
					selectedName = sb.ToString();
				}
				return selectedName;
			}
		}

		[Browsable(false)]
		public int StartLevelCount {
			get { return _startLevelCount; }
			set { _startLevelCount = value; }
		}

		public EditTreeViewMode TreeViewMode {
			get { return _treeViewMode; }
			set {
				_treeViewMode = value;
				// Values other than None and SingleNode keep the current image list and line
				// settings.
				switch (_treeViewMode) {
					case EditTreeViewMode.None:
						this.ImageList = null;
						this.ShowLines = true;
						break;
					case EditTreeViewMode.SingleNode:
						this.ImageList = imageList1;
						this.ShowLines = true;
						break;
				}
				BuildTreeView();
			}
		}

		public int StartLevel {
			get { return _startLevel; }
			set {
				_startLevel = value;
				BuildTreeView();
			}
		}

		public int StartExpandLevel {
			get { return _startExpandLevel; }
			set {
				_startExpandLevel = value;
				Expand();
			}
		}

		public string AttForName {
			get { return _attForName; }
			set {
				_attForName = value;
				BuildTreeView();
			}
		}

		public string[] AttsToShow {
			get {
				string[] list = new string[_attsToShow.Count];
				for (int i = 0; i < _attsToShow.Count; i++) { list[i] = (string)_attsToShow.GetKey(i); }
				return list;
			}
			set {
				// A null array keeps the existing names but still rebuilds.
				if (value != null) {
					_attsToShow.Clear();
					foreach (string item in value) { _attsToShow.Add(item, null); }
				}
				BuildTreeView();
			}
		}

		public bool AttsTextOnly {
			get { return _attsTextOnly; }
			set {
				_attsTextOnly = value;
				BuildTreeView();
			}
		}

		//#################################### public methods ####################################
		public string SelectedText() {
			if (this.SelectedNode == null)
				return String.Empty;
			else
				return SelectedNode.Text;
		}

		public int SelectedIndex() {
			if (this.SelectedNode == null)
				return -1;
			else
				return SelectedNode.Index;
		}

		public void BuildTreeView() {
			this.BeginUpdate();
			// Clearing happens even with no source, so a null SourceXml empties the view.
			this.Nodes.Clear();
			if (_xmlNode != null) {
				// This field is static and shared by every instance, so it is reset before each
				// build.
				_currentTreeNode = null;
				_levelCount = -1;
				AssignNodesRec(_xmlNode);
			}
			this.EndUpdate();
			Expand();
		}

		/// <summary>
		/// Runs the source through a validating reader against SourceXsd; reading to the end is
		/// what performs the validation, and a schema error surfaces as an exception.
		/// </summary>
		public bool ValidateXml(bool interactiv) {
			if (_xmlSchema != null && _xmlNode != null) {
				XmlReaderSettings rs = new XmlReaderSettings();
				rs.Schemas.Add(_xmlSchema);
				rs.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
				rs.ValidationType = ValidationType.Schema;
				XmlReader reader = XmlReader.Create(new XmlNodeReader(_xmlNode), rs);
				try {
					while (reader.Read()) { }
					if (interactiv) MessageBox.Show("validated");
					return true;
				}
				catch (XmlSchemaException ex) {
					// A failed validation empties the displayed tree; EditItem then restores the
					// backup through SourceXml, which rebuilds it.
					Nodes.Clear();
					MessageBox.Show(ex.Message);
					return false;
				}
			}
			else {
				// Outcome when schema or XML is missing: interactive calls report it and return
				// false; non-interactive calls return true when only the schema is missing, false
				// when the XML is missing.
				if (interactiv) {
					if (_xmlSchema == null) MessageBox.Show("Schema not found");
					if (_xmlNode == null) MessageBox.Show("Xml not found");
				} else if ((_xmlSchema == null)) return true;

				return false;
			}
		}

		//#################################### private methods ####################################
		private void SetXmlTreeViewMode(XmlNode xn) {
			if (xn != null && xn.Attributes.GetNamedItem("TreeViewMode") != null) {				
				string mode = xn.Attributes.GetNamedItem("TreeViewMode").InnerText;
				if (Enum.IsDefined(typeof(EditTreeViewMode), mode)) {
					this.TreeViewMode = (EditTreeViewMode)Enum.Parse(typeof(EditTreeViewMode), mode);
				}
			}
		}

		/// <summary>
		/// Depth-first walk building the tree. On entry a node at or below StartLevel becomes a
		/// child of _currentTreeNode and the new current node; on exit the current node steps back
		/// to its parent. Example with StartLevel 1: the source node at depth 0 is skipped,
		/// _currentTreeNode stays null, so each of its children is added as a top-level node.
		/// </summary>
		private void AssignNodesRec(XmlNode node) {
			_levelCount++;
			if (_levelCount >= _startLevel)
				_currentTreeNode = AddTreeNode(_currentTreeNode, GetTreeNodeName(node), node, -1);

			// ChildNodes excludes attributes, so only elements, text, comments and similar nodes
			// get tree nodes.
			foreach (XmlNode xn in node.ChildNodes) {
				if (xn != null) AssignNodesRec(xn);
			}

			if (_currentTreeNode != null) _currentTreeNode = _currentTreeNode.Parent;
			_levelCount--;
		}

		private TreeNode AddTreeNode(TreeNode parent, string name, XmlNode xnode, int img) {
			XmlEditTreeNode node = new XmlEditTreeNode(name, xnode);
			// Only indexes 0 to 9 are applied; any other value leaves the node without its own
			// icon.
			if (0 <= img && img <= 9)
				SetIcon(node, img);
			if (parent == null) {
				Nodes.Add(node);
			}
			else {
				parent.Nodes.Add(node);
			}
			return node;
		}

		private string GetTreeNodeName(XmlNode xn) {
			string name = xn.Name;
			// When AttForName is set, the label is that attribute's text if present, otherwise the
			// node name, followed by the attribute string. Nodes without an attribute collection,
			// such as text, keep their plain name.
			if (!String.IsNullOrEmpty(_attForName)) {
				if (xn.Attributes != null) {
					XmlNode xattName = xn.Attributes.GetNamedItem(_attForName);
					if (xattName != null) {
						name = xattName.InnerText + GetAttributeString(xn);
					}
					else
						name += GetAttributeString(xn);
				}
			}
			else {
				switch (_treeViewMode) {
					case EditTreeViewMode.None:
						if (xn.NodeType == XmlNodeType.Comment) {
							name = "<!-- " + xn.InnerText + " -->";
						} else if (xn.NodeType == XmlNodeType.Text) {
							name = xn.InnerText;
						} else {
							// Example in None mode: an element item with attribute id="3" reads
							// <item id="3"> when it has children and <item id="3"/> when empty.
							if (xn.ChildNodes.Count > 0) {
								name = "<" + xn.Name + GetAttributeString(xn) + ">";
							} else {
								name = "<" + xn.Name + GetAttributeString(xn) + "/>";
							}
						}
						break;
					case EditTreeViewMode.SingleNode:
						name = xn.Name + GetAttributeString(xn);
						break;
				}
			}
			return name;
		}

		private string GetAttributeString(XmlNode xn) {
			string attString = String.Empty;
			// None mode lists every attribute; other modes list only names in AttsToShow. Example
			// with AttsToShow {"id"}: id="3" yields " 3 " when AttsTextOnly is set, and "
			// id=\"3\"" otherwise.
			if (TreeViewMode == EditTreeViewMode.None && xn.Attributes != null) {
				foreach (XmlAttribute xa in xn.Attributes) { attString += " " + xa.Name + "=\"" + xa.Value + "\""; }
			} else if (xn.Attributes != null && _attsToShow.Count > 0) {
				foreach (XmlAttribute xa in xn.Attributes) {
					if (_attsToShow.Contains(xa.Name)) {
						if (_attsTextOnly) {
							attString += " " + xa.Value + " ";
						} else {
							attString += " " + xa.Name + "=\"" + xa.Value + "\"";
						}
					}
				}
			}

			return attString;
		}

		private void Expand() {
			if (_startExpandLevel < 0) {
				ExpandAll();
			} else {
				// With a non-negative level and no nodes there is nothing to expand or scroll to.
				if (Nodes.Count < 1) return;
				if (_startExpandLevel > 0) {
					BeginUpdate();
					CollapseAll();
					// Counts calls to ExpandRecursiv; it is incremented on entry and not decreased
					// on return.
					_startLevelCount = 0;
					ExpandRecursiv(Nodes);
					EndUpdate();
				}
			}
			if (Nodes.Count > 0) {
				Nodes[0].EnsureVisible();
			}
		}

		/// <summary>
		/// Example with StartExpandLevel 1: the counter becomes 1, every top-level node is
		/// expanded, and 1 &lt; 1 is false, so no deeper level opens.
		/// </summary>
		private void ExpandRecursiv(TreeNodeCollection tnc) {
			_startLevelCount++;
			foreach (TreeNode tn in tnc) {
				tn.Expand();
				if (_startLevelCount < _startExpandLevel)
					ExpandRecursiv(tn.Nodes);
			}
		}

		private void SetIcon(TreeNode node, int imgIndex) {
			node.SelectedImageIndex = imgIndex;
			node.ImageIndex = node.SelectedImageIndex;
		}

		private void CreateContextMenu(TreeNode tn) {
			// The old menu is disposed because each selection builds a new one.
			if (this.ContextMenuStrip != null) this.ContextMenuStrip.Dispose();

			ContextMenuStrip cm = new ContextMenuStrip();
			cm.SuspendLayout();

			// Reads SelectedNode rather than the passed node; called from OnAfterSelect, where
			// they are the same.
			XmlNode xn = (XmlNode)SelectedNode.Tag;
			if (xn != null) {
				switch (xn.NodeType) {
					case XmlNodeType.Comment:
						cm.Items.Add(CreateMenuItem("Edit", Keys.None, new EventHandler(mnuEdit)));
						break;
					case XmlNodeType.Text:
						cm.Items.Add(CreateMenuItem("Edit", Keys.None, new EventHandler(mnuEdit)));
						break;
					case XmlNodeType.Element:
						cm.Items.Add(CreateMenuItem("Edit", Keys.None, new EventHandler(mnuEdit)));
						cm.Items.Add(CreateMenuItem("Insert Child Element", Keys.C | Keys.Alt, new EventHandler(mnuInsertChild)));
						// The first top-level node gets no sibling or comment insertion, matching
						// the guards in Cut and Delete that protect it.
						if (SelectedNode != Nodes[0]) {
							cm.Items.Add(CreateMenuItem("Insert Element", Keys.E | Keys.Alt, new EventHandler(mnuInsertElement)));
							cm.Items.Add(CreateMenuItem("Insert Comment", Keys.None, new EventHandler(mnuInsertComment)));
						}
						cm.Items.Add(CreateMenuItem("Expand All Childs", Keys.None, new EventHandler(mnuExpandAllChilds)));
						break;
				}
				// Every node with an XML Tag gets the clipboard and delete entries; a null Tag
				// leaves the menu empty.
				cm.Items.Add(CreateMenuItem("Delete", Keys.Delete, new EventHandler(mnuDelete)));
				cm.Items.Add(CreateMenuItem("Cut", Keys.X | Keys.Control, new EventHandler(mnuCut)));
				cm.Items.Add(CreateMenuItem("Copy", Keys.C | Keys.Control, new EventHandler(mnuCopy)));
				cm.Items.Add(CreateMenuItem("Paste", Keys.V | Keys.Control, new EventHandler(mnuPaste)));
			}
			cm.ResumeLayout(false);
			this.ContextMenuStrip = cm;
		}

		private ToolStripMenuItem CreateMenuItem(string text, Keys keys, EventHandler evtH) {
			ToolStripMenuItem msi = new ToolStripMenuItem();
			msi.Text = text;
			msi.ShortcutKeys = keys;
			msi.Click += evtH;
			return msi;
		}

		/// <summary>
		/// Creates the node in the selected node's document and inserts it into the XML before
		/// showing the edit form, so the form sees it in place; on cancel it is removed again.
		/// Requires a selected node and a parent of type XmlEditControl.
		/// </summary>
		private void InsertItem(XmlNodeType xnt, string name, InsertPosition ip) {
			XmlNode xnNew = null;
			switch (xnt) {
				case XmlNodeType.Element:
					xnNew = _xmlNode.OwnerDocument.CreateElement(name);
					break;
				case XmlNodeType.Comment:
					xnNew = _xmlNode.OwnerDocument.CreateComment(name);
					break;
			}

			// The returned node is the imported copy that now sits in the document, so the form
			// and the tree must use it, not the original.
			xnNew = InsertXmlNode(xnNew, (XmlNode)SelectedNode.Tag, ip);
			Point p = ((XmlEditControl)Parent).CenterPoint();

			switch (xnt) {
				case XmlNodeType.Comment:
					XmlCommentNodeEditForm commForm = new XmlCommentNodeEditForm(xnNew, p);
					if (commForm.ShowDialog(this) == DialogResult.OK) {
						xnNew = commForm.XmlNode;
						InsertTreeNode(xnNew, SelectedNode, ip, true);
					} else {
						xnNew.ParentNode.RemoveChild(xnNew);
					}
					break;
				case XmlNodeType.Element:
					XmlNodeEditForm nodeForm = new XmlNodeEditForm(xnNew, _xmlSchema, p);
					if (nodeForm.ShowDialog(this) == DialogResult.OK) {
						xnNew = nodeForm.XmlNode;
						InsertTreeNode(xnNew, SelectedNode, ip, true);
					} else {
						xnNew.ParentNode.RemoveChild(xnNew);
					}
					break;
			}
		}

		private XmlNode InsertXmlNode(XmlNode newXmlNode, XmlNode actXmlNode, InsertPosition ip) {
			XmlNode impNode;
			// Importing with children gives a copy owned by the target document, which lets nodes
			// from elsewhere be inserted.
			impNode = actXmlNode.OwnerDocument.ImportNode(newXmlNode, true);
			switch (ip) {
				case InsertPosition.Child:
					// Child insertions go to the front, matching InsertTreeNode, which also
					// inserts children at the front.
					actXmlNode.PrependChild(impNode);
					break;
				case InsertPosition.Behind:
					actXmlNode.ParentNode.InsertAfter(impNode, actXmlNode);
					break;
				case InsertPosition.Before:
					actXmlNode.ParentNode.InsertBefore(impNode, actXmlNode);
					break;
			}
			return impNode;
		}
		/// <summary>
		/// Builds a tree node for the XML node and its whole subtree. Children are walked from last
		/// to first and each inserted at the front, so they end up in document order.
		/// </summary>
		private void InsertTreeNode(XmlNode xnode, TreeNode selNode, InsertPosition ip, bool select) {
			XmlEditTreeNode newNode = new XmlEditTreeNode(GetTreeNodeName(xnode), xnode);

			switch (ip) {
				case InsertPosition.Child:
					selNode.Nodes.Insert(-1, newNode);
					break;
				case InsertPosition.Behind:
					selNode.Parent.Nodes.Insert(selNode.Index + 1, newNode);
					break;
				case InsertPosition.Before:
					selNode.Parent.Nodes.Insert(selNode.Index, newNode);
					break;
			}
			for (int i = (xnode.ChildNodes.Count - 1); i >= 0; i--) {
				XmlNode xnTemp = xnode.ChildNodes[i];
				InsertTreeNode(xnTemp, newNode, InsertPosition.Child, false);
			}
			if (select)
				SelectedNode = newNode;
		}

		private void EditItem() {
			if (SelectedNode != null) {
				XmlNode xn = (XmlNode)SelectedNode.Tag;
				if (xn != null) {
					Point p = ((XmlEditControl)Parent).CenterPoint();
					// A deep copy of the whole source is kept so a change that fails validation
					// can be rolled back.
					XmlNode xnBackup = SourceXml.CloneNode(true);
					switch (xn.NodeType) {
						case XmlNodeType.Comment:
							XmlCommentNodeEditForm commForm = new XmlCommentNodeEditForm(xn, p);
							if (commForm.ShowDialog(this) == DialogResult.OK) {
								xn = commForm.XmlNode;
							}
							break;
						case XmlNodeType.Text:
							XmlTextNodeEditForm textform = new XmlTextNodeEditForm(xn, p);
							if (textform.ShowDialog(this) == DialogResult.OK) {
								xn = textform.XmlNode;
							}
							break;
						case XmlNodeType.Element:
							XmlNodeEditForm nodeForm = new XmlNodeEditForm(xn, _xmlSchema, p);
							if (nodeForm.ShowDialog(this) == DialogResult.OK) {
								xn = nodeForm.XmlNode;
							}
							break;
					}
					// Non-interactive validation passes when no schema is set, so edits are then
					// kept unchecked. Restoring goes through the setter and rebuilds the whole
					// tree.
					if (!ValidateXml(false)) SourceXml = xnBackup;
					// After a rebuild the selection may be gone, hence the second null check.
					if (SelectedNode != null) SelectedNode.Text = GetTreeNodeName(xn);
				}
			}
		}

		private void CutItem() {
			if (SelectedNode != null && SelectedNode != Nodes[0]) {
				XmlNode xnTemp = (XmlNode)SelectedNode.Tag;
				// The removed node is kept so it can be pasted later.
				_nodeToClone = xnTemp;
				xnTemp.ParentNode.RemoveChild(xnTemp);

				SelectedNode.Remove();
			}
		}

		private void CopyItem() {
			if (SelectedNode != null && SelectedNode != Nodes[0]) {
				// Stores the live node, not a copy, so a paste clones it as it is at paste time,
				// including later edits.
				_nodeToClone = (XmlNode)SelectedNode.Tag;
			}
		}

		private void PasteItem() {
			// Pasting goes before the selected node, so the selection must have a parent tree
			// node.
			if (_nodeToClone != null && SelectedNode != null && SelectedNode.Parent != null) {
				XmlNode xn = (XmlNode)SelectedNode.Tag;
				XmlNode xnClone = _nodeToClone.Clone();

				XmlNode impNode = InsertXmlNode(xnClone, xn, InsertPosition.Before);
				InsertTreeNode(impNode, SelectedNode, InsertPosition.Before, false);
			}
		}

		private void DeleteItem() {
			if (SelectedNode != null && SelectedNode != Nodes[0]) {
				XmlNode xnTemp = (XmlNode)SelectedNode.Tag;
				xnTemp.ParentNode.RemoveChild(xnTemp);
				SelectedNode.Remove();
			}
		}

		//#################################### drag events ####################################
		protected override void OnItemDrag(ItemDragEventArgs e) {
			XmlEditTreeNode node = e.Item as XmlEditTreeNode;

			if (e.Button == MouseButtons.Left) {
				if (node != SelectedNode) SelectedNode = node;

				// Dropping is enabled only while a drag from this control runs; OnDragDrop turns
				// it off again.
				this.AllowDrop = true;
				DoDragDrop(node, DragDropEffects.Copy | DragDropEffects.Move);
			}
			base.OnItemDrag(e);
		}

		protected override void OnDragOver(DragEventArgs e) {
			if (e.Data.GetDataPresent(typeof(XmlEditTreeNode))) {
				Point pt = this.PointToClient(new Point(e.X, e.Y));
				_dstTreeNode = this.GetNodeAt(pt);
				_srcTreeNode = (XmlEditTreeNode)e.Data.GetData(typeof(XmlEditTreeNode));
				if (_dstTreeNode == null) {
					e.Effect = DragDropEffects.None;
					base.OnDragOver(e);
					return;
				}
				Rectangle b = NodeBounds(_dstTreeNode);
				// GetEffect yields Move only with Shift and Copy only with Ctrl held; a plain drag
				// gets None and draws no marker.
				e.Effect = GetEffect(e);

				if (e.Effect == DragDropEffects.Copy | e.Effect == DragDropEffects.Move) {
					_drawDragLine = true;
			
					// Zones within the node row: the top four pixels mean Before, from 15 pixels
					// down to the bottom mean Behind, the rest means Child. Example: row at Y 32
					// with height 16, pointer Y 33 gives Before, 40 gives Child, 47 gives Behind.
					if (b.Y <= pt.Y && pt.Y <= b.Y + 3) {
						_insState = InsertPosition.Before;
						_dragLine = new Rectangle(_dstTreeNode.Bounds.X - Indent / 2, _dstTreeNode.Bounds.Y,
									200, 1);
					}
					else if (b.Y + 15 <= pt.Y && pt.Y <= b.Y + b.Height) {
						_insState = InsertPosition.Behind;
						_dragLine = new Rectangle(_dstTreeNode.Bounds.X - Indent / 2, _dstTreeNode.Bounds.Y +
									_dstTreeNode.Bounds.Height,
									200, 1);
					}
					else {
						_insState = InsertPosition.Child;
						_dragLine = new Rectangle(_dstTreeNode.Bounds.X + Indent / 2, _dstTreeNode.Bounds.Y +
									_dstTreeNode.Bounds.Height,
									200, 1);
					}
					Refresh();
				}
				// Hovering over a collapsed node with children expands it after 500 ms; hovering
				// left of its bounds while expanded collapses it after 1000 ms.
				if (_dstTreeNode.Nodes.Count > 0 && this.expandTimer == null && this.collapseTimer == null) {
					if (_dstTreeNode.IsExpanded == false && pt.X >= b.X - b.Height) {
						expandTimer = new System.Threading.Timer(new TimerCallback(this.OnTimeoutToExpand),
									_dstTreeNode, 500, Timeout.Infinite);
					}
					if (_dstTreeNode.IsExpanded && pt.X <= b.X - b.Height) {
						collapseTimer = new System.Threading.Timer(new TimerCallback(this.OnTimeoutToCollapse),
									_dstTreeNode, 1000, Timeout.Infinite);
					}
				}
				// Scrolls one line when the pointer comes within 10 pixels of the bottom or top.
				if (pt.Y + 10 > this.ClientSize.Height) {
					Win32.SendMessage(this.Handle, 277, new IntPtr(1), 0); // SB_LINEDOWN = 1
				} else if (pt.Y < this.Top + 10) {
					Win32.SendMessage(this.Handle, 277, new IntPtr(0), 0); // SB_LINEUP = 0
				}
				_previousNode = _dstTreeNode;
			}
			base.OnDragOver(e);
		}

		protected override void OnDragDrop(DragEventArgs e) {
			_drawDragLine = false;
			if (e.Data.GetDataPresent(typeof(XmlEditTreeNode))) {
				Point pt = this.PointToClient(new Point(e.X, e.Y));
				_dstTreeNode = this.GetNodeAt(pt);
				_srcTreeNode = (TreeNode)e.Data.GetData(typeof(XmlEditTreeNode));
				
				// A drop is refused onto itself, onto its own descendant, beside a root and from
				// another tree view; moving a node under itself would make a cycle in both trees.
				if (_insState != InsertPosition.None && _dstTreeNode != null &&
					(_dstTreeNode.Parent != null || _insState == InsertPosition.Child) &&
					_dstTreeNode.TreeView == _srcTreeNode.TreeView &&
					_dstTreeNode != _srcTreeNode &&
					! DstIsChild(_dstTreeNode, _srcTreeNode)) {

					// The tree node clone keeps the source's Tag reference, so the Tag is swapped
					// for a cloned XML node and the child tree nodes are rebuilt from it so every
					// Tag points into the new copy.
					TreeNode newNode = (TreeNode)_srcTreeNode.Clone();
					XmlNode xnSrc = (XmlNode)newNode.Tag;
					XmlNode xnTemp = xnSrc.Clone();

					XmlNode xDstParent = _dstTreeNode.Parent != null ? (XmlNode)_dstTreeNode.Parent.Tag : null;

					newNode.Tag = xnTemp;
					newNode.Nodes.Clear();
					for (int i = (xnTemp.ChildNodes.Count - 1); i >= 0; i--) {
						InsertTreeNode(xnTemp.ChildNodes[i], newNode, InsertPosition.Child, false);
					}
					// Captured before inserting, since the new node shifts indexes.
					int index = _dstTreeNode.Index;

					switch (_insState) {
						case InsertPosition.Before:
							_dstTreeNode.Parent.Nodes.Insert(index, newNode);
							xDstParent.InsertBefore(xnTemp, (XmlNode)_dstTreeNode.Tag);
							break;
						case InsertPosition.Child:
							_dstTreeNode.Nodes.Insert(0, newNode);
							((XmlNode)_dstTreeNode.Tag).AppendChild(xnTemp);
							_dstTreeNode.Expand();
							break;
						case InsertPosition.Behind:
							_dstTreeNode.Parent.Nodes.Insert(index + 1, newNode);
							xDstParent.InsertAfter(xnTemp, (XmlNode)_dstTreeNode.Tag);
							break;
					}
					// For a move the original is removed only after the copy is in place, in both
					// the tree and the XML.
					if (e.Effect == DragDropEffects.Move) {
						_srcTreeNode.Remove();
						xnSrc.ParentNode.RemoveChild(xnSrc);
					}
					SelectedNode = newNode;
				}
			}
			this.Cursor = Cursors.Default;
			this.AllowDrop = false;

			base.OnDragDrop(e);
		}

		protected override void OnDragLeave(EventArgs e) {
			_drawDragLine = false;
			Refresh();
			base.OnDragLeave(e);
		}

		//#################################### Methods ####################################
		private DragDropEffects GetEffect(DragEventArgs e) {
			DragDropEffects res = DragDropEffects.None;
			// The same rules as OnDragDrop: same tree view, not itself, not into its own
			// descendant.
			if (_dstTreeNode.TreeView == _srcTreeNode.TreeView && _dstTreeNode != _srcTreeNode &&
				!DstIsChild(_dstTreeNode, _srcTreeNode)) {
				if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move &&
					(e.KeyState & 4) == 4) { //& 4 = shift-key
					res = DragDropEffects.Move;
				}
				if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy &&
					(e.KeyState & 8) == 8) { //& 8 = ctrl-key
					res = DragDropEffects.Copy;
				}
			}
			// When the effect changes, the marker is hidden and the control repainted; OnDragOver
			// turns the marker back on for Copy or Move.
			if (_lastEffect != res) {
				_lastEffect = res;
				_drawDragLine = false;
				Refresh();
			}
			return res;
		}


		/// <summary>
		/// Runs on a thread-pool thread, so the expand is marshalled to the UI thread with Invoke,
		/// and only if the pointer is still over the node the timer was started for.
		/// </summary>
		private void OnTimeoutToExpand(object state) {
			if (_dstTreeNode == state) {
				MyCallback cb = new MyCallback(this.ExpandNode);
				object[] args = new object[] { _dstTreeNode };
				this.Invoke(cb, args);
			}
			expandTimer.Dispose();
			expandTimer = null;
		}

		private void OnTimeoutToCollapse(object state) {
			if (_dstTreeNode == state) {
				MyCallback cb = new MyCallback(this.CollapseNode);
				object[] args = new object[] { _dstTreeNode };
				this.Invoke(cb, args);
			}
			collapseTimer.Dispose();
			collapseTimer = null;
		}

		private void ExpandNode(TreeNode node) {
			if (!node.IsExpanded) node.Expand();
		}

		private void CollapseNode(TreeNode node) {
			if (node.IsExpanded) node.Collapse();
		}

		/// <summary>
		/// True when srcTn is an ancestor of dstTn. Example: with A containing B containing C, dst
		/// C and src A gives true; dst A and src C gives false.
		/// </summary>
		private bool DstIsChild(TreeNode dstTn, TreeNode srcTn) {
			TreeNode parent = dstTn.Parent;
			if (parent == null) {
				return false;
			}
			if (parent == srcTn) return true;
			while (parent != null) {
				parent = parent.Parent;
				if (parent == srcTn) return true;
			}

			return false;
		}

		/// <summary>
		/// Recursively true when e.Y lies strictly inside the bounds of any leaf below tn.
		/// </summary>
		private bool IsOverLastNode(TreeNode tn, DragEventArgs e) {
			foreach (TreeNode t in tn.Nodes) {
				if (t.GetNodeCount(false) == 0) {
					Rectangle b = t.Bounds;
					if (e.Y > b.Top && e.Y < b.Bottom) {
						return true;
					}
				} else if (IsOverLastNode(t, e)) return true;
			}
			return false;
		}

		private Rectangle NodeBounds(TreeNode node) {
			Rectangle nodeBounds = node.Bounds;
			Graphics g = this.CreateGraphics();
			// Widens the node bounds to cover the label text plus 6 pixels while keeping X.
			// Example: bounds X 20 width 40 and text width 50: offset to X 45, then inflated by 25
			// on each side, giving X 20 width 90.
			int stringWidth = (int)g.MeasureString(node.Text, this.Font).Width + 6;
			nodeBounds.Offset(stringWidth / 2, 0);
			nodeBounds = Rectangle.Inflate(nodeBounds, stringWidth / 2, 0);
			return nodeBounds;
		}

		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;

			if (_drawDragLine) {
				// draw insert line
				using (Pen p = new Pen(Color.Blue)) {
					// Draws the one-pixel drop marker set by OnDragOver, before the base painting.
					g.DrawLine(p, _dragLine.X, _dragLine.Y, _dragLine.X + _dragLine.Width, _dragLine.Y);
				}
			}
			base.OnPaint(e);
		}

		protected override void WndProc(ref Message message) {
			switch (message.Msg) {
				case Win32.WM_PAINT:
					// Creates the off-screen buffer on the first paint if OnResize has not.
					if (_internalGraphics == null) {
						this.OnResize(EventArgs.Empty);
					}
					RECT r = new RECT();
					if (Win32.GetUpdateRect(message.HWnd, ref r, false) != 0) {
						Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();
						IntPtr hdc = Win32.BeginPaint(message.HWnd, ref ps);                  
                        using (var realGraphics = Graphics.FromHdc(hdc)) {
                            IntPtr internalDC = _internalGraphics.GetHdc();
                            // The native tree draws itself into the off-screen buffer, OnPaint
                            // then adds the marker there, and the finished image goes to the
                            // screen in one copy.
                            Message message2 = Message.Create(this.Handle, 792, internalDC, IntPtr.Zero); // 0x0318 WM_PRINTCLIENT
                            this.DefWndProc(ref message2);
                            _internalGraphics.ReleaseHdc(internalDC);
                            this.OnPaint(new PaintEventArgs(_internalGraphics, Rectangle.FromLTRB(r.Left,r.Top,r.Right,r.Bottom)));
                            realGraphics.DrawImage(_internalBitmap, 0, 0);
                        }
						Win32.EndPaint(message.HWnd, ref ps);
						// Returning skips the base handler, since the update region is already
						// painted and validated by EndPaint.
						return;
					}
					break;
				case 20: // 0x0014 WM_ERASEBKGND
					// Skipping background erasing avoids a blank flash before the buffer is
					// copied.
					return;
			}
			base.WndProc(ref message);
		}

		protected override void OnResize(EventArgs e) {
			// Reallocates only when the size changed and is non-zero.
			if (_internalBitmap == null || _internalBitmap.Width != this.Width || _internalBitmap.Height != this.Height) {
				if (this.Width != 0 && this.Height != 0) {
					this.DisposeInternal();
					_internalBitmap = new Bitmap(this.Width, this.Height);
					_internalGraphics = Graphics.FromImage(_internalBitmap);
				}
			}
		}

		private void DisposeInternal() {
			// The Graphics is disposed before the bitmap it draws on.
			if (_internalGraphics != null) {
				_internalGraphics.Dispose();
			}
			if (_internalBitmap != null) {
				_internalBitmap.Dispose();
			}
		}

		//#################################### ContextMenu events ####################################
		private void mnuDelete(object sender, EventArgs e) {
			DeleteItem();
		}

		private void mnuCut(object sender, EventArgs e) {
			CutItem();
		}

		private void mnuCopy(object sender, EventArgs e) {
			CopyItem();
		}

		private void mnuPaste(object sender, EventArgs e) {
			PasteItem();
		}

		private void mnuInsertChild(object sender, EventArgs e) {
			InsertItem(XmlNodeType.Element, "newNode", InsertPosition.Child);
		}

		private void mnuInsertElement(object sender, EventArgs e) {
			InsertItem(XmlNodeType.Element, "newNode", InsertPosition.Behind);
		}

		private void mnuInsertComment(object sender, EventArgs e) {
			InsertItem(XmlNodeType.Comment, "comment", InsertPosition.Before);
		}

		private void mnuEdit(object sender, EventArgs e) {
			EditItem();
		}

		private void mnuExpandAllChilds(object sender, EventArgs e) {
			SelectedNode.ExpandAll();
			SelectedNode.EnsureVisible();
		}

		protected override void OnAfterSelect(TreeViewEventArgs e) {
			CreateContextMenu(e.Node);
			base.OnAfterSelect(e);
		}

		/// <summary>
		/// A right-click selects the node under the pointer, and the resulting OnAfterSelect builds
		/// the context menu for it before the menu opens.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				Point p = new Point(e.X, e.Y);
				this.SelectedNode = GetNodeAt(p);
			}
			base.OnMouseDown(e);
		}

	}
}
