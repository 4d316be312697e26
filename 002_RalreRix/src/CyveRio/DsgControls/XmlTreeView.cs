/*
 * Turns the XML element named "TreeView" into tree nodes, either as raw tag text or as an
 * explorer-style view with drive, folder and file icons. Data comes in through XmlDoc or
 * SourceXml, which keep the "TreeView" child, apply its TreeViewMode attribute and rebuild the
 * tree. Setting TreeViewMode rebuilds the tree too. BuildTreeView walks the XML recursively with
 * the static _currentNode as a cursor: each element's node is the parent while that element's
 * children are added, and then the cursor moves back up. Text gives the backslash path of the
 * selected node.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;

namespace CyveRio.DsgControls {
	public class XmlTreeView : CyveRio.DsgControls.EnterTreeView {
		/// <summary>
		/// Static, so every instance of the control shares this cursor. It holds the parent for the
		/// next node that AssignNodesRec adds.
		/// </summary>
		private static TreeNode _currentNode;
		private XmlNode _xmlTree;
		private CyveRio.DsgControls.TreeViewMode _treeViewMode;
		protected ImageList imageList1;
		private System.ComponentModel.IContainer components;

		public XmlTreeView() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.BorderStyle = BorderStyle.FixedSingle;
			this.ImageList = this.imageList1;
		}

		public TreeViewMode TreeViewMode {
			get{ return _treeViewMode; }
			set {
				_treeViewMode = value;
				// Mode None shows plain lines without icons, and Explorer shows icons without
				// lines. Both rebuild the tree from the stored XML.
				switch(_treeViewMode) {
					case TreeViewMode.None:
						this.ImageList = null;
						ShowLines = true;
						break;
					case TreeViewMode.Explorer:
						this.ImageList = imageList1;
						ShowLines = false;
						break;
						default:
							break;	
				}
				BuildTreeView();
			}
		}

		[Browsable(false)]
		public override string Text {
			get{
				string txt = "";
				if(this.SelectedNode != null) {
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append(this.SelectedNode.Text);
					for(TreeNode tn = this.SelectedNode.Parent; tn != null; tn = tn.Parent) {
						// A separator is added only when the parent's text does not already end in
						// one. For example, "C:\" plus "Data" gives "C:\Data", while "PC" plus
						// "Data" gives "PC\Data".
						if(!tn.Text.EndsWith("\\")) {
							sb.Insert(0, "\\");
						}
						sb.Insert(0, tn.Text);
					}
					txt = sb.ToString();
				}
				return txt;
			}
		}

		[Browsable(false)]
		public XmlDocument XmlDoc { set{
					if(value != null) {
						System.Xml.XmlDocument doc = new XmlDocument();
						doc = value;
						XmlNode mainNode = doc.DocumentElement;
						// A document whose root has no "TreeView" child is ignored, and the
						// current tree stays unchanged.
						XmlNode treeNode = mainNode.SelectSingleNode("TreeView");
						if(treeNode != null) {
							SourceXml = mainNode;
						}
					}
				}}

		[Browsable(false)]
		public System.Xml.XmlNode SourceXml { set{
					// A null value throws here. A node without a "TreeView" child sets _xmlTree to
					// null, and the rebuilt tree is then empty.
					_xmlTree = value.SelectSingleNode("TreeView");
					SetXmlTreeViewMode(_xmlTree);
					BuildTreeView();
				}}

		public string SelectedText(){
			if(this.SelectedNode == null)
				return String.Empty;
			else
				return   this.SelectedNode.Text ;
		}
		public int SelectedIndex(){
			if(this.SelectedNode == null)
				return -1;
			else
				return   this.SelectedNode.Index ;
		}
		private void SetXmlTreeViewMode(XmlNode xn) {
			if(xn != null) {
				if(xn.Attributes.GetNamedItem("TreeViewMode") != null) {
					string myMode = xn.Attributes.GetNamedItem("TreeViewMode").InnerText;
					// The mode name must match an enum member exactly. Any other value leaves the
					// mode unchanged.
					if(System.Enum.IsDefined(typeof(CyveRio.DsgControls.TreeViewMode), myMode)) {
						this.TreeViewMode = (CyveRio.DsgControls.TreeViewMode)System.Enum.Parse(typeof(CyveRio.DsgControls.TreeViewMode), myMode);
					}
				}
			}
		}

		private void BuildTreeView() {
			this.BeginUpdate();
			Nodes.Clear();
			if(_xmlTree != null) {
				// The cursor is reset so that top-level nodes are added to Nodes and not to a node
				// left over from an earlier build.
				_currentNode = null;
				AssignNodesRec((XmlElement)_xmlTree);
			}
			this.EndUpdate();
			this.ExpandAll();
		}

		private void AssignNodesRec(XmlElement elem) {
			string attrs = string.Empty;
			foreach(XmlAttribute att in elem.Attributes)
				attrs += " " + att.Name + "=\"" + att.Value + "\"";

			// The root element adds no node of its own, so its children become top-level nodes.
			if(elem.Name == "TreeView")
				_currentNode = null;
			//This element is a leaf.
			else if(elem.HasChildNodes && elem.ChildNodes[0].NodeType == XmlNodeType.Text) {
				// An element whose first child is text is shown whole, for example <Item
				// a="1">x</Item>, as one node.
				_currentNode = AddTreeNode(_currentNode, "<" + elem.Name + attrs + ">" + elem.InnerText + "</" + elem.Name + ">", elem, -1);
			} else {
				switch(_treeViewMode) {
					case TreeViewMode.None:
						//This element has no children.
						if(elem.IsEmpty) {
							_currentNode = AddTreeNode(_currentNode, "<" + elem.Name + attrs + "/>", elem, -1);
						} else {
							//This element has children.
							_currentNode = AddTreeNode(_currentNode, "<" + elem.Name + attrs + ">", elem, -1);
							// The closing tag is added as a sibling right after the opening node.
							// The element's children then go under the opening node.
							AddTreeNode(_currentNode.Parent, "</" + elem.Name + ">", null, -1);
						}
						break;
					case TreeViewMode.Explorer:
						string drvName;
						// In Explorer mode the label comes from the Name attribute, or "noname" if
						// it is absent. A Computer element shows the machine name instead.
						if(elem.Attributes.GetNamedItem("Name") != null) {
							drvName = elem.Attributes.GetNamedItem("Name").InnerText;
						} else {
							drvName = "noname";
						}
						int icoIndex = -1;
						if(elem.Name == "Computer") {
							icoIndex = 1;
							drvName = System.Environment.MachineName;
						} else if(elem.Name == "Drive") {
							string drvTyp;
							if(elem.Attributes.GetNamedItem("DriveTyp") != null) {
								drvTyp = elem.Attributes.GetNamedItem("DriveTyp").InnerText;
							} else {
								// A missing DriveTyp attribute, or any unlisted value, maps to
								// index 4, the same index as NetworkDrive.
								drvTyp = "NetworkDrive";
							}
							//set drive icon index
							switch(drvTyp) {
								case "Unknown":
									icoIndex = 0;
									break;
								case "NoRootDirectory":
									icoIndex = 1;
									break;
								case "RemovableDisk":
									icoIndex = 2;
									break;
								case "LogicalDrive":
									icoIndex = 3;
									break;
								case "NetworkDrive":
									icoIndex = 4;
									break;
								case "CompactDisc":
									icoIndex = 5;
									break;
								case "RAMDisk":
									icoIndex = 6;
									break;
								default:
									icoIndex = 4;
									break;
							}
						} else if(elem.Name == "Folder") {
							icoIndex = 8;
						} else if(elem.Name == "File") {
							icoIndex = 9;
						}
						_currentNode = AddTreeNode(_currentNode, drvName, elem, icoIndex);

						break;
						default:
							break;
				}
			}

			//Can we assign children to this element?
			XmlElement childElem = null;
			// Child elements recurse under the current node, and comments become plain text nodes.
			// Other child nodes, such as text, are skipped.
			foreach(XmlNode child in elem.ChildNodes) {
				if((childElem = child as XmlElement) != null) {
					AssignNodesRec(childElem);
				}
				else if(child.NodeType == XmlNodeType.Comment && _currentNode != null)
					_currentNode.Nodes.Add(child.OuterXml);
			}

			// This moves the cursor back up so that the next sibling element attaches to the same
			// parent.
			if(_currentNode != null)
				_currentNode = _currentNode.Parent;
		}

		private TreeNode AddTreeNode(TreeNode parent, string name, XmlElement xmlele, int img) {
			XmlTreeNode node = new XmlTreeNode(name, xmlele);
			// An index of -1 skips SetIcon, so the node keeps the control's default image.
			if(0 <= img && img <= 9)
				SetIcon(node, img);

			if(parent == null)
				this.Nodes.Add(node);
			else
				parent.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// The same index is used whether the node is selected or not, so the icon does not change
		/// on selection.
		/// </summary>
		protected virtual void SetIcon(TreeNode node, int driveType) {
			node.SelectedImageIndex = driveType;
			node.ImageIndex = node.SelectedImageIndex;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlTreeView));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Unknown.ico");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "removable disk.ico");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "cd rom.ICO");
			this.imageList1.Images.SetKeyName(6, "147.ico");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "File.ico");
			this.imageList1.Images.SetKeyName(10, "");
			// 
			// XmlTreeView
			// 
			this.Name = "XmlTreeView";
			this.Size = new System.Drawing.Size(175, 158);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
