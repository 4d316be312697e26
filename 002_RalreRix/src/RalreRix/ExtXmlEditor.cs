/*
 * Hosts an XmlDocument in a Windows Forms control with three views: a TreeView of its nodes, a
 * text box for the selected node's text, and a DataGrid of its attributes bound to a one-table
 * DataSet. Each TreeNode's Tag holds the XmlNode it shows. Before the selection moves, UpdateData
 * writes the text box and grid back into the old node, and AfterSelect then reloads them from the
 * new one. Cut, paste, insert and delete change the document, rebuild the whole tree and reselect
 * a node. Attributes whose names begin with "__" drive option menus, and drag and drop copies or
 * moves tree and XML nodes together.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// XML editor control with a tree view of the nodes and a grid for the attributes.
	/// </summary>
	[ToolboxBitmap("")]
	[DefaultProperty("SourceXml")]
	public class ExtXmlEditor : UserControl
	{

        /// <summary>
        /// Handler for the dirty notification; it receives the value that IsDirty was just set to.
        /// </summary>
        public delegate void DirtyChangeHandler(bool dirty);
        public event DirtyChangeHandler DirtyChanged;
        /// <summary>
        /// Raises DirtyChanged only when there are subscribers. The IsDirty setter calls it on
        /// every assignment, so subscribers can receive true many times in a row.
        /// </summary>
        private void OnDirtyChanged(bool d)
        {
            if (DirtyChanged != null)
                DirtyChanged(d);
        }


        /// <summary>
        /// Element names from the tag file whose icon loaded, in the same order as the images after
        /// the blank one at index 0. A name at position i therefore maps to image i + 1.
        /// </summary>
        ArrayList iconNames = new ArrayList();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelSettings;
		private Panel panelAttributes;
		private Label label1;
		private Label label2;
		private Label label3;

		private System.Windows.Forms.Panel panelNodes;
		private TextBox tbxValue;
		private DataGrid gridAttributes;
		private DataSet dataSetAttributes;
		private DataTable Attributes;
		private DataColumn dataColumnName;
		private DataColumn dataColumnValue;
		private ContextMenuStrip contextMenuStripGrid;
        private OpenFileDialog openFileDialog;
		private Splitter splitter1;
		private TreeView tvwMain;

		private ImageList imageListIcons;
		/// <summary>
		/// Grid row that was right-clicked, or -1 when none. mnuAttribs2_Click writes the chosen
		/// value into this row and then resets it.
		/// </summary>
		private int currentRow = -1;
		private string currentCulture = CultureInfo.CurrentUICulture.Name;

		private string freeText = "Free text";
		/// <summary>
		/// Caption of the file-picker menu entry. mnuAttribs2_Click recognises that entry by
		/// comparing its text with this string, so both must stay the same value.
		/// </summary>
		private string selectFileString = "Select file...";
		private string inputPrompt = "";

		/// <summary>
		/// Name of the attribute on the document element whose value is appended to the root label.
		/// </summary>
		private string idString = "id";
		/// <summary>
		/// When true, ParseAttributes keeps the attribute grid visible whatever the node's
		/// attributes are.
		/// </summary>
		private bool isFreeText;
		private bool isDirty;

		private ContextMenuStrip contextMenuStripTreeView;
		private ToolStripMenuItem copyItemToolStripMenuItem;
		private ToolStripMenuItem cutItemToolStripMenuItem;
		private ToolStripMenuItem insertItemToolStripMenuItem;
		private ToolStripMenuItem elementToolStripMenuItem;
		private ToolStripMenuItem childElementToolStripMenuItem;
		private ToolStripMenuItem commentToolStripMenuItem;
		private ToolStripMenuItem pasteItemToolStripMenuItem;
		private ToolStripMenuItem renameItemToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripButton toolStripButton3;
		private ToolStripButton toolStripButton4;
		/// <summary>
		/// Filter for the open-file dialog, saved by SelectFile so the dialog can use it when the
		/// file entry is clicked later.
		/// </summary>
		private string currentFileMask;
		/// <summary>
		/// Characters that AfterLabelEdit refuses in a new node name.
		/// </summary>
		private char[] invChar = new Char[] { '@', '.', ',', '!', '/', '\\' };

		/// <summary>
		/// Drag highlight colours. DragOver compares the last colour it painted with the current
		/// one, so it repaints only when the target node or the insert zone changes.
		/// </summary>
		private System.Drawing.Color _dragOverNodeForeColor = System.Drawing.Color.White;
		private System.Drawing.Color _dragOverNodeBackColor = System.Drawing.Color.CornflowerBlue;
		private System.Drawing.Color _lastDragOverNodeBackColor = System.Drawing.Color.CornflowerBlue;

		/// <summary>
		/// Node under the pointer during a drag. OnTimeout compares its timer state with this
		/// field, so an expand timer that fires after the pointer has moved on does nothing.
		/// </summary>
		private TreeNode dstTreeNode;
		/// <summary>
		/// Node highlighted last during a drag. Its colours are restored when the pointer moves to
		/// another node or when the item is dropped.
		/// </summary>
		private TreeNode _previousNode;
		/// <summary>
		/// Drop position that DragOver computes from the pointer and DragDrop then uses.
		/// </summary>
		private InsertState _insState;

		public ExtXmlEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Setup the treeview
			tvwMain.Nodes.Clear();
			// The designer sets Sorted to true. Turning it off keeps tree order equal to document
			// order, which the index-based inserts in DragDrop and the child matching in
			// RebindTags depend on.
			tvwMain.Sorted = false;
			gridAttributes.Visible = true;
		}

		#region Attributes
		private XmlDocument sourceXml;
		/// <summary>
		/// The Xml-document being edited.
		/// </summary>
		[Browsable(false)]
		public XmlDocument SourceXml 
		{ 
			// Reading the document first flushes any pending edits of the selected node through
			// UpdateData, so the caller sees current values; this also marks the control dirty.
			get 
			{
				UpdateData();
				return sourceXml;
			} 
			set 
			{ 
				// The controls are cleared and the active node is forgotten before the new tree is
				// built. When selecting the root below triggers BeforeSelect, UpdateData then
				// finds no active node and writes nothing stale into the new document.
				tbxValue.Text = ""; 
				dataSetAttributes.Clear(); 
				activeTreeNode = null;
				sourceXml = value;
				if (null != sourceXml)
				{
					// Any change, insert or remove in the document marks the control dirty,
					// including changes this control makes itself.
					sourceXml.NodeChanged += new XmlNodeChangedEventHandler(sourceXml_NodeChanged);
					sourceXml.NodeInserted += new XmlNodeChangedEventHandler(sourceXml_NodeChanged);
					sourceXml.NodeRemoved += new XmlNodeChangedEventHandler(sourceXml_NodeChanged);
				}
				lastXml = value;
				SetupTreeView();
				// Selecting the root fires BeforeSelect and AfterSelect, which fill the text box
				// and grid for the document element.
				TreeNode docNode = tvwMain.Nodes[0];
				tvwMain.SelectedNode = docNode;
				docNode.Expand();
				docNode.EnsureVisible();
			} 
		}

		private XmlDocument lastXml = null;
		/// <summary>
		/// Tag description document. SetupTreeViewIcons reads the "__icon" attributes of its
		/// elements.
		/// </summary>
		private XmlDocument tagsXml = null;

		/// <summary>
		/// Set by EvalOptions: false for a "file" option and true for "rfile". It decides whether
		/// mnuAttribs2_Click stores the chosen path through GetRelPath.
		/// </summary>
		private bool isRelativePath = false;
		/// <summary>
		/// Deep copy taken by CopyItem or CutItem. PasteItem inserts it, and while it is set
		/// SetupContextMenu enables Paste.
		/// </summary>
		private XmlNode clonedNode = null;
		[Browsable(false)]
		public XmlDocument TagsXml 
		{ 
			get 
			{ 
				return tagsXml; 
			} 
			set 
			{ 
				tagsXml = value; 
			} 
		}

		public DataGrid AttributesGrid 
		{
			// The setter only reassigns the field that the rest of the class reads.
			get { return gridAttributes; }
			set { gridAttributes = value; }
		}

		/// <summary>
		/// Set in AfterSelect. It is null until a node is selected and again after a new document
		/// is assigned.
		/// </summary>
		private TreeNode activeTreeNode = null; // Shortcut to selected node
		/// <summary>
		/// Set by the grid's MouseDown and read by ParseAttributes to find the clicked row and
		/// column; it is cleared once the menu has been built.
		/// </summary>
		private DataGrid.HitTestInfo hitTestInfo = null;

		#endregion Attributes

		private void sourceXml_NodeChanged(object sender, XmlNodeChangedEventArgs e)
		{
			// Raised by all three document change events subscribed in the SourceXml setter.
			IsDirty = true;
		}

		[Browsable(false)]
        public bool IsDirty
        {
            // Write-only. Each assignment stores the flag and raises DirtyChanged, even when the
            // value does not change.
            set
            {
                isDirty = value;
                OnDirtyChanged(isDirty);
            }
        }

		public void LoadTagFile(string filename)
		{
			// Replaces any earlier tag document. XmlDataDocument derives from XmlDocument, so it
			// fits the field, and errors from Load, such as a missing or malformed file, reach the
			// caller.
			tagsXml = new XmlDataDocument();
			tagsXml.Load(filename);
		}


		/// <summary>
		/// Name of the ID-attribute to display in node-label
		/// Default this attribute is "id"
		/// </summary>
		public string IdString
		{
			get { return idString; }
			set { idString = value; }
		}


        public string CurrentCulture
        {
            get { return currentCulture; }
            set { currentCulture = value; }
        }

		/// <summary>
		/// Text that is shown in the editor is updated by this
		/// </summary>
		/// <param name="control">Which TextDestination to apply text to</param>
		/// <param name="text">The text to apply</param>
		public void ApplyText(TextDestination control, string text)
		{
			// GridColumnName and GridColumValue change the header of the first table style when
			// one exists, and they also rename the DataColumn, whose name the grid shows when
			// there are no table styles. The other destinations only store the text for later use.
			switch (control)
			{
				case TextDestination.GridCaption:
					gridAttributes.CaptionText = text;
					break;
				case TextDestination.GridColumnName:
					if (gridAttributes.TableStyles.Count > 0) gridAttributes.TableStyles[0].GridColumnStyles[0].HeaderText = text;
					dataSetAttributes.Tables[0].Columns[0].ColumnName = text;
					break;
				case TextDestination.GridColumValue:
					if (gridAttributes.TableStyles.Count > 0) gridAttributes.TableStyles[0].GridColumnStyles[1].HeaderText = text;
					dataSetAttributes.Tables[0].Columns[1].ColumnName = text;
					break;
				case TextDestination.InputPrompt:
					inputPrompt = text;
					break;
				case TextDestination.FreeText:
					freeText = text;
					break;
				case TextDestination.SelectFile:
					selectFileString = text;
					break;
				default:
					break;

			}
		}



		/// <summary>
		/// Rebuilds the whole tree from the document element: a root labelled with the name and id,
		/// then every descendant through AddNode. The old TreeNodes are thrown away, so callers
		/// that change the structure call FindNode afterwards to select a node in the new tree.
		/// </summary>
		private void SetupTreeView()
		{
			if (null == sourceXml)
			{
                return;
			}
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // GetNamedItem returns null when the root has no id attribute, and the label is
                // then the plain element name.
                XmlNode xmlNodeRootId = sourceXml.DocumentElement.Attributes.GetNamedItem(idString);
                string NameWithId = GetNameWithId(sourceXml.DocumentElement.Name, xmlNodeRootId == null ? null : xmlNodeRootId.InnerText);
                tvwMain.Nodes.Clear(); // throw away any old nodes
                tvwMain.Nodes.Add(new TreeNode(NameWithId));	// Add the RootNode
                TreeNode tnTreeNode = new TreeNode();
                tnTreeNode = tvwMain.Nodes[0];
                AddNode(sourceXml.DocumentElement, tnTreeNode);
                // Binding the root after AddNode is fine because AddNode takes the XmlNode
                // directly and never reads this Tag.
                tnTreeNode.Tag = sourceXml.DocumentElement;	// Bind xmldoc.root to treenode.root
                if (tvwMain.Nodes.Count > 0)
                    tvwMain.Nodes[0].Expand();
            }
            catch (Exception ex)
            { MessageBox.Show("SetupTreeView: " + ex.ToString()); }
			// The cursor is restored after the catch, so an exception shown in the message box
			// does not leave the wait cursor on.
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}


        /// <summary>
        /// Recursive method to add all xmlNodes to treeview
        /// </summary>
        /// <param name="xmlNode">Current Node</param>
        /// <param name="treeNode">Parent TreeViewNode</param>
        private void AddNode(XmlNode xmlNode, TreeNode treeNode)
		{
			// Creates one TreeNode per child XmlNode, labelled with its Name ("#text" and
			// "#comment" for text and comment nodes), and binds the child through Tag.
			if(xmlNode.HasChildNodes)
			{
                XmlNodeList xmlNodeChildren = xmlNode.ChildNodes;
                XmlNode xModuleNode;
                string Name;
			    int i;
			 	TreeNode tnModuleNode;
                for (i = 0; i <= xmlNodeChildren.Count - 1; i++)
			    {
					// Load up the icon
				    xModuleNode = xmlNode.ChildNodes[i];
				    // IndexOf returns -1 when no "Text" icon was loaded, giving image 0, the blank
				    // one. If "Text" is at position 2, image 3 is used. Every node gets this same
				    // image.
				    int imgIndex = iconNames.IndexOf("Text");
				    Name = xModuleNode.Name;
				    tnModuleNode = new TreeNode(Name, imgIndex+1, imgIndex+1);
				    // Recursion follows the condition below. An element whose only child is a
				    // single text node, such as <a>hi</a>, stays a leaf and its text is edited in
				    // the text box. <a><b/></a> recurses, and so does every non-element child.
				    tnModuleNode.Tag = xModuleNode;
				    treeNode.Nodes.Add(tnModuleNode);

                    // recurs 
                    if ((xModuleNode.NodeType != XmlNodeType.Element) || // alt der ikke er element
                        (xModuleNode.HasChildNodes &&
                        ((xModuleNode.ChildNodes.Count != 1) || (xModuleNode.FirstChild.NodeType != XmlNodeType.Text))))
				    	AddNode(xModuleNode, tnModuleNode);
			    }
			}
			// Runs after every call, including the recursive ones, so rebuilding the tree itself
			// raises DirtyChanged(true).
			IsDirty = true;
		}

		// Find a node
		private bool FindNode(TreeNode treeNode, string path)
		{
			// Depth-first search that compares each TreeNode.FullPath (labels joined with "/")
			// with path and selects the first match in pre-order. Only descendants of the given
			// node are compared, never the node itself, and when siblings share a label the first
			// one wins.
			foreach (TreeNode Node in treeNode.Nodes)
			{
				if (path == Node.FullPath)
				{
					tvwMain.SelectedNode = Node;
					Node.Expand();
					Node.EnsureVisible();
					return true;
				}
				if (FindNode(Node, path))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same search, but by reference to the bound XmlNode. After a rebuild every Tag is the
		/// live document node, so a node that was just inserted is found exactly.
		/// </summary>
		private bool FindNode(TreeNode treeNode, XmlNode xNode)
		{
            foreach (TreeNode Node in treeNode.Nodes)
			{
				if (xNode == (XmlNode)Node.Tag)
				{
					tvwMain.SelectedNode = Node;
					Node.Expand();
					Node.EnsureVisible();
					return true;
				}
				if (FindNode(Node, xNode))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// "config" with id "main" gives "config  [main]" (two spaces before the bracket). A null
		/// id leaves the name unchanged.
		/// </summary>
		private string GetNameWithId(string name, string id)
		{
			if (id != null)
				return name + "  [" + id + "]";
			return name;
		}

		/// <summary>
		/// Walks up ParentNode and prefixes "/" + Name each time, stopping below the document node.
		/// For &lt;root&gt;&lt;item/&gt;&lt;/root&gt;, item gives "/root/item", and item's text
		/// child would give "/root/item/#text".
		/// </summary>
		private string GetPathFromNode(XmlNode xmlNode)
		{
            string sPath = null;
			XmlNode oNode = xmlNode;
			while (null != oNode)
			{
				sPath = "/" + oNode.Name + sPath;
				oNode = oNode.ParentNode;
				if ((null == oNode) || (oNode.Name == "#document"))
				{
					break;
				}
			}
			return sPath;
		}

        /// <summary>
        /// Enables menu items for the active node. With no node, all are off. The root allows
        /// Rename and Insert only. Any other node also allows Cut and Copy, plus Paste when a node
        /// is held. The method always returns true.
        /// </summary>
        bool SetupContextMenu(string activeTag, string activeValue, bool isGrid)
        {
            renameItemToolStripMenuItem.Enabled = false;
            cutItemToolStripMenuItem.Enabled = false;
            copyItemToolStripMenuItem.Enabled = false;
            pasteItemToolStripMenuItem.Enabled = false;
            insertItemToolStripMenuItem.Enabled = false;
            if (activeTreeNode != null)
            {
                renameItemToolStripMenuItem.Enabled = true;
                insertItemToolStripMenuItem.Enabled = true;
                if (activeTreeNode != tvwMain.Nodes[0])
                {
                    cutItemToolStripMenuItem.Enabled = true;
                    copyItemToolStripMenuItem.Enabled = true;
                }
                if (clonedNode != null
                    && activeTreeNode != tvwMain.Nodes[0])
                {
                    pasteItemToolStripMenuItem.Enabled = true;
                }
            }

            // The Insert submenu is rebuilt each time. The sibling "Element" entry is left out for
            // the root because a sibling of the document element would be a second root element.
            insertItemToolStripMenuItem.DropDownItems.Clear();
            if (activeTreeNode != tvwMain.Nodes[0])
                insertItemToolStripMenuItem.DropDownItems.Add(elementToolStripMenuItem);
            insertItemToolStripMenuItem.DropDownItems.Add(childElementToolStripMenuItem);
            insertItemToolStripMenuItem.DropDownItems.Add(commentToolStripMenuItem);
            return true;
        }

		/// <summary>
		/// Find attributes in selected node to work with
		/// Attributes whose name starts with "__" are evaluated as options
		/// </summary>
		/// <param name="activeValue">The value of active node</param>
		/// <param name="isGrid">is called for a right-mouseclick in grid</param>
		/// <param name="addedCount">Number of attributes added to the contextmenu</param>
        /// <param name="xmlNode">The selected node</param>
        /// <returns>Whether or not the contextmenu should be shown</returns>
        private bool ParseAttributes(string activeValue, bool isGrid, ref int addedCount, XmlNode xmlNode)
        {
            // Outside the grid's own menu, the grid is shown in free-text mode, or when the first
            // attribute is an ordinary one rather than an option starting with "__".
            if (!isGrid)
                gridAttributes.Visible = isFreeText || ((xmlNode.Attributes.Count > 0) && (!xmlNode.Attributes[0].Name.StartsWith("__")));
            // Counts the attribute names offered as menu entries in this call.
            addedCount = 0;
            XmlAttributeCollection attributes = null;
            try
            {
                attributes = xmlNode.Attributes;
            }
            catch (Exception)
            { return false; }
            if (!isGrid)
            {
                SetupControls();
            }
            // The grid menu is emptied before it is refilled for this click.
            contextMenuStripGrid.Items.Clear();
            if ((null != attributes) && (attributes.Count > 0))
            {
                // Right-click on the value column (1) of the grid. The clicked attribute's own
                // value is parsed as an option definition, so a value of "select::a|b|c" offers a,
                // b and c. Any exception here is swallowed and the method falls through to return
                // true.
                if ((null != hitTestInfo) && (hitTestInfo.Column == 1) && (isGrid != false))
                {
                    if (hitTestInfo.Row < dataSetAttributes.Tables[0].Rows.Count)
                    {
                        try
                        {
                            string sname = dataSetAttributes.Tables[0].Rows[hitTestInfo.Row]["Name"].ToString();
                            if (sname != null && sname != "")
                            {
                                contextMenuStripGrid.Items.Clear();
                                return EvalOptions("options", xmlNode.Attributes.GetNamedItem(sname).InnerText, activeValue, true);
                            }

                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        // A click below the last row (or on the caption) returns false, so no menu
                        // is shown.
                        return false;	// Hide the contextmenu (when clicking on E.G. title of grid)
                    }
                }
                else
                {
                    // Filter nodes option - only add them to the contextMenu
                    foreach (XmlNode aNode in attributes)
                    {
                        // An option attribute such as "__options" is passed on without its
                        // two-underscore prefix. Outside the grid, EvalOptions only changes the
                        // text box (color, file, rfile), so the box is hidden first and may be
                        // shown again.
                        if (aNode.Name.StartsWith("__"))
                        {
                            tbxValue.Visible = false;
                            EvalOptions(aNode.Name.Substring(2), aNode.InnerText, activeValue, false);
                        }
                        else
                        {
                            // Attributes that are not already rows in the grid, for example rows
                            // deleted by the user, are offered as entries that add the row back
                            // through mnuAttribs_Click.
                            if (!IsAttributeInCollection(aNode.Name.ToString()))
                            {
                                contextMenuStripGrid.Items.Add(aNode.Name.ToString(), null, new EventHandler(mnuAttribs_Click));
                                addedCount++;
                            }
                        }
                    }

                    return false;
                }
            }
            // Reached when the node has no attributes, or when the grid lookup above fell through.
            return true;
        }


		private void SetupControls()
		{
		}

		/// <summary>
		/// Shows the options in contextmenu
		/// example: "select::1|2|3" shows 1, 2 and 3
		/// </summary>
		/// <param name="optionValue">The option definition being shown in context-menu</param>
        /// <returns>Whether or not the contextmenu should be shown</returns>
		private bool EvalOptions(string attributeName, string optionValue, string selectedValue, bool isGrid)
		{
			// Only attributeName "options" (any case) is handled. Its value has the form
			// "type::args"; for example "select::red|green" gives type "select" and options red
			// and green. The result is true only when entries were added to the grid menu.
			if (optionValue == null || optionValue == "")
				return false;
			string optionArgs = optionValue;
			bool rvalue = false;
			if (attributeName.ToLower() == "options")
			{	// Must contain ::
				string optionType = optionArgs.Substring(0, optionArgs.IndexOf("::"));
				optionArgs = optionArgs.Substring(optionArgs.IndexOf("::") + 2);
				string[] options = optionArgs.Split("|".ToCharArray());
				switch (optionType.ToLower())
				{
					case "select":
						// With a leading "&", the first part names elements and the second an
						// attribute. "select::&item|name" offers the name attribute of every item
						// element in the document.
						if (options[0].StartsWith("&")) // &//father/children|@name
						{
							string[] opts = GetNodesCollection(options[0].Substring(1), options[1]);
							if (opts != null & isGrid == true)
							{
								foreach (string optValue in opts)
								{
									contextMenuStripGrid.Items.Add(optValue, null, new EventHandler(mnuAttribs2_Click));
								}
								rvalue = true;
							}
						}
						else
						{
							if (isGrid)
							{
								foreach (string optValue in options)
								{
									contextMenuStripGrid.Items.Add(optValue, null, new EventHandler(mnuAttribs2_Click));
								}
								rvalue = true;
							}
						}
						break;
					// Offers the fixed choices True and False.
					case "bool":
						if (isGrid)
						{
							contextMenuStripGrid.Items.AddRange(new ToolStripItem[] { new ToolStripMenuItem("True", null, new EventHandler(mnuAttribs2_Click)), new ToolStripMenuItem("False", null, new EventHandler(mnuAttribs2_Click)) });
							rvalue = true;
						}
						break;
					// Colour values are typed into the text box, which is widened to the panel
					// edge.
					case "color":
						if (!isGrid)
						{
							tbxValue.Visible = true;
							tbxValue.Width = panelSettings.Width - tbxValue.Left;
						}
						break;
					// The whole text after "::" becomes the dialog filter, so "file::XML
					// files|*.xml" uses "XML files|*.xml". "rfile" works the same but stores the
					// path relative to the application folder.
					case "file":
						isRelativePath = false;
						rvalue = SelectFile(optionArgs, false, isGrid);
						break;
					case "rfile":
						isRelativePath = true;
						rvalue = SelectFile(optionArgs, true, isGrid);
						break;
					case "value":
						break;
				}
			}
			return rvalue;
		}

		/// <summary>
		/// Outside the grid it shows the text box and stretches it to the panel's client width
		/// minus its left offset and 5 pixels. In the grid it adds the file entry and saves the
		/// mask. It returns true only in the grid case.
		/// </summary>
		private bool SelectFile(string fileMask, bool isRelative, bool isGrid)
		{
			bool rvalue = false;
			if (!isGrid)
			{
				tbxValue.Visible = true;
				tbxValue.Width = panelSettings.ClientSize.Width - tbxValue.Left-5;
			}
			else
			{// Selecting file must always be the first Item in dropdown menu, since row must be saved
				ToolStripItem mItem = new ToolStripMenuItem(selectFileString, null, new EventHandler(mnuAttribs2_Click));
				currentFileMask = fileMask;
				contextMenuStripGrid.Items.Add(mItem as ToolStripMenuItem);
				rvalue = true;
			}
			return rvalue;
		}

		/// <summary>
		/// Collects the given attribute (or the name) of all nodes matching nodeName
		/// </summary>
		private string[] GetNodesCollection(string nodeName, string attribute)
		{
			try
			{
				// Searches the whole source document with the XPath "//" + nodeName. It returns
				// null when nothing matches, when the XPath is invalid, or when any match lacks
				// the attribute, because the null from GetNamedItem throws inside the try. With a
				// null attribute the element names are collected.
				XmlNodeList nodeList = sourceXml.SelectNodes("//" + nodeName);
				if (nodeList != null && nodeList.Count > 0)
				{
					string[] values = new string[nodeList.Count];
					int i = 0;
					foreach (XmlNode node in nodeList)
					{
						if (attribute != null)
							values[i] = node.Attributes.GetNamedItem(attribute).InnerText.ToString();
						else
							values[i] = node.Name;
						i++;
					}
					return values;
				}
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Makes a filename relative to the application folder
		/// </summary>
		/// <param name="filename">The filename selected</param>
		/// <returns>The relative filename</returns>
		private string GetRelPath(string filename)
		{
			// Case-insensitive prefix test against the startup folder plus a backslash. With a
			// startup folder of C:\App, "c:\app\img\a.png" becomes "img\a.png". Paths outside that
			// folder are returned unchanged.
			string projFolder = Application.StartupPath + @"\";
			if (filename.ToLower().StartsWith(projFolder.ToLower()))
			{
				filename = filename.Substring(projFolder.Length);
			}
			return filename;
		}

		private void DeleteItem()
		{
			// Removes the selected node's XmlNode from its parent (never the root), rebuilds the
			// tree and reselects the previous sibling by path. For a first child the path is "",
			// which matches no node, so nothing is reselected.
			if (activeTreeNode != null)
			{
				if (activeTreeNode != tvwMain.Nodes[0])
				{
					XmlNode node = (XmlNode)tvwMain.SelectedNode.Tag;
					node.ParentNode.RemoveChild(node);
					string nextItem = activeTreeNode.PrevNode != null ? activeTreeNode.PrevNode.FullPath : "";
					SetupTreeView();
					FindNode(tvwMain.Nodes[0], nextItem);
				}
			}
		}

		private void CutItem()
		{
			// Keeps a deep copy for Paste, removes the original and rebuilds the tree. It then
			// tries to reselect the previous sibling, or else the parent, by path.
			if (activeTreeNode != null && activeTreeNode != tvwMain.Nodes[0])
			{
				XmlNode node = (XmlNode)tvwMain.SelectedNode.Tag;
				// CloneNode(true) copies attributes and all descendants. The copy belongs to the
				// same document but has no parent until it is pasted.
				clonedNode = node.CloneNode(true);
				string nextItem;
				if (activeTreeNode.PrevNode != null)
				{
					nextItem = activeTreeNode.PrevNode.FullPath;
				}
				else
				{
					nextItem = activeTreeNode.Parent.FullPath;
				}
				node.ParentNode.RemoveChild(node);
				SetupTreeView();
				FindNode(tvwMain.Nodes[0], nextItem);
			}
		}

		private void CopyItem()
		{
			// Copies only; the document is not changed and the root cannot be copied.
			if (activeTreeNode != null)
			{
				if (activeTreeNode != tvwMain.Nodes[0])
				{
					XmlNode node = (XmlNode)activeTreeNode.Tag;
					clonedNode = node.CloneNode(true);
				}
			}
		}

		private void PasteItem()
		{
			// Inserts the held copy right after the active node, under the same parent.
			// activeTreeNode and SelectedNode are the same node here because AfterSelect keeps
			// them in step.
			if (clonedNode != null && activeTreeNode != null)
			{	// Use this node as placement/priority for pasting
				XmlNode node = (XmlNode)activeTreeNode.Tag;
				XmlNode node1 = (XmlNode)tvwMain.SelectedNode.Tag;
				node1.ParentNode.InsertAfter(clonedNode, node);
				// Rebuilds the tree so the pasted node appears; no node is reselected.
				SetupTreeView();
			}
		}
		/// <summary>
		/// Rename Item activated by keyboard-shortcut F2 or context-menu
		/// </summary>
		private void RenameItem()
		{	// Looks very akward, since TreeView.AfterLabelEdit contains the code to handle renaming
			// LabelEdit must be on before BeginEdit can start. AfterLabelEdit turns it off again
			// after a successful rename, so labels are editable only through this path and
			// AppendItem.
			if (activeTreeNode != null)
			{
				XmlNode xnode = (XmlNode)activeTreeNode.Tag;
				TreeNode tnode = activeTreeNode;
				tvwMain.LabelEdit = true;
				tnode.BeginEdit();
			}
		}

		/// <summary>
		/// Check wether attribute already in collection 
		/// </summary>
		private bool IsAttributeInCollection(string attribute)
		{
			// Linear, case-sensitive scan of the Name column of the grid rows.
			foreach (DataRow aValue in dataSetAttributes.Tables[0].Rows)
			{
				if (attribute == aValue.ItemArray[0].ToString())
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Image 0 is a blank 16x16 bitmap. Each tag element with a non-empty "__icon" attribute
        /// then adds one image, loaded from that path under the startup folder, and its name to
        /// iconNames. Failed loads add neither, so the two lists stay aligned.
        /// </summary>
        private void SetupTreeViewIcons()
        {
            // Add a generic blank icon
            imageListIcons.Images.Add(new Bitmap(16, 16));

            // Search the tags-file to find the __icon attributes
            foreach (XmlNode xmlNode in tagsXml.DocumentElement.SelectNodes("//*"))
            {
                if (xmlNode.Attributes == null)
                    continue;
                XmlNode iconNode = xmlNode.Attributes.GetNamedItem("__icon");
                if ((iconNode != null) && (iconNode.InnerText != ""))
                {
                    try
                    {// Try to load and add icon to the TreeView-ImageList
                        Image img = Image.FromFile(Application.StartupPath + "\\" + iconNode.InnerText);
                        imageListIcons.Images.Add(img);
                        iconNames.Add(xmlNode.Name);
                    }
                    catch (Exception) { }
                }
            }
            // When no icon loaded, only the blank image remains and the tree shows no images at
            // all.
            if (imageListIcons.Images.Count == 1)
                tvwMain.ImageList = null;
        }

		#region Events

		// Context Menu Events

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			DeleteItem();
		}

		private void mnuCut_Click(object sender, EventArgs e)
		{
			CutItem();
		}

		private void mnuCopy_Click(object sender, EventArgs e)
		{
			CopyItem();
		}

		private void mnuPaste_Click(object sender, EventArgs e)
		{
			PasteItem();
		}

		private void mnuRename_Click(object sender, EventArgs e)
		{
			RenameItem();
		}

		private void mnuElement_Click(object sender, EventArgs e)
		{
			// A sibling element cannot be added next to the root.
			if (activeTreeNode != tvwMain.Nodes[0])
			{
				AppendItem("newNode", false);
			}
		}


		private void mnuChildElement_Click(object sender, EventArgs e)
		{
			// Adds "newNode" as the first child of the active node, then starts renaming it.
			AppendItem("newNode", true);
		}

		private void mnuComment_Click(object sender, EventArgs e)
		{
			InsertComment();
		}

		private void mnuText_Click(object sender, EventArgs e)
		{
			AppendText();
		}

		private void mnuAttribs_Click(object sender, EventArgs e)
		{
			// The menu entry's text is the attribute name. A name already present in the grid is
			// ignored.
			string attrib = ((ToolStripMenuItem)sender).Text; // No error checking if wrong
			if (IsAttributeInCollection(attrib))
			{
				return;
			}

			// The new row's value is left empty. DBNull.ToString() returns "", so UpdateData later
			// writes an empty attribute value.
			DataRow RowI = dataSetAttributes.Tables[0].NewRow();
			RowI[0] = attrib;
			dataSetAttributes.Tables[0].Rows.Add(RowI);
			gridAttributes.Refresh();
		}

		private void mnuAttribs2_Click(object sender, EventArgs e)
		{	// Set active text to clicked menu
			// Acts only after a grid row was right-clicked. Choosing the file entry opens the
			// dialog with the saved mask; cancelling it yields null and the row stays unchanged.
			// Any other entry's text is written as the value of that row.
			if (currentRow != -1)
			{

				string sender2 = ((ToolStripMenuItem)sender).Text;
				if (sender2.Equals(selectFileString))
				{
					openFileDialog.Filter = currentFileMask;
					if (openFileDialog.ShowDialog(this) == DialogResult.OK
						&& openFileDialog.FileName != null && openFileDialog.FileName != "")
					{
						if (isRelativePath)
							sender2 = GetRelPath(openFileDialog.FileName);
						else
							sender2 = openFileDialog.FileName;
					}
					else
					{
						sender2 = null;
					}
				}
				if (sender2 != null)
				{
					DataRow Row = dataSetAttributes.Tables[0].Rows[currentRow];
                    Row[1] = sender2;
					gridAttributes.Refresh();
					// Reset so that further menu clicks do nothing until the next right-click in
					// the grid.
					currentRow = -1;
				}
			}
		}



		private void cboOptions_SelectedIndexChanged(object sender, EventArgs e)
		{
		}
		#region TreeView Events

		private void pnlSettings_Resize(object sender, System.EventArgs e)
		{
		}

		private void tvwMain_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{// save changes
			// activeTreeNode still refers to the node being left at this point, so pending edits
			// are written into the correct XmlNode before AfterSelect switches to the new one.
			UpdateData();
		}

		// When treenode is selected, update the edit-and attribute- controls
		private void tvwMain_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Chooses the editors for the node type. A leaf element, or an element with a single
			// text child, gets both text and grid. Text and comment nodes get text only, and other
			// elements get the grid only. Any other node type, such as CDATA, shows a message.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			if (tvwMain.SelectedNode != null)
			{
				activeTreeNode = tvwMain.SelectedNode;
				XmlNode xmlNode = (XmlNode)activeTreeNode.Tag;
				if (null != xmlNode)
                {
                    if ((xmlNode.NodeType == XmlNodeType.Element) &&
					    ((!xmlNode.HasChildNodes) || ((xmlNode.ChildNodes.Count == 1) && 
						    (xmlNode.FirstChild.NodeType == XmlNodeType.Text))))
				    {
					    EnableText(true, xmlNode.InnerText);
					    EnableGrid(true);
				    }
				    else
				    {
					    switch (xmlNode.NodeType)
					    {
						    case XmlNodeType.Text:
							    EnableText(true, xmlNode.InnerText);
							    EnableGrid(false);
							    break;
						    case XmlNodeType.Element:
							    EnableText(false, "");
							    EnableGrid(true);
							    break;
						    case XmlNodeType.Comment:
							    EnableText(true, xmlNode.InnerText);
							    EnableGrid(false);
							    break;
						    case XmlNodeType.Attribute:
						    default:
							    System.Windows.Forms.MessageBox.Show("unknown NodeType : " + xmlNode.NodeType);
							    break;
					    }
				    }
				    // Rows are cleared first so the previous node's attributes are not carried
				    // over. Text and comment nodes have null Attributes and leave the grid empty.
				    dataSetAttributes.Tables[0].Rows.Clear();
                    if (xmlNode.Attributes != null)
				    {
					    for (int i = 0; i < xmlNode.Attributes.Count; i++)
					    {
						    XmlNode attrNode = xmlNode.Attributes[i];
						    string nodeName1 = attrNode.Name;
						    string nodeValue1 = attrNode.InnerText;
						    if (nodeValue1 == null) nodeValue1 = "";
						    dataSetAttributes.Tables[0].Rows.Add(new object[] { nodeName1, nodeValue1 });
					    }
				    }
                }
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		//Disable text-controls
		private void EnableText(bool enable, string text)
		{
			// A disabled box is painted gray; its text is still replaced.
			tbxValue.Enabled = enable;
			tbxValue.BackColor = enable ? Color.White : Color.Gray;
			tbxValue.Text = text;
		}

		//Disable grid
		private void EnableGrid(bool enable)
		{
			// Painted gray when disabled, as the text box is.
			gridAttributes.Enabled = enable;
			gridAttributes.BackColor = enable ? Color.White : Color.Gray;
		}


		// Allows right click on nodes
		void tvwMain_MouseDown(object sender, MouseEventArgs e)
		{
			// Select the clicked node
            tvwMain.SelectedNode = tvwMain.GetNodeAt(new Point(e.X, e.Y));
            // The node under the pointer is selected for any button, so a right-click acts on the
            // clicked node. Clicking empty space selects nothing, and activeTreeNode keeps the
            // previous node. The designer attaches the menu, which opens after this handler has
            // prepared it.
            if(activeTreeNode != null){
                XmlNode xNode = (XmlNode)activeTreeNode.Tag;
                if (e.Button == MouseButtons.Right)
                {
                    string activeTag = GetPathFromNode(xNode);
                    SetupContextMenu(activeTag, xNode.InnerText, false);
                }
            }
		}

		private void tvwMain_KeyDown(object sender, KeyEventArgs e)
		{	// No update needed
			// F5 rebuilds the tree from the document, and the Delete key removes the selected
			// node.
			if (e.KeyCode == Keys.F5)
			{
				SetupTreeView();
				e.Handled = true;
			}
			if (e.KeyCode == Keys.Delete)
			{
				DeleteItem();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Allow for inline renaming
		/// </summary>
		private void tvwMain_AfterLabelEdit(object sender,	System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Label is null when the edit ended without a new label. An empty name, a forbidden
			// character or a leading digit cancels the edit, shows a message and reopens editing.
			if (e.Label != null)
			{
				if (e.Label.Length > 0)
				{
					if (e.Label.IndexOfAny(invChar) != -1)
					{
						e.CancelEdit = true;
						string msg = Util.GetLng("InvalidTreeNodeLabel");
						msg += "\n";
						msg += Util.GetLng("invalid charachters are :");
						msg += "\n";
						foreach (char c in invChar)
						{
							msg += c.ToString() + " ";
						}
						msg += MessageBox.Show(msg, Util.GetLng("NodeLabelEdit"));
						e.Node.BeginEdit();
					}
					else if (Char.IsDigit(e.Label, 0))
					{
						e.CancelEdit = true;
						string msg = Util.GetLng("InvalidTreeNodeLabel");
						msg += "\n";
						msg += Util.GetLng("TreeNodeLabel cannot start with digit");
						MessageBox.Show(msg, Util.GetLng("NodeLabelEdit"));
						e.Node.BeginEdit();
					}
					else
					{
						try
						{
							// Set owning node.text (necessary when label is empty)
							XmlNode node = (XmlNode) e.Node.Tag;
                            // Element names cannot be changed in place, so an element with the new
                            // name is created. RemoveAt(0) detaches each attribute and returns it,
                            // and AppendChild(FirstChild) moves each child across. Child TreeNodes
                            // keep valid Tags because the same XmlNode objects are moved.
                            XmlNode NewNode = node.OwnerDocument.CreateElement(e.Label);
							while (node.Attributes.Count > 0)
							{
								NewNode.Attributes.Append(node.Attributes.RemoveAt(0));
							}
							while (node.HasChildNodes)
							{
								NewNode.AppendChild(node.FirstChild);
							}
							// The new element takes the old one's place among its parent's
							// children. A name that CreateElement rejects, or a node whose
							// Attributes is null such as a comment, throws and ends in the catch
							// branch.
							node.ParentNode.ReplaceChild(NewNode, node);
							e.Node.Tag = NewNode;
							e.Node.EndEdit(false);

                            e.Node.Text = e.Label;

							// Label editing is switched off again until RenameItem or AppendItem
							// enables it.
							this.tvwMain.LabelEdit = false;
						}
						catch (Exception ex)
						{
							e.CancelEdit = true;
							MessageBox.Show(Util.GetLng("ExceptionAfterLabelEdit \n" + ex.Message), Util.GetLng("NodeLabelEdit"));
							e.Node.BeginEdit();
						}
					}
				}
				else
				{
					e.CancelEdit = true;
					MessageBox.Show(Util.GetLng("InvalidTreeNodeLabel"), Util.GetLng("NodeLabelEdit"));
					e.Node.BeginEdit();
				}
			}
		}

		/// <summary>
		/// Toolbar events
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			// Collapses everything and then expands the top level, so the root's children are
			// shown. The next three buttons expand two, three and four levels. BeginUpdate and
			// EndUpdate keep the tree from repainting in between.
			if (tvwMain.Nodes.Count < 1)
				return;
			tvwMain.BeginUpdate();
			tvwMain.CollapseAll();
			foreach (TreeNode topNode in tvwMain.Nodes)
			{
				topNode.Expand();
			}
			tvwMain.Nodes[0].EnsureVisible();
			tvwMain.EndUpdate();
		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			if (tvwMain.Nodes.Count < 1)
				return;
			tvwMain.BeginUpdate();
			tvwMain.CollapseAll();
			foreach (TreeNode topNode in tvwMain.Nodes)
			{
				topNode.Expand();
				foreach (TreeNode subNode in topNode.Nodes)
				{
					subNode.Expand();
				}
			}
			tvwMain.Nodes[0].EnsureVisible();
			tvwMain.EndUpdate();
		}

		private void toolStripButton3_Click(object sender, EventArgs e)
		{
			if (tvwMain.Nodes.Count < 1)
				return;
			tvwMain.BeginUpdate();
			tvwMain.CollapseAll();
			foreach (TreeNode topNode in tvwMain.Nodes)
			{
				topNode.Expand();
				foreach (TreeNode subNode in topNode.Nodes)
				{
					subNode.Expand();
					foreach (TreeNode subsubNode in subNode.Nodes)
					{
						subsubNode.Expand();
					}
				}
			}
			tvwMain.Nodes[0].EnsureVisible();
			tvwMain.EndUpdate();
		}

		private void toolStripButton4_Click(object sender, EventArgs e)
		{
			if (tvwMain.Nodes.Count < 1)
				return;
			tvwMain.BeginUpdate();
			tvwMain.CollapseAll();
			foreach (TreeNode topNode in tvwMain.Nodes)
			{
				topNode.Expand();
				foreach (TreeNode subNode in topNode.Nodes)
				{
					subNode.Expand();
					foreach (TreeNode subsubNode in subNode.Nodes)
					{
						subsubNode.Expand();
						foreach (TreeNode subsubsubNode in subsubNode.Nodes)
						{
							subsubsubNode.Expand();
						}
					}
				}
			}
			tvwMain.Nodes[0].EnsureVisible();
			tvwMain.EndUpdate();
		}
		#endregion TreeView Events

		#region TreeView DragDrop
		private void tvwMain_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			// Only a left-button drag of the node that is already selected starts a drag.
			// AllowDrop is turned on for the drag and turned off again in DragDrop.
			if ((e.Button == MouseButtons.Left) && (node == tvwMain.SelectedNode))
			{
				tvwMain.AllowDrop = true;
				DoDragDrop(node, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		private void tvwMain_DragEnter(object sender, DragEventArgs e)
		{

		}

		private void tvwMain_DragLeave(object sender, System.EventArgs e)
		{

		}

		private void tvwMain_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{

		}

		private void tvwMain_DragOver(object sender, DragEventArgs e)
		{	// Different effects based on mouse-button-states
			#region Determine the drop effect
			// KeyState bit 4 is Shift and bit 8 is Ctrl. A Shift-drag moves, a Ctrl-drag copies,
			// and a plain drag gets no effect.
			if (((e.KeyState & 4) == 4) && (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
				e.Effect = DragDropEffects.Move;
			else if (((e.KeyState & 8) == 8) && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;

			#endregion Determine the drop effect
			// Retrieve the node
			#region Get the node
			TreeNode dragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
			Point pt = tvwMain.PointToClient(new Point(e.X, e.Y));
			// Null over empty space, which disallows the drop.
			dstTreeNode = tvwMain.GetNodeAt(pt);
			if (dstTreeNode == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			Rectangle dstBounds = NodeBounds(dstTreeNode);
			_insState = InsertState.Child;	// Default value
			// The insert zone depends on the pointer's height within the node's row. With a row at
			// Y 100 and height 20, pointer Y 102 gives Before, 110 gives Child (the default), and
			// 117 gives Behind.
			if (dstBounds.Y <= pt.Y && pt.Y <= dstBounds.Y + 3)
				_insState = InsertState.Before;
			if (dstBounds.Y + 15 <= pt.Y && pt.Y <= dstBounds.Y + dstBounds.Height)
				_insState = InsertState.Behind;
			#endregion Get the node

			#region Set the color

			// Salmon marks Before, cornflower blue marks Child, and light green marks Behind.
			switch (_insState)
			{
				case InsertState.Before:
					_dragOverNodeBackColor = System.Drawing.Color.LightSalmon;
					break;
				case InsertState.Child:
					_dragOverNodeBackColor = System.Drawing.Color.CornflowerBlue;
					break;
				case InsertState.Behind:
					_dragOverNodeBackColor = System.Drawing.Color.LightGreen;
					break;
			}

			// Auto expand node
			if (0 < dstTreeNode.Nodes.Count && !dstTreeNode.IsExpanded)
				new System.Threading.Timer(OnTimeout, dstTreeNode, 200, Timeout.Infinite);

			#endregion Set the colors
			#region Set the default color
			// Restores the default colours of the node that was highlighted before the pointer
			// moved to another node.
			if (_previousNode != null && _previousNode != dstTreeNode)
			{
				_previousNode.BackColor = System.Drawing.SystemColors.HighlightText;
				_previousNode.ForeColor = System.Drawing.SystemColors.ControlText;
			}
			// Set the new color
			if (_previousNode != null && _previousNode != dstTreeNode || _lastDragOverNodeBackColor != _dragOverNodeBackColor)
			{
				if (
					((e.Effect & DragDropEffects.Move) == DragDropEffects.Move) ||
					((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy))
				{
					if (!DstIsChild(dstTreeNode, dragNode))
					{
						dstTreeNode.BackColor = _dragOverNodeBackColor;
						dstTreeNode.ForeColor = _dragOverNodeForeColor;
						_lastDragOverNodeBackColor = _dragOverNodeBackColor;
					}
				}
			}
			#endregion Set the default color

			// Find the mouse position
			if ((pt.Y) + 10 > tvwMain.ClientSize.Height)
				SendMessage(tvwMain.Handle, 277, new IntPtr(1), 0);
			else if (pt.Y < tvwMain.Top + 10)
				SendMessage(tvwMain.Handle, 277, new IntPtr(0), 0);
			// Save dragovered node
			_previousNode = dstTreeNode;
		}

		/// <summary>
		/// Target of the one-shot 200 ms timer that DragOver starts over a collapsed node with
		/// children. It runs on a timer thread, does nothing if the pointer has moved to another
		/// node, and uses Invoke so the node is expanded on the UI thread.
		/// </summary>
		private void OnTimeout(object state)
		{
			if (dstTreeNode == state)
				this.Invoke(new MyCallback(ExpandNode), new Object[] { dstTreeNode });
		}

		private void ExpandNode(TreeNode node)
		{
			if (!node.IsExpanded)
				node.Expand();
		}

		private Rectangle NodeBounds(TreeNode node)
		{
			// Set the drop node position
			Rectangle Bounds = node.Bounds;
			// Get the real width of the string (add a bit for padding)
			Graphics g = tvwMain.CreateGraphics();
			// Widens the node rectangle by the measured label width plus 6 pixels, keeping its
			// left edge. With a text width of 94, the offset of 50 followed by an inflate of 50
			// moves X right and then back, adding 100 to the width. DragOver uses only Y and
			// Height.
			int WidthOfString = (int)g.MeasureString(node.Text, tvwMain.Font).Width + 6;
			// Offset with the space of the picture and colum
			Bounds.Offset(WidthOfString / 2, 0);
			Bounds = Rectangle.Inflate(Bounds, WidthOfString / 2, 0);
			return Bounds;
		}

		private void tvwMain_DragDrop(object sender, DragEventArgs e)
		{   // Reset color
			// The highlight is cleared even when the drop is refused.
			if (_previousNode != null)
			{
				_previousNode.BackColor = System.Drawing.SystemColors.HighlightText;
				_previousNode.ForeColor = System.Drawing.SystemColors.ControlText;
			}
			// Check if the Data is of the TreeNode Type
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				Point pt = tvwMain.PointToClient(new Point(e.X, e.Y));
				TreeNode tnTarget = tvwMain.GetNodeAt(pt);
                TreeNode tnSource = (TreeNode)e.Data.GetData(typeof(TreeNode));
				if (_insState != InsertState.None)
				{
					IsDirty = true;
					// Accepts only drops inside the same tree, onto a different node, and not into
					// the dragged node's own subtree. The root accepts only a Child drop, because
					// Before and Behind need a parent.
					if (tnTarget.TreeView == tnSource.TreeView)
					{
						if (tnTarget != tnSource)
						{
							if(!DstIsChild(tnTarget, tnSource) && (tnTarget.Parent != null || _insState == InsertState.Child)){
								// Clone the source node (and with it the subnodes as well
								TreeNode NewTreeNode = (TreeNode)tnSource.Clone();
								// Also needs to clone the Tag

								XmlNode NewXmlNode = (XmlNode)NewTreeNode.Tag;
								XmlNode CloneXmlNode = NewXmlNode.Clone();

								// Get the destination xmlnode
								XmlNode TargetXmlNode = tnTarget.Parent != null ? (XmlNode)tnTarget.Parent.Tag : null;
								NewTreeNode.Tag = CloneXmlNode;
								RebindTags(NewTreeNode, CloneXmlNode);

								// The target's index is saved before inserting, so Behind lands at
								// index + 1 in the tree.
								int SavedIndex = tnTarget.Index;

								switch (_insState)
								{
									case (InsertState.Before):
										//Node at correct location
										tnTarget.Parent.Nodes.Insert(SavedIndex, NewTreeNode);

										// Node in tags
										TargetXmlNode.InsertBefore(CloneXmlNode, (XmlNode)tnTarget.Tag);
										break;
									case InsertState.Child:
										//Node at correct location
										tnTarget.Nodes.Insert(0, NewTreeNode);
										// Node in tags
										((XmlNode)tnTarget.Tag).AppendChild(CloneXmlNode);
										tnTarget.Expand();
										break;
									case InsertState.Behind:
										//Node at correct location
										tnTarget.Parent.Nodes.Insert(SavedIndex + 1, NewTreeNode);
										// Node in tags
										TargetXmlNode.InsertAfter(CloneXmlNode, (XmlNode)tnTarget.Tag);
										break;
								}

								// For Move, the original TreeNode and its XmlNode are removed only
								// after the copy is placed. NewXmlNode is the original node
								// because the Tag was shared by the tree clone. Copy keeps both
								// nodes.
								if (e.Effect == DragDropEffects.Move)
								{
									tnSource.Remove();
									NewXmlNode.ParentNode.RemoveChild(NewXmlNode);
								}

								// Select the newly created node in destination
								tvwMain.SelectedNode = NewTreeNode;
							}
						}
					}
				}
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
			tvwMain.AllowDrop = false;
        }
		#endregion

		/// <summary>
		/// Points the tags of a cloned tree node's children at the matching children of the cloned XML node.
		/// </summary>
		private void RebindTags(TreeNode treeNode, XmlNode xmlNode)
		{
			// Matches children by position, up to the smaller of the two counts. A leaf element
			// with one text child has no tree children, so nothing is matched beneath it.
			for (int i = 0; i < treeNode.Nodes.Count && i < xmlNode.ChildNodes.Count; i++)
			{
				treeNode.Nodes[i].Tag = xmlNode.ChildNodes[i];
				RebindTags(treeNode.Nodes[i], xmlNode.ChildNodes[i]);
			}
		}

		/// <summary>
		/// Check whether the destination node is a child of the sourcenode, so that you cant move parent to child
		/// dstTn is target treenode, srcTn is original node
		/// </summary>
		private bool DstIsChild(TreeNode dstTn, TreeNode srcTn)
		{
            #region Should recusively find back up to root
			// Walks up from dst's parent and returns true if src is one of dst's ancestors. When
			// dst is src the result is false; DragDrop checks that case separately.
			TreeNode tnParent = dstTn.Parent;
			if (null == tnParent)
                return false;
            if (tnParent == srcTn)
                return true;
			while (null != tnParent)
			{
                if (tnParent == srcTn)
                    return true;
                tnParent = tnParent.Parent;
			}
            #endregion Should recusively find back up to root
			return false;
		}

        /// <summary>
		/// Checks to see if the mouse is over the last node in the TreeView
		/// </summary>
		/// <param name="tn">TreeNode</param>
		/// <param name="e">DragEventArgs</param>
		/// <returns></returns>
		private bool IsOverLastNode(TreeNode tn, DragEventArgs e)
		{
			// Recursively returns true if any leaf below tn has a vertical range that strictly
			// contains e.Y.
			foreach (TreeNode n in tn.Nodes)
			{
				if (n.GetNodeCount(false) == 0)	// no more child nodes
				{
					Rectangle b = n.Bounds;
					if ((e.Y > b.Top) && (e.Y < b.Bottom))
						return true;
				}
				else // has children
				{
					if (IsOverLastNode(n, e))
						return true;
				}
			}
			return false;
		}

		#region numericUpDown1 events
		private void spnValue_ValueChanged(object sender, System.EventArgs e)
		{
		}
		private void spnValue_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		#endregion

		#region textBox events
		/// <summary>
		/// Fires on keyup in valueTextbox
		/// </summary>
		private void tbxValue_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Fires when editing has ended (on focus lost)
		/// </summary>
		private void tbxValue_Leave(object sender, System.EventArgs e)
		{
			// Writes the text box back into the node when focus leaves it.
			UpdateData();
		}
		#endregion	// TextBox events

		#region Edit Grid events

		/// <summary>
		/// Fires on leaving dataGrid
		/// </summary>
		private void gridAttributes_Leave(object sender, System.EventArgs e)
		{
			// Attribute names are checked first. On failure nothing is written, and the offending
			// cell stays selected.
			if (CheckFirstColumn())
				UpdateData();
		}

		private void gridAttributes_CurrentCellChanged(object sender, EventArgs e)
		{
		}

		private bool CheckFirstColumn()
		{
			// Stops at the first row with an empty name or a name starting with a digit. With
			// names "color" and "2x", cell (1, 0) is selected and false is returned.
			int i = 0;
			foreach (DataRow aValue in dataSetAttributes.Tables[0].Rows)
			{
				string val1 = aValue.ItemArray[0].ToString();
				if (val1.Length == 0)
				{
					gridAttributes.CurrentCell = new DataGridCell(i, 0);
					string msg = Util.GetLng("InvalidAttributeName");
					msg += "\n";
					msg += Util.GetLng("AttributeName cannot be empty");
					MessageBox.Show(msg, Util.GetLng("AttributeEdit"));
					return false;
				}
				else if (val1.Length > 0 && Char.IsDigit(val1, 0))
				{
					gridAttributes.CurrentCell = new DataGridCell(i, 0);
					string msg = Util.GetLng("InvalidAttributeName");
					msg += "\n";
					msg += Util.GetLng("AttributeName cannot start with digit");
					MessageBox.Show(msg, Util.GetLng("AttributeEdit"));
					return false;
				}
				i++;
			}
			return true;
		}


		#endregion	// gridAttributes events

		private void gridAttributes_MouseDown(object sender, MouseEventArgs e)
		{
			// A right-click on a grid cell while a node is selected remembers the row and builds
			// the grid menu through ParseAttributes. When no menu is wanted and the click was on
			// the value column, editing begins in that row.
			hitTestInfo = gridAttributes.HitTest(new Point(e.X, e.Y));
			if ((tvwMain.SelectedNode != null) && (!hitTestInfo.Equals(DataGrid.HitTestInfo.Nowhere))
				&& e.Button == MouseButtons.Right)
			{
				XmlNode node = (XmlNode) tvwMain.SelectedNode.Tag;
				currentRow = hitTestInfo.Row;
                int addedCount = 0;
                if (!ParseAttributes(node.InnerText, true, ref addedCount, node) && hitTestInfo.Column == 1 && gridAttributes.TableStyles.Count > 0)
				{ // Set edit mode for columns 2
					gridAttributes.BeginEdit(gridAttributes.TableStyles[0].GridColumnStyles[0], currentRow);
				}
                hitTestInfo = null;
	        }
		}

		private void ConfigEditor_Leave(object sender, System.EventArgs e)
		{
			// Leaving the whole control also writes pending edits back.
			UpdateData();
		}
		#endregion	// Events

		#region Modify Tree and Attributes
		private void UpdateData()
		{
			// Marks the control dirty on every call, so each selection change, each read of
			// SourceXml and each loss of focus raises DirtyChanged(true).
			IsDirty = true;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			if (activeTreeNode != null)
			{
				XmlNode node = (XmlNode)activeTreeNode.Tag;
				if (null != node)
				{
					// Only childless nodes or elements with a single text child take the text box.
					// Setting InnerText on an element replaces its children with one text node.
					if ((!node.HasChildNodes) || ((node.ChildNodes.Count == 1) && (node.FirstChild.NodeType == XmlNodeType.Text)))
					{
						if (node.InnerText != tbxValue.Text)
						{
							node.InnerText = tbxValue.Text;
						}
					}

					// Attributes are rebuilt entirely from the grid in row order. Rows with an
					// empty name are skipped, and a name CreateAttribute rejects shows its message
					// and is dropped while the other rows are still written.
					if (null != node.Attributes)
						node.Attributes.RemoveAll();
					foreach (DataRow aValue in dataSetAttributes.Tables[0].Rows)
					{
                        if (null != aValue.ItemArray[0] && (aValue.ItemArray[0].ToString().Length > 0))
                        {
                            try
                            {
                                XmlAttribute xmlAttr = node.OwnerDocument.CreateAttribute(aValue.ItemArray[0].ToString());
                                xmlAttr.InnerText = aValue.ItemArray[1].ToString();
                                node.Attributes.Append(xmlAttr);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
					}
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		private void AppendItem(string name, bool child)
		{
			// Removes spaces, colons and periods, so "new node.1" becomes "newnode1". A child goes
			// first under the active node, a sibling right after it. FindNode then selects the new
			// element by reference, AfterSelect makes it the active node, and renaming starts.
			if (name != null)
			{
				string nodeName = name;
				nodeName = nodeName.Replace(" ", "");
				nodeName = nodeName.Replace(":", "");
				nodeName = nodeName.Replace(".", "");
				XmlNode node = (XmlNode)activeTreeNode.Tag;
				XmlNode node1 = sourceXml.CreateElement(nodeName);
				if (child)
				{
					node.PrependChild(node1);
				}
				else
				{
					node.ParentNode.InsertAfter(node1, node);
				}
				SetupTreeView();
				if (FindNode(tvwMain.Nodes[0], node1))
				{
					tvwMain.LabelEdit = true;
					activeTreeNode.BeginEdit();
				}
			}
		}

		private void InsertComment()
		{
			// Inserts an empty comment as a sibling just before the active node, rebuilds the tree
			// and tries to select a node by path.
			XmlNode node = (XmlNode)activeTreeNode.Tag;
			XmlNode node1 = sourceXml.CreateComment("");
			node.ParentNode.InsertBefore(node1, node);
			string nextItem = activeTreeNode.FullPath + tvwMain.PathSeparator + node1.Name;
			SetupTreeView();
			FindNode(tvwMain.Nodes[0], nextItem);
		}

		private void AppendText()
		{
			XmlNode node = (XmlNode)activeTreeNode.Tag;
			// Any pending label edit is committed before the tree is rebuilt.
			activeTreeNode.EndEdit(false);

			// A text node holding one space is added as the first child of the active node.
			XmlNode node1 = sourceXml.CreateTextNode(" ");
			node.PrependChild(node1);
			string nextItem = activeTreeNode.FullPath + tvwMain.PathSeparator + node1.Name;
			SetupTreeView();
			FindNode(tvwMain.Nodes[0], nextItem);
		}


		#endregion  // Modify Tree

		#region Modify Attribute Values

		// Windows.Form Designer stuff
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only when called with disposing set to
			// true.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtXmlEditor));
			this.panelSettings = new System.Windows.Forms.Panel();
			this.panelAttributes = new System.Windows.Forms.Panel();
			this.gridAttributes = new System.Windows.Forms.DataGrid();
			this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.dataSetAttributes = new System.Data.DataSet();
			this.Attributes = new System.Data.DataTable();
			this.dataColumnName = new System.Data.DataColumn();
			this.dataColumnValue = new System.Data.DataColumn();
			this.label2 = new System.Windows.Forms.Label();
			this.tbxValue = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelNodes = new System.Windows.Forms.Panel();
			this.tvwMain = new System.Windows.Forms.TreeView();
			this.contextMenuStripTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.renameItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cutItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.insertItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.elementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.childElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.imageListIcons = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panelSettings.SuspendLayout();
			this.panelAttributes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAttributes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetAttributes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Attributes)).BeginInit();
			this.panelNodes.SuspendLayout();
			this.contextMenuStripTreeView.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSettings
			// 
			this.panelSettings.AutoScroll = true;
			this.panelSettings.BackColor = System.Drawing.Color.Transparent;
			this.panelSettings.Controls.Add(this.panelAttributes);
			this.panelSettings.Controls.Add(this.label2);
			this.panelSettings.Controls.Add(this.tbxValue);
			this.panelSettings.Controls.Add(this.label3);
			this.panelSettings.Controls.Add(this.label1);
			this.panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSettings.Location = new System.Drawing.Point(275, 5);
			this.panelSettings.Name = "panelSettings";
			this.panelSettings.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.panelSettings.Size = new System.Drawing.Size(402, 478);
			this.panelSettings.TabIndex = 26;
			this.panelSettings.Resize += new System.EventHandler(this.pnlSettings_Resize);
			// 
			// panelAttributes
			// 
			this.panelAttributes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelAttributes.Controls.Add(this.gridAttributes);
			this.panelAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAttributes.Location = new System.Drawing.Point(3, 53);
			this.panelAttributes.Name = "panelAttributes";
			this.panelAttributes.Size = new System.Drawing.Size(399, 425);
			this.panelAttributes.TabIndex = 4;
			// 
			// gridAttributes
			// 
			this.gridAttributes.AlternatingBackColor = System.Drawing.Color.GhostWhite;
			this.gridAttributes.BackColor = System.Drawing.Color.GhostWhite;
			this.gridAttributes.BackgroundColor = System.Drawing.Color.White;
			this.gridAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridAttributes.CaptionBackColor = System.Drawing.Color.CornflowerBlue;
			this.gridAttributes.CaptionFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridAttributes.CaptionForeColor = System.Drawing.Color.White;
			this.gridAttributes.CaptionText = "NodeAttributes";
			this.gridAttributes.ContextMenuStrip = this.contextMenuStripGrid;
			this.gridAttributes.DataMember = "tableAttributes";
			this.gridAttributes.DataSource = this.dataSetAttributes;
			this.gridAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridAttributes.FlatMode = true;
			this.gridAttributes.Font = new System.Drawing.Font("Tahoma", 10F);
			this.gridAttributes.ForeColor = System.Drawing.Color.Black;
			this.gridAttributes.GridLineColor = System.Drawing.Color.DarkGray;
			this.gridAttributes.HeaderBackColor = System.Drawing.Color.Gainsboro;
			this.gridAttributes.HeaderFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridAttributes.HeaderForeColor = System.Drawing.Color.Black;
			this.gridAttributes.LinkColor = System.Drawing.Color.Teal;
			this.gridAttributes.Location = new System.Drawing.Point(0, 0);
			this.gridAttributes.Name = "gridAttributes";
			this.gridAttributes.ParentRowsBackColor = System.Drawing.Color.Lavender;
			this.gridAttributes.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.gridAttributes.PreferredColumnWidth = 120;
			this.gridAttributes.RowHeaderWidth = 30;
			this.gridAttributes.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			this.gridAttributes.SelectionForeColor = System.Drawing.Color.White;
			this.gridAttributes.Size = new System.Drawing.Size(397, 423);
			this.gridAttributes.TabIndex = 3;
			this.gridAttributes.CurrentCellChanged += new System.EventHandler(this.gridAttributes_CurrentCellChanged);
			this.gridAttributes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridAttributes_MouseDown);
			this.gridAttributes.Leave += new System.EventHandler(this.gridAttributes_Leave);
			// 
			// contextMenuStripGrid
			// 
			this.contextMenuStripGrid.Name = "contextMenuStripGrid";
			this.contextMenuStripGrid.Size = new System.Drawing.Size(61, 4);
			// 
			// dataSetAttributes
			// 
			this.dataSetAttributes.DataSetName = "Attributes";
			this.dataSetAttributes.Locale = new System.Globalization.CultureInfo("");
			this.dataSetAttributes.Tables.AddRange(new System.Data.DataTable[] {
            this.Attributes});
			// 
			// Attributes
			// 
			this.Attributes.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnName,
            this.dataColumnValue});
			this.Attributes.TableName = "tableAttributes";
			this.dataColumnName.ColumnName = "Name";
			this.dataColumnValue.ColumnName = "Value";
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(3, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(399, 3);
			this.label2.TabIndex = 6;
			// 
			// tbxValue
			// 
			this.tbxValue.BackColor = System.Drawing.Color.GhostWhite;
			this.tbxValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbxValue.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbxValue.Font = new System.Drawing.Font("Tahoma", 10F);
			this.tbxValue.Location = new System.Drawing.Point(3, 26);
			this.tbxValue.Name = "tbxValue";
			this.tbxValue.Size = new System.Drawing.Size(399, 24);
			this.tbxValue.TabIndex = 2;
			this.tbxValue.Leave += new System.EventHandler(this.tbxValue_Leave);
			this.tbxValue.TextChanged += new System.EventHandler(this.tbxValue_TextChanged);
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Top;
			this.label3.Location = new System.Drawing.Point(3, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(399, 3);
			this.label3.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.CornflowerBlue;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(399, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "NodeValue";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(269, 5);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(6, 478);
			this.splitter1.TabIndex = 28;
			this.splitter1.TabStop = false;
			// 
			// panelNodes
			// 
			this.panelNodes.Controls.Add(this.tvwMain);
			this.panelNodes.Controls.Add(this.toolStrip1);
			this.panelNodes.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelNodes.Location = new System.Drawing.Point(5, 5);
			this.panelNodes.Name = "panelNodes";
			this.panelNodes.Size = new System.Drawing.Size(264, 478);
			this.panelNodes.TabIndex = 27;
			// 
			// tvwMain
			// 
			this.tvwMain.BackColor = System.Drawing.Color.GhostWhite;
			this.tvwMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvwMain.ContextMenuStrip = this.contextMenuStripTreeView;
			this.tvwMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvwMain.Font = new System.Drawing.Font("Tahoma", 10F);
			this.tvwMain.FullRowSelect = true;
			this.tvwMain.HideSelection = false;
			this.tvwMain.Location = new System.Drawing.Point(0, 23);
			this.tvwMain.Margin = new System.Windows.Forms.Padding(0);
			this.tvwMain.Name = "tvwMain";
			this.tvwMain.PathSeparator = "/";
			this.tvwMain.Size = new System.Drawing.Size(264, 455);
			this.tvwMain.Sorted = true;
			this.tvwMain.TabIndex = 1;
			this.tvwMain.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.tvwMain_QueryContinueDrag);
			this.tvwMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvwMain_DragDrop);
			this.tvwMain.DragOver += new System.Windows.Forms.DragEventHandler(this.tvwMain_DragOver);
			this.tvwMain.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvwMain_AfterLabelEdit);
			this.tvwMain.DragLeave += new System.EventHandler(this.tvwMain_DragLeave);
			this.tvwMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwMain_AfterSelect);
			this.tvwMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvwMain_DragEnter);
			this.tvwMain.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwMain_BeforeSelect);
			this.tvwMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvwMain_KeyDown);
			this.tvwMain.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvwMain_ItemDrag);
			this.tvwMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwMain_MouseDown);
			// 
			// contextMenuStripTreeView
			// 
			this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameItemToolStripMenuItem,
            this.cutItemToolStripMenuItem,
            this.copyItemToolStripMenuItem,
            this.pasteItemToolStripMenuItem,
            this.insertItemToolStripMenuItem});
			this.contextMenuStripTreeView.Name = "contextMenuStripTreeView";
			this.contextMenuStripTreeView.Size = new System.Drawing.Size(133, 114);
			// 
			// renameItemToolStripMenuItem
			// 
			this.renameItemToolStripMenuItem.Name = "renameItemToolStripMenuItem";
			this.renameItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.renameItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.renameItemToolStripMenuItem.Text = "&Rename";
			this.renameItemToolStripMenuItem.Click += new System.EventHandler(this.mnuRename_Click);
			// 
			// cutItemToolStripMenuItem
			// 
			this.cutItemToolStripMenuItem.Name = "cutItemToolStripMenuItem";
			this.cutItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.cutItemToolStripMenuItem.Text = "&Cut";
			this.cutItemToolStripMenuItem.Click += new System.EventHandler(this.mnuCut_Click);
			// 
			// copyItemToolStripMenuItem
			// 
			this.copyItemToolStripMenuItem.Name = "copyItemToolStripMenuItem";
			this.copyItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.copyItemToolStripMenuItem.Text = "&Copy";
			this.copyItemToolStripMenuItem.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// pasteItemToolStripMenuItem
			// 
			this.pasteItemToolStripMenuItem.Name = "pasteItemToolStripMenuItem";
			this.pasteItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.pasteItemToolStripMenuItem.Text = "&Paste";
			this.pasteItemToolStripMenuItem.Click += new System.EventHandler(this.mnuPaste_Click);
			// 
			// insertItemToolStripMenuItem
			// 
			this.insertItemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementToolStripMenuItem,
            this.childElementToolStripMenuItem,
            this.commentToolStripMenuItem});
			this.insertItemToolStripMenuItem.Name = "insertItemToolStripMenuItem";
			this.insertItemToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.insertItemToolStripMenuItem.Text = "&Insert";
			// 
			// elementToolStripMenuItem
			// 
			this.elementToolStripMenuItem.Name = "elementToolStripMenuItem";
			this.elementToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
			this.elementToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.elementToolStripMenuItem.Text = "Element";
			this.elementToolStripMenuItem.Click += new System.EventHandler(this.mnuElement_Click);
			// 
			// childElementToolStripMenuItem
			// 
			this.childElementToolStripMenuItem.Name = "childElementToolStripMenuItem";
			this.childElementToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Alt)));
			this.childElementToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.childElementToolStripMenuItem.Text = "ChildElement";
			this.childElementToolStripMenuItem.Click += new System.EventHandler(this.mnuChildElement_Click);
			// 
			// commentToolStripMenuItem
			// 
			this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
			this.commentToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this.commentToolStripMenuItem.Text = "Comment";
			this.commentToolStripMenuItem.Click += new System.EventHandler(this.mnuComment_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.Color.CornflowerBlue;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton4});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.ShowItemToolTips = false;
			this.toolStrip1.Size = new System.Drawing.Size(264, 23);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 20);
			this.toolStripButton1.Text = "1";
			this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 20);
			this.toolStripButton2.Text = "toolStripButton2";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(23, 20);
			this.toolStripButton3.Text = "toolStripButton3";
			this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(23, 20);
			this.toolStripButton4.Text = "toolStripButton4";
			this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
			// 
			// imageListIcons
			// 
			this.imageListIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageListIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListIcons.TransparentColor = System.Drawing.Color.White;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "XML files|*.xml|All files|*.*";
			// 
			// ExtXmlEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelSettings);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelNodes);
			this.MinimumSize = new System.Drawing.Size(400, 200);
			this.Name = "ExtXmlEditor";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(682, 488);
			this.Leave += new System.EventHandler(this.ConfigEditor_Leave);
			this.panelSettings.ResumeLayout(false);
			this.panelSettings.PerformLayout();
			this.panelAttributes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridAttributes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetAttributes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Attributes)).EndInit();
			this.panelNodes.ResumeLayout(false);
			this.panelNodes.PerformLayout();
			this.contextMenuStripTreeView.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Signature used with Invoke to run ExpandNode on the UI thread.
		/// </summary>
		private delegate void MyCallback(TreeNode node);

		/// <summary>
		/// Win32 SendMessage, used by DragOver to scroll the tree during a drag.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, int lParam);
		#endregion	// Modify Attributes

	}
}
