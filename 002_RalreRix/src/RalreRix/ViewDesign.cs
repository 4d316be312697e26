/*
 * Hosts a tab control of editor pages for several XML object kinds and keeps the surrounding
 * designer panes and toolbars in step with whichever page is selected. CreatePage sorts an XML
 * root by its first matching child kind and hands each matching node to a Create*Page factory.
 * Every factory picks a unique page name, records the page in pageNames, adds and selects the tab,
 * then calls the matching SetFor* method to set up the toolbox, property grid and toolbar.
 * PageGotFocus runs the same SetFor* methods when the user switches tabs. The close-button,
 * popup-menu and drag-and-drop handlers share pageNames and the per-page message filters, so
 * adding or removing a page must update both.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Xml;
using System.Collections;
using RalreRix.QControls.Dialog;
using CyveRio.MagicLibrary.Controls;
using CyveRio.MagicLibrary.Menus;
using CyveRio.Common;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// User control that owns the edit tabs, the header labels, the popup menu and one hidden
	/// toolbar per editing mode; the visible toolbar is chosen by name through SetToolbar.
	/// </summary>
	public class ViewDesign : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblDesignPanel;
		private System.Windows.Forms.Label lblSelectedObject;
		private System.Windows.Forms.Panel labelPanel;
		private System.ComponentModel.IContainer components;
		private CyveRio.MagicLibrary.Controls.TabControl tabControl1;

		/// <summary>
		/// Holds the last keystroke filter created by CreateDlgEditPage; each new dialog page
		/// overwrites it, so the filters table is the only place that can still reach earlier
		/// filters.
		/// </summary>
		private KeystrokeMessageFilter filter;
		// Message filter registered for each open dialog page, keyed by page.
		private Hashtable filters = new Hashtable();
		/// <summary>
		/// Main designer window whose toolbox, properties view, splitter and Tools bar are shown,
		/// hidden or bound by the SetFor* methods.
		/// </summary>
		private Designer designer;

		/// <summary>
		/// Maps each page name to its page; keys must stay unique because SortedList.Add throws on
		/// a duplicate, and the removal code looks pages up by tab Title, so a key is expected to
		/// equal its tab's title.
		/// </summary>
		private System.Collections.SortedList pageNames;

		/// <summary>
		/// Toolbars are public so that other classes can reach them; they start hidden and are
		/// switched by SetToolbar according to their Name.
		/// </summary>
		public ToolbarDlgDesign tbDlgDesign;
		public ToolbarSvgDesign tbSvgDesign;
		public ToolbarItemListDesign tbItlDesign;
		public ToolbarSvgEdit tbSvgEdit;
		public ToolbarXmlEdit tbXmlEdit;
		public ToolbarLngEdit tbLngEdit;
		public ToolbarExtXmlEdit tbExtXmlEdit;
		public ToolbarTableHeaderEdit tbTableHeaderEdit;
		public ToolbarColorTableEdit tbColorTableEdit;
		public ToolStrip tsLanguage;

		/// <summary>
		/// Service provider of the most recently created dialog host.
		/// </summary>
		private IServiceProvider sp;
		private DesignSurfaceManager dsm;

		//		Popupmenu
		PopupMenu popup;

		/// <summary>
		/// Service container passed to every new DefaultDesignerHost; it has to be assigned through
		/// the ServiceContainer property before any dialog page is created.
		/// </summary>
		ServiceContainer sc;

		/// <summary>
		/// Builds the tab control, wires the close and focus events, creates the popup menu, then
		/// adds all toolbars hidden so that only SetToolbar and SetToolStrip make them visible
		/// later.
		/// </summary>
		public ViewDesign(Designer d)
		{
			designer = d;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			pageNames = new System.Collections.SortedList();

			//	Attach the event, triggered when pressing 'Close' button.
			tabControl1.ClosePressed += new System.EventHandler(this.RemovePage);
			tabControl1.PageGotFocus += new System.EventHandler(this.PageGotFocus);

			// Add Popup-menu
			InitializePopupMenu();

			// Runs before the toolbars below are added, so it only covers the controls that exist
			// at this point.
			Util.SetLanguageDependStrings(this);

			// DialogDesign - Toolbar
			tbDlgDesign = new ToolbarDlgDesign(this);
			tbDlgDesign.Visible = false;
			this.Controls.Add(this.tbDlgDesign);

			// SvgDesign - Toolbar
			tbSvgDesign = new ToolbarSvgDesign(this);
			tbSvgDesign.Visible = false;
			this.Controls.Add(this.tbSvgDesign);

			// ItemListDesign - Toolbar
			tbItlDesign = new ToolbarItemListDesign(this);
			tbItlDesign.Visible = false;
			this.Controls.Add(this.tbItlDesign);

			// SvgEdit - Toolbar
			tbSvgEdit = new  ToolbarSvgEdit(this);
			tbSvgEdit.Visible = false;
			this.Controls.Add(this.tbSvgEdit);

			// XmlEdit - Toolbar
			tbXmlEdit = new ToolbarXmlEdit (this);
			tbXmlEdit.Visible = false;
			this.Controls.Add(this.tbXmlEdit);

			// lngEdit - Toolbar
			tbLngEdit =new ToolbarLngEdit(this);
			tbLngEdit.Visible = false;
			this.Controls.Add(this.tbLngEdit);
			
			// extXmlEdit - Toolbar
			tbExtXmlEdit = new ToolbarExtXmlEdit(this);
			tbExtXmlEdit.Visible = false;
			this.Controls.Add(this.tbExtXmlEdit);

			// TableHeaderEdit - Toolbar
			tbTableHeaderEdit = new ToolbarTableHeaderEdit(this);
			tbTableHeaderEdit.Visible = false;
			this.Controls.Add(this.tbTableHeaderEdit);

			// ColorTableEdit - Toolbar
			tbColorTableEdit = new ToolbarColorTableEdit(this);
			tbColorTableEdit.Visible = false;
			this.Controls.Add(this.tbColorTableEdit);

			// The language strip is a ToolStrip rather than a ToolBar, so SetToolbar never changes
			// it; only SetToolStrip shows or hides it.
			tsLanguage = new ToolStripLanguage();
			tsLanguage.Visible = false;
			this.Controls.Add(this.tsLanguage);
		}
		/// <summary>
		/// Write-only; keeps the container for later dialog hosts and builds a design surface
		/// manager on top of it.
		/// </summary>
		public ServiceContainer ServiceContainer
		{
			set
			{
				this.sc = value;
				dsm = new DesignSurfaceManager (sc);
			}
		}
		#region Create EditPages with: string, XmlNode
		/// <summary>
		/// Parses the text and forwards its root element; malformed XML is swallowed here, which
		/// leaves DocumentElement null and leads to the "unknown XML" message in the node overload.
		/// </summary>
		public void CreatePage(string xmlstr,string qdsName)
		{
			XmlDocument xdlp = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while parsing.
			xdlp.XmlResolver = null;
			try
			{
				xdlp.LoadXml(xmlstr);
			}
			catch (Exception)
			{
			}
			CreatePage(xdlp.DocumentElement,qdsName);
		}
		/// <summary>
		/// Only a root element named "Root" opens anything, and any other root name is silently
		/// ignored. Child kinds are tested in a fixed order (Dialog, ItemList, QPrescript, QKey,
		/// DialogInfo, svg, TableHeader, ColorTable), and only the first kind present is used. For
		/// example, a Root that holds two Dialog nodes and one svg node opens two dialog pages and
		/// no SVG page.
		/// </summary>
		public void CreatePage(XmlNode xRoot,string qdsName)
		{
			if (xRoot != null)
			{
				string root = xRoot.Name;
				if (root == "Root")
				{
					XmlNodeList xnl = 
						xRoot.SelectNodes("Dialog");
					if (xnl.Count > 0)
					{
						foreach (XmlNode xn in xnl)
						{
							// CreateDlgEditPage selects the new tab, so the grid size of 5 below
							// goes to the page that was just created.
							CreateDlgEditPage(xn,qdsName);
							// Set GridSize
							SetGridSize(5);
						}
						return;
					}
					else
					{
						XmlNodeList xnl1 = 
							xRoot.SelectNodes("ItemList");
						if (xnl1.Count > 0)
						{
							foreach (XmlNode xn in xnl1)
							{
								CreateItemListPage(xn,qdsName);
							}
							return;
						}
						else
						{
							XmlNodeList xnl2 = 
								xRoot.SelectNodes("QPrescript");
							if (xnl2.Count>0)
							{
								foreach (XmlNode xn in xnl2)
								{
									CreateQPrescriptEditPage(xn,qdsName);
								}
								return;
							}
							else
							{
								XmlNodeList xnl3 = 
									xRoot.SelectNodes("QKey");
								if (xnl3.Count>0)
								{
									foreach (XmlNode xn in xnl3)
									{
										CreateQKeyEditPage(xn,qdsName);
									}
									return;
								}
								else
								{
									XmlNodeList xnlDpi = 
										xRoot.SelectNodes("DialogInfo");
									if (xnlDpi.Count > 0)
									{
										foreach (XmlNode xn in xnlDpi)
										{
											CreateDpiEditPage(xn,qdsName);
										}
										return;
									}
									else
									{
										XmlNodeList xnlSvg = 
											xRoot.SelectNodes("svg");
										if (xnlSvg.Count > 0)
										{
											foreach (XmlNode xn in xnlSvg)
											{
												CreateSvgEditPage(xn,qdsName);
											}
											return;
										}
										else
										{
											XmlNodeList xnlHeader = 
												xRoot.SelectNodes("TableHeader");
											if (xnlHeader.Count > 0)
											{
												foreach (XmlNode xn in xnlHeader)
												{
													CreateTableHeaderEditPage(xn,qdsName);
												}
												return;
											}
											else
											{
												XmlNodeList xnlCtbl = 
													xRoot.SelectNodes("ColorTable");
												if (xnlCtbl.Count > 0)
												{
													foreach (XmlNode xn in xnlCtbl)
													{
														CreateColorTableEditPage(xn,qdsName);
													}
													return;
												}
												// When none of the known child kinds is present, the
												// whole Root goes to the generic XML editor as a
												// single page.
												CreateExtXmlEditorPage(xRoot,qdsName);
												return;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				MessageBox.Show("Error with unknown XML");
			}
		}

		/// <summary>
		/// Text of the right-aligned header label; the SetFor* methods fill it with the QdsName of
		/// the object being edited.
		/// </summary>
		public string SelectedObjectText
		{
			set
			{
				this.lblSelectedObject.Text = value;
			}
			get
			{
				return this.lblSelectedObject.Text;
			}
		}
		/// <summary>
		/// Null when no tab is selected or when the selected tab is not an IEditPage.
		/// </summary>
		public IEditPage SelectedPage
		{
			get
			{
				if (this.tabControl1.SelectedTab as IEditPage != null)
				{
					return this.tabControl1.SelectedTab as IEditPage;
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Live tab collection, so callers that change it bypass pageNames and the filter table.
		/// </summary>
		public CyveRio.MagicLibrary.Collections.TabPageCollection Pages
		{
			get
			{
				return this.tabControl1.TabPages;
			}
		}
		/// <summary>
		/// Returns the selected page's own XML, or null under the same conditions as SelectedPage.
		/// </summary>
		public XmlDocument GetXmlOfSelectedPage()
		{
			if (this.tabControl1.SelectedTab as IEditPage != null)
			{
				return (this.tabControl1.SelectedTab as IEditPage).GetXml();
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Collects every object from the loaders of the open dialog pages only; other page kinds
		/// add nothing, so with no dialog pages the result is just an empty Root element.
		/// </summary>
		public XmlDocument GetAll()
		{
			XmlDocument xdoc = new XmlDocument();
			xdoc.AppendChild(xdoc.CreateElement("Root"));
			foreach (CyveRio.MagicLibrary.Controls.TabPage page in this.tabControl1.TabPages)
			{
				DlgEditPage dp = page as DlgEditPage;
				if (dp != null)
				{
					XmlNodeList xnl = dp.Host.Loader.GetAllObjects();
					foreach (XmlNode xn in xnl)
					{
						// Each node is deep-imported, because a node can only be appended to the
						// document that owns it.
						XmlNode node = xdoc.ImportNode(xn,true);
						xdoc.DocumentElement.AppendChild(node);
					}
				}
			}
			return xdoc;
		}
		#endregion

		#region Popup Menu

		/// <summary>
		/// Builds the tab popup with "close" and "close all" commands; both discard changes without
		/// asking.
		/// </summary>
		private void InitializePopupMenu()
		{
			// Create popup menu
			popup = new PopupMenu();
			popup.Style = CyveRio.Common.VisualStyle.IDE;
			popup.HighlightColor = Color.Red;

			// Create popup menu command
			    CyveRio.MagicLibrary.Menus.MenuCommand cmcClose  = new CyveRio.MagicLibrary.Menus.MenuCommand (Util.GetLng("close active page without save"));
				cmcClose.Click+=new EventHandler(cmcClose_Click);
			// Add menu items to popup menu
				popup.MenuCommands.Add(cmcClose);
			// Create popup menu command
				CyveRio.MagicLibrary.Menus.MenuCommand cmcCloseAll  = new CyveRio.MagicLibrary.Menus.MenuCommand (Util.GetLng("close all pages without save"));
				cmcCloseAll.Click+=new EventHandler(cmcCloseAll_Click);
			// Add menu items to popup menu
				popup.MenuCommands.Add(cmcCloseAll);
			
			// Assign popup to Popup Menu double arrow
			tabControl1.ContextPopupMenu = popup;
			// The handler cancels the popup when there are no tabs, so the menu is never shown for
			// an empty control.
			tabControl1.PopupMenuDisplay += new CancelEventHandler( tabControl1_PopupMenuDisplay );
		}

		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.labelPanel = new System.Windows.Forms.Panel();
			this.lblDesignPanel = new System.Windows.Forms.Label();
			this.lblSelectedObject = new System.Windows.Forms.Label();
			this.tabControl1 = new CyveRio.MagicLibrary.Controls.TabControl();
			this.labelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPanel
			// 
			this.labelPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.labelPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelPanel.Controls.Add(this.lblDesignPanel);
			this.labelPanel.Controls.Add(this.lblSelectedObject);
			this.labelPanel.Location = new System.Drawing.Point(8, 8);
			this.labelPanel.Name = "labelPanel";
			this.labelPanel.Size = new System.Drawing.Size(568, 18);
			this.labelPanel.TabIndex = 1;
			
			// 
			// lblDesignPanel
			// 
			this.lblDesignPanel.Location = new System.Drawing.Point(0, 0);
			this.lblDesignPanel.Name = "lblDesignPanel";
			this.lblDesignPanel.Size = new System.Drawing.Size(100, 16);
			this.lblDesignPanel.TabIndex = 0;
			this.lblDesignPanel.Text = "Design";
			this.lblDesignPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSelectedObject
			// 
			this.lblSelectedObject.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lblSelectedObject.Location = new System.Drawing.Point(152, 0);
			this.lblSelectedObject.Name = "lblSelectedObject";
			this.lblSelectedObject.Size = new System.Drawing.Size(416, 16);
			this.lblSelectedObject.TabIndex = 2;
			this.lblSelectedObject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.IDEPixelArea = true;
			this.tabControl1.IDEPixelBorder = true;
			this.tabControl1.Location = new System.Drawing.Point(8, 56);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.PositionTop = true;
			this.tabControl1.ShowArrows = true;
			this.tabControl1.ShowClose = true;
			this.tabControl1.ShrinkPagesToFit = false;
			this.tabControl1.Size = new System.Drawing.Size(568, 328);
			this.tabControl1.TabIndex = 5;
			this.tabControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabControl1_DragDrop);
			this.tabControl1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabControl1_DragEnter);
			// 
			// ViewDesign
			// 
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.labelPanel);
			this.Name = "ViewDesign";
			this.Size = new System.Drawing.Size(584, 392);
			this.labelPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code


		#region Event-Handler
		// Toolbars
		public void Toolbar_ButtonClick (Object sender, ToolBarButtonClickEventArgs e)
		{
			// Forwards a toolbar click to the selected page, which decides what the button does in
			// its current mode.
			IEditPage ip = this.tabControl1.SelectedTab as IEditPage;
			ip.ToolbarButtonClicked (sender,e,ip);

		}

		/// <summary>
		/// Applies a square grid of val by val pixels to the selected page. A dialog page sets the
		/// non-public GridSize property of its root designer through reflection and also the
		/// GridSize designer option; an SVG page sets its design panel's grid. The type tests are
		/// exact, so a subclass of either page is left unchanged.
		/// </summary>
		public void SetGridSize(int val)
		{
			Control ctrl = this.tabControl1.SelectedTab;
			if (ctrl != null)
			{
				if (ctrl.GetType() == typeof(DlgEditPage))
				{
					DlgEditPage dp = ctrl as DlgEditPage;
					if (dp!=null)
					{
						if (dp.Host != null)
						{
							IDesigner desi = dp.Host.GetDesigner(dp.Host.RootComponent);
							System.Type type = desi.GetType(); 
							// GridSize is not public on the root designer, which is why it is set
							// through InvokeMember with NonPublic binding flags.
							type.InvokeMember("GridSize", BindingFlags.SetProperty |BindingFlags.NonPublic |BindingFlags.Instance |BindingFlags.FlattenHierarchy, null, desi, new object[]{new Size(val,val)});
							
							DesignerOptionService service = dp.Host.GetService(typeof (DesignerOptionService)) as DesignerOptionService;    
							PropertyDescriptor propdesc = service.Options.Properties["GridSize"];
							Size size = (Size)propdesc.GetValue(null);
							// The option service is updated as well, so the designer's global
							// GridSize option holds the same value as the root designer.
							propdesc.SetValue(null, new Size(val,val));
						}
					}
				}
				else if (ctrl.GetType() == typeof(SvgEditPage))
				{
					SvgEditPage sp = ctrl as SvgEditPage;
					if (sp != null)
					{
						sp.DesignPanel.GridSize = val;
					}
				}
			}
		}
		/// <summary>
		/// With a null argument, checks all tabs: bclose stays true only if no IEditPage tab is
		/// dirty, so three open pages with one dirty lead to the prompt. With a page, only that
		/// page's Dirty flag counts.
		/// </summary>
		public bool Close(IEditPage ip)
		{
			bool bclose = true;
			if (ip == null)
			{
				foreach(object o in this.tabControl1.TabPages)
				{
					ip = o as IEditPage;
					if(ip != null)
						bclose&=!ip.Dirty;
				}
			}
			else if(ip!=null&ip.Dirty)
				bclose=false;
			if (!bclose)
			{
				// Frage nach dirty-objects
				DialogResult dlgRes;
				// Button2 (No) is the default, so pressing Enter answers No. The method returns
				// false only on Yes, so that the caller saves; No or closing the box gives true.
				dlgRes = MessageBox.Show(this, Util.GetLng("SaveChanges"),Util.GetLng("SaveChanges"),MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
				if (dlgRes == DialogResult.Yes)
				{
					return false;
				}
				return true;
			}
			return bclose;
		}
		#endregion
		#region Methods

		/// <summary>
		/// Creates and initializes a new DefaultDesignerHost.
		/// </summary>
		private void CreateDlgEditPage(XmlNode xn,string qdsName)
		{
			// Each dialog page gets its own designer host built on the shared service container;
			// the loader receives the whole owner document, not just the Dialog node.
			DefaultDesignerHost host = new DefaultDesignerHost (sc);
			if (xn != null) host.Loader.XmlQds = xn.OwnerDocument;
			host.StartAndLoad(); 

			sp = host;
			// Every selection change in this host calls the designer's FocusInOnPage.
			ISelectionService selsvc = (ISelectionService)sp.GetService(typeof(ISelectionService));
			selsvc.SelectionChanged+=new EventHandler(OnSelectionChanged);

			// The keystroke filter is registered for the whole application, so it stays active
			// until RemoveFilter or the close-all command takes it off again.
			filter = new KeystrokeMessageFilter(host); 
			Application.AddMessageFilter(filter);

			Dialog d = host.RootComponent as Dialog;
			// A non-empty qdsName overrides the name stored in the dialog itself.
			if(qdsName!=null && qdsName.Length>0)
				d.QdsName = qdsName;
			// create name "qdsName:n" if page already exist
			string pageName = d.QdsName;
			if (pageName.IndexOf("DLP:")==0&&pageName.IndexOf("DLP:")==3) 
			{
				pageName = "DLP:"+pageName;
				d.QdsName = pageName;
			}
			// On a collision Util.GetNewName derives an unused key, and the dialog takes that name
			// too, so the tab title and the pageNames key stay equal.
			if (pageNames.ContainsKey(pageName))
			{
				pageName = Util.GetNewName(pageNames, pageName);
				d.QdsName = pageName;
			}

			// DLP-Page
			DlgEditPage dlgPage = new DlgEditPage(designer,d.QdsName);
			dlgPage.Host = host;
			this.pageNames.Add(d.QdsName,dlgPage);
			// Stored by page so that closing this tab can unregister exactly its own filter.
			filters[dlgPage] = filter;
			// PageGotFocus is detached while the tab is added and selected, so the setup runs once
			// through SetForDlgEditPage below instead of from the selection event.
			this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
			this.tabControl1.TabPages.Add(dlgPage);
			this.tabControl1.SelectedTab = dlgPage;
			this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

			SetForDlgEditPage(dlgPage);
			dlgPage.UpdateLanguage(Util.ActiveLng);
		}
		/// <summary>
		/// Note: at the moment xn should be a ItemList-Node
		/// </summary>
		/// <param name="xn"></param>
		private void CreateItemListPage(XmlNode xn, string qdsName)
		{
			// A null node opens nothing. The name is taken from qdsName if it is non-empty, then
			// from the node's QdsName attribute, then from the default "XML:ItemList".
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					// A missing attribute makes GetNamedItem return null, and the
					// NullReferenceException that follows is caught, so pageName stays null and
					// the default applies.
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("XML:ItemList");
				}
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				
				// Page
				ItemListPage itemListPage = new ItemListPage(designer,pageName);
				// The item list is built from the node, and its QdsName is then replaced with the
				// final, de-duplicated page name.
				itemListPage.ItemList = new RalreRix.QControls.ItemList (xn);
				itemListPage.ItemList.QdsName = pageName;

				this.pageNames.Add(pageName,itemListPage);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(itemListPage);
				this.tabControl1.SelectedTab = itemListPage;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForItemListPage(itemListPage);
			}
		}
		/// <summary>
		/// Same naming rules as the item-list page, with "DPI:Binding" as the default; the
		/// DialogInfo built from the node becomes the page's model.
		/// </summary>
		private void CreateDpiEditPage(XmlNode xn,string qdsName)
		{
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("DPI:Binding");
				}
				if (pageName.IndexOf("DPI:")==0&&pageName.IndexOf("DPI:")==3)
				{
					pageName = "DPI:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				RalreRix.QControls.DialogInfo dpi = new RalreRix.QControls.DialogInfo (xn);
				DpiEditPage dpiPage = new DpiEditPage(designer,pageName);
				dpiPage.DialogInfo = dpi;

				this.pageNames.Add(pageName,dpiPage);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(dpiPage);
				this.tabControl1.SelectedTab = dpiPage;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForDpiEditPage(dpiPage);
			}
		}

		/// <summary>
		/// The node is not checked for null here. The name comes from qdsName, then from the SVG
		/// object's own QdsName.
		/// </summary>
		private void CreateSvgEditPage(XmlNode xn,string qdsName)
		{
			DesignSvgObject svg = new DesignSvgObject();
			svg.SvgNode = xn;
			string pageName=null;
			if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
			else
			{
				try { pageName = svg.QdsName;}
				catch {}
			}
			if (pageName!=null) 
			{
				if (pageName.IndexOf("SVG:")==0&&pageName.IndexOf("SVG:")==3)
				{
					pageName = "SVG:"+pageName;
				}
				// A name of four characters or fewer, such as just "SVG:", is replaced with
				// "SVG:NewSvg".
				if (pageName.Length < 5)
					pageName = "SVG:NewSvg";
			}
			else
			{
				pageName=("SVG:NewSvg");
			}
			if (pageNames.ContainsKey(pageName)) pageName = Util.GetNewName(pageNames, pageName);
			// The SVG object takes the final name so that its QdsName matches the tab and the
			// pageNames key.
			svg.QdsName = pageName;

			SvgEditPage sep = new SvgEditPage(this.designer, pageName, svg);
			this.pageNames.Add(pageName,sep);
			this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
			this.tabControl1.TabPages.Add(sep);
			this.tabControl1.SelectedTab = sep;
			this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

			SetForSvgEditPage(sep);
		}

		/// <summary>
		/// Opens the generic XML editor on the node's whole owner document. The name is taken from
		/// the first child's QdsName attribute, then from the node's own, and any failure or a name
		/// shorter than five characters gives "XML:NewXml".
		/// </summary>
		private void CreateExtXmlEditorPage(XmlNode xn,string qdsName)
		{
			string pageName=null;
			if (qdsName !=null&&qdsName.Length>0) pageName = qdsName;
			else
			{
				// Versuche "XML:qdsName" aus dem 1. Childnode des übergebenen Xml-Elementes herzustellen
				try  
				{pageName = xn.FirstChild.Attributes.GetNamedItem("QdsName").InnerText;}
				catch 
				{
					try
					{pageName = xn.Attributes.GetNamedItem("QdsName").InnerText;}
					catch{}
				}
			}
			
			if (pageName !=null)
			{
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageName.Length<5) 
					pageName="XML:NewXml";
			}
			else
			{
				pageName=("XML:NewXml");
			}
			if (pageNames.ContainsKey(pageName))
			{
				pageName = Util.GetNewName(pageNames, pageName);
			}

			// Page
			ExtXmlEditPage extXmlEditPage = new ExtXmlEditPage(designer,pageName,xn.OwnerDocument);
			// From here on, the page is registered and shown in the same way as every other page
			// kind.
			this.pageNames.Add(pageName,extXmlEditPage);
			this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
			this.tabControl1.TabPages.Add(extXmlEditPage);
			this.tabControl1.SelectedTab = extXmlEditPage;
			this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

			SetForExtXmlEditPage(extXmlEditPage);
		}

		/// <summary>
		/// Same pattern as the item-list page: name from qdsName, then the QdsName attribute, then
		/// "XML:NewQPrescript". The QPrescript model takes the final name.
		/// </summary>
		private void CreateQPrescriptEditPage(XmlNode xn,string qdsName)
		{
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("XML:NewQPrescript");
				}
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				
				// Page
				QPrescriptPage qppage = new QPrescriptPage(designer,pageName);
				qppage.QPrescript = new RalreRix.QControls.QPrescript (xn);
				qppage.QPrescript.QdsName = pageName;

				this.pageNames.Add(pageName,qppage);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(qppage);
				this.tabControl1.SelectedTab = qppage;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForQPrescriptPage(qppage);
			}
		}
		/// <summary>
		/// Same pattern, with "XML:NewQKey" as the default name and a QKey model built from the
		/// node.
		/// </summary>
		private void CreateQKeyEditPage(XmlNode xn,string qdsName)
		{
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("XML:NewQKey");
				}
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				
				// Page
				QKeyPage qpage = new QKeyPage(designer,pageName);
				qpage.QKey= new RalreRix.QControls.QKey (xn);
				qpage.QKey.QdsName = pageName;

				this.pageNames.Add(pageName,qpage);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(qpage);
				this.tabControl1.SelectedTab = qpage;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForQKeyPage(qpage);
			}
		}
		/// <summary>
		/// Same pattern, with "XML:TableHeader" as the default name; the header list built from the
		/// node is the page's model.
		/// </summary>
		private void CreateTableHeaderEditPage(XmlNode xn,string qdsName)
		{
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("XML:TableHeader");
				}
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				
				// Page
				TableHeaderPage thp = new TableHeaderPage(designer,pageName);
				thp.HeaderList = new CyveRio.DsgControls.TableHeaderList (xn);
				thp.HeaderList.QdsName = pageName;

				this.pageNames.Add(pageName,thp);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(thp);
				this.tabControl1.SelectedTab = thp;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForTableHeaderPage(thp);
			}
		}
		/// <summary>
		/// Same pattern, with "XML:ColorTable" as the default name and a ColorTable model built
		/// from the node.
		/// </summary>
		private void CreateColorTableEditPage(XmlNode xn,string qdsName)
		{
			if (xn != null)
			{
				string pageName=null;
				if (qdsName!=null && qdsName.Length>0) pageName = qdsName;
				else
				{
					try {pageName = xn.Attributes.GetNamedItem("QdsName").InnerXml;}
					catch {}
				}
				if (pageName == null) 
				{
					pageName=("XML:ColorTable");
				}
				if (pageName.IndexOf("XML:")==0&&pageName.IndexOf("XML:")==3)
				{
					pageName = "XML:"+pageName;
				}
				if (pageNames.ContainsKey(pageName))
				{
					pageName = Util.GetNewName(pageNames, pageName);
				}
				
				// Page
				ColorTablePage ctp = new ColorTablePage(designer,pageName);
				ctp.ColorTable = new RalreRix.QControls.ColorTable (xn);
				ctp.ColorTable.QdsName = pageName;

				this.pageNames.Add(pageName,ctp);
				this.tabControl1.PageGotFocus-=new System.EventHandler(this.PageGotFocus);
				this.tabControl1.TabPages.Add(ctp);
				this.tabControl1.SelectedTab = ctp;
				this.tabControl1.PageGotFocus+=new System.EventHandler(this.PageGotFocus);

				SetForColorTablePage(ctp);
			}
		}
		/// <summary>
		/// Dialog pages are the only kind that shows the toolbox and splitter and binds both the
		/// toolbox and the properties view to the page's designer host.
		/// </summary>
		private void SetForDlgEditPage(Control actPage)
		{
			DlgEditPage dp = actPage as DlgEditPage;
			designer.ViewToolbox.Visible = true;
			designer.Splitter1.Visible = true;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Enabled = true;
			designer.ViewToolbox.Host = dp.Host;
			designer.ViewProperties.Host = dp.Host;

			// Code view and language view hide the Tools bar and use their own toolbar; only
			// design view shows the dialog toolbar together with the language strip.
			if (dp.Code)
			{
				designer.Tools.Visible = false;
				this.SetToolbar("tbXmlEdit");
			}
			else if (dp.Lng)
			{
				designer.Tools.Visible = false;
				this.SetToolbar("tbLngEdit");
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbDlgDesign");
				ArrayList al = new ArrayList();
				al.Add("tsLanguage");
				this.SetToolStrip(al);
			}
		}
		/// <summary>
		/// Non-dialog pages hide the toolbox and splitter, clear and disable the properties combo
		/// box, and show the page's model directly in the property grid.
		/// </summary>
		private void SetForDpiEditPage(Control actPage)
		{
			DpiEditPage dpiPage = actPage as DpiEditPage;

			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.PropertyGrid.SelectedObject = dpiPage.DialogInfo;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;

			this.SelectedObjectText = dpiPage.DialogInfo.QdsName;

			if (dpiPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbDlgDesign");
			}
		}
		/// <summary>
		/// The item-list model goes into the property grid, and its name goes into the header
		/// label.
		/// </summary>
		private void SetForItemListPage(Control actPage)
		{
			ItemListPage itemListPage = actPage as ItemListPage;

			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;
			designer.ViewProperties.PropertyGrid.SelectedObject = itemListPage.ItemList;
			this.SelectedObjectText = itemListPage.ItemList.QdsName;

			if (itemListPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbItemListDesign");
			}
		}
		/// <summary>
		/// The property grid shows all objects currently selected in the SVG design panel; code
		/// view switches to the SVG text toolbar.
		/// </summary>
		private void SetForSvgEditPage(Control actPage)
		{
			SvgEditPage svgPage = actPage as SvgEditPage;
			designer.Tools.Visible = true;
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;
			// SelectedObjects takes an array, so a multiple selection in the panel is edited
			// together in the grid.
			designer.ViewProperties.PropertyGrid.SelectedObjects = svgPage.DesignPanel.SelectedObjects;
			this.SelectedObjectText = svgPage.DesignPanel.DesignSvgObject.QdsName;

			if (svgPage.Code)
			{
				designer.Tools.Visible = false;
				this.SetToolbar("tbSvgEdit");
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbSvgDesign");
			}
		}
		/// <summary>
		/// The grid edits the page's pure XML document object, and the header shows that object's
		/// QdsName.
		/// </summary>
		private void SetForExtXmlEditPage(Control actPage)
		{
			ExtXmlEditPage extXmlPage = actPage as ExtXmlEditPage;
			
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;

			designer.ViewProperties.PropertyGrid.SelectedObject = extXmlPage.PureXmlDoc;
			this.SelectedObjectText = extXmlPage.PureXmlDoc.QdsName;
			if (extXmlPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbExtXmlEdit");
			}
		}
		/// <summary>
		/// Reads its model through GetQPrescript on the page; design view reuses the item-list
		/// toolbar and also shows the language strip.
		/// </summary>
		private void SetForQPrescriptPage(Control actPage)
		{
			QPrescriptPage qppPage = actPage as QPrescriptPage;
			
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;

			RalreRix.QControls.QPrescript qpp = qppPage.GetQPrescript();
			designer.ViewProperties.PropertyGrid.SelectedObject = qpp;
			this.SelectedObjectText = qpp.QdsName;
			if (qppPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbItemListDesign");
				ArrayList al = new ArrayList();
				al.Add("tsLanguage");
				this.SetToolStrip(al);
			}
		}
		/// <summary>
		/// Reads its model through GetQKey; design view uses the same toolbar and language strip as
		/// the QPrescript page.
		/// </summary>
		private void SetForQKeyPage(Control actPage)
		{
			QKeyPage qkPage = actPage as QKeyPage;
			
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;
			RalreRix.QControls.QKey qk = qkPage.GetQKey();
			designer.ViewProperties.PropertyGrid.SelectedObject = qk;
			this.SelectedObjectText = qk.QdsName;
			if (qkPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbItemListDesign");
				ArrayList al = new ArrayList();
				al.Add("tsLanguage");
				this.SetToolStrip(al);
			}
		}
		/// <summary>
		/// Design view shows the table-header toolbar; code view falls back to the plain XML
		/// toolbar.
		/// </summary>
		private void SetForTableHeaderPage(Control actPage)
		{
			TableHeaderPage thPage = actPage as TableHeaderPage;
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;
			designer.ViewProperties.PropertyGrid.SelectedObject = thPage.HeaderList;
			this.SelectedObjectText = thPage.HeaderList.QdsName;

			if (thPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbTableHeaderEdit");
			}
		}
		/// <summary>
		/// Design view shows the color-table toolbar; code view falls back to the plain XML
		/// toolbar.
		/// </summary>
		private void SetForColorTablePage(Control actPage)
		{
			ColorTablePage ctPage = actPage as ColorTablePage;
			designer.ViewToolbox.Visible = false;
			designer.Splitter1.Visible = false;
			designer.ViewProperties.Visible = true;
			designer.ViewProperties.ComboBox.Text = "";
			designer.ViewProperties.ComboBox.Enabled = false;
			designer.ViewProperties.PropertyGrid.SelectedObject = ctPage.ColorTable;
			
			this.SelectedObjectText = ctPage.ColorTable.QdsName;

			if (ctPage.Code)
			{
				this.SetToolbar("tbXmlEdit");
				designer.Tools.Visible = false;
			}
			else
			{
				designer.Tools.Visible = true;
				this.SetToolbar("tbColorTableEdit");
			}
		}
		/// <summary>
		/// Attached to each dialog host's selection service in CreateDlgEditPage.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			designer.FocusInOnPage();
		}

		/// <summary>
		/// Shows every ToolBar child whose Name is in the list and hides all others; an empty list
		/// hides them all.
		/// </summary>
		public void SetToolbar(ArrayList toolbarnames)
		{
			foreach (Control ctrl in this.Controls)
			{
				ToolBar tb = ctrl as ToolBar;
				if (tb!=null)
				{
					if (toolbarnames.Contains(tb.Name))
						tb.Visible = true;
					else 
						tb.Visible = false;
				}
			}
		}
		/// <summary>
		/// Shows only the ToolBar whose Name equals the argument; SetToolbar("") hides every
		/// toolbar that has a non-empty name.
		/// </summary>
		public void SetToolbar(string toolbarname)
		{
			foreach (Control ctrl in this.Controls)
			{
				ToolBar tb = ctrl as ToolBar;
				if (tb!=null)
				{
					if (toolbarname==tb.Name)
						tb.Visible = true;
					else 
						tb.Visible = false;
				}
			}
		}

		/// <summary>
		/// Like the list overload of SetToolbar, but it acts only on ToolStrip children such as the
		/// language strip.
		/// </summary>
		public void SetToolStrip(ArrayList toolstripnames)
		{
			foreach (Control ctrl in this.Controls)
			{
				ToolStrip toolstrip = ctrl as ToolStrip;
				if (toolstrip!=null)
				{
					if (toolstripnames.Contains(toolstrip.Name))
						toolstrip.Visible = true;
					else 
						toolstrip.Visible = false;
				}
			}
		}

		#endregion

		#region tab events
		/// <summary>
		/// Called when the user switches tabs; it picks the SetFor* method by the exact runtime
		/// type of the selected tab.
		/// </summary>
		protected void PageGotFocus(object sender, EventArgs e)
		{
			Control ctrl = this.tabControl1.SelectedTab;

			if (ctrl.GetType() == typeof(DlgEditPage))
			{
				DlgEditPage dp = ctrl as DlgEditPage;

				SetForDlgEditPage(dp);
				dp.UpdateLanguage(Util.ActiveLng);

				// Hands the page's current selection back to its own selection service after the
				// toolbox and properties view have been bound to this host.
				if (dp.Host != null)
				{
					IServiceProvider sp = dp.Host;
					ISelectionService sel = (ISelectionService)sp.GetService(typeof(ISelectionService));
					ICollection objs = sel.GetSelectedComponents();
					sel.SetSelectedComponents(objs, SelectionTypes.Click);
				}
			}
			else if (ctrl.GetType() == typeof(ItemListPage))
			{
				SetForItemListPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(DpiEditPage))
			{
				SetForDpiEditPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(SvgEditPage))
			{
				SetForSvgEditPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(ExtXmlEditPage))
			{
				SetForExtXmlEditPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(QPrescriptPage))
			{
				SetForQPrescriptPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(QKeyPage))
			{
				SetForQKeyPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(TableHeaderPage))
			{
				SetForTableHeaderPage(ctrl);
			}
			else if (ctrl.GetType() == typeof(ColorTablePage))
			{
				SetForColorTablePage(ctrl);
			}
			else
			{
				// An unknown page type leaves no toolbar visible.
				SetToolbar("");
			}
		}
		/// <summary>
		/// Close-button handler. It asks about unsaved changes, saves through the designer when the
		/// user answers Yes, and then removes the selected tab.
		/// </summary>
		protected void RemovePage(object sender, EventArgs e)
		{
			object ctrl = this.tabControl1.SelectedTab;
			if (ctrl != null)
			{
				// Fragen ob gespeichert werden soll?
				IEditPage iep = ctrl as IEditPage;
				// Close returns false only on Yes, so SaveOne runs before the page goes away.
				if (!this.Close(iep)) designer.SaveOne();
				SetToolbar("");
				designer.Tools.Visible = false;
				if (ctrl.GetType() == typeof(DlgEditPage))
				{
					DlgEditPage dp = ctrl as DlgEditPage;
					// A dialog page is removed only when DestroyDesigner returns true; otherwise
					// the tab and its filter stay.
					bool removePage = dp.DestroyDesigner();
					if (removePage)
					{
						RemoveFilter(dp);
						// The tab title is used as the key here, which is why the factories keep
						// the page name and the title equal.
						this.pageNames.Remove(this.tabControl1.SelectedTab.Title);
						this.tabControl1.TabPages.Remove(this.tabControl1.SelectedTab);
					}
				}
				else
				{
					// Other page kinds remove their name only if it is present, then remove the
					// tab.
					if (pageNames.Contains(this.tabControl1.SelectedTab.Title))
					{
						this.pageNames.Remove(this.tabControl1.SelectedTab.Title);
					}
					this.tabControl1.TabPages.Remove(this.tabControl1.SelectedTab);
				}
			}
		}

		/// <summary>
		/// Unregisters and forgets the message filter stored for the page; a page without a stored
		/// filter is left unchanged.
		/// </summary>
		private void RemoveFilter(object page)
		{
			IMessageFilter f = filters[page] as IMessageFilter;
			if (f != null)
			{
				Application.RemoveMessageFilter(f);
				filters.Remove(page);
			}
		}

		private void tabControl1_PopupMenuDisplay( object sender, CancelEventArgs e )
		{
			if( tabControl1.TabPages.Count == 0 )
				e.Cancel = true;
		}

		/// <summary>
		/// Closes the selected tab without asking to save; a dialog page also loses its message
		/// filter and its pageNames entry.
		/// </summary>
		private void cmcClose_Click( object sender, EventArgs e )
		{
			object ctrl = this.tabControl1.SelectedTab;
			if (ctrl != null)
			{
				if (ctrl.GetType() == typeof(DlgEditPage))
				{
					RemoveFilter(ctrl);
					this.pageNames.Remove(this.tabControl1.SelectedTab.Title);
					this.tabControl1.TabPages.Remove(this.tabControl1.SelectedTab);

				}
				else
				{
					this.tabControl1.TabPages.Remove(this.tabControl1.SelectedTab);
				}
			}
			designer.Tools.Visible = false;
			SetToolbar("");
		}
		/// <summary>
		/// Drops every tab, every page name and every registered keystroke filter, then hides the
		/// Tools bar and all toolbars.
		/// </summary>
		private void cmcCloseAll_Click( object sender, EventArgs e )
		{
			this.tabControl1.TabPages.Clear();
			this.pageNames.Clear();
			foreach (IMessageFilter f in filters.Values)
				Application.RemoveMessageFilter(f);
			filters.Clear();
			designer.Tools.Visible = false;
			SetToolbar("");
		}
		#endregion

		#region drag and drop

		/// <summary>
		/// Allows copy or move as soon as at least one dragged name passes IsValid; otherwise the
		/// drop is refused.
		/// </summary>
		private void tabControl1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] dbNames = GSys.StringFromDataObject(e.Data);
			bool valid = false;
			for (int i=0;i<dbNames.Length;i++)
			{
				valid |= IsValid(dbNames[i]);
			}
			e.Effect = valid ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Once at least one dropped name is valid, every dropped name is loaded from the databases
		/// and opened through CreatePage, and the page name comes from
		/// StringHelper.QdsObjTypAndObjName.
		/// </summary>
		private void tabControl1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Namen aus DataObject
			string[] dbNames = GSys.StringFromDataObject(e.Data);
			bool valid = false;
			for (int i=0;i<dbNames.Length;i++)
			{
				valid |= IsValid(dbNames[i]);
			}
				if (valid)
				{
				for (int i=0;i<dbNames.Length;i++)
				{
					// XmlDocument besorgen:
					string xmlSys = Designer.DatabaseManager.LoadSysStringFromDBs(dbNames[i]);
					// Page erstellen
					CreatePage(xmlSys,StringHelper.QdsObjTypAndObjName(dbNames[i]));


				}
				// Runs once after all dropped pages have been created.
				designer.FocusInOnPage();
			}
		}
		/// <summary>
		/// A name is accepted when it contains "DLP:", "XML:", "DPI:" or "SVG:" anywhere and is
		/// longer than four characters, so "XML:" alone is rejected while "XML:A" is accepted; null
		/// is rejected.
		/// </summary>
		private bool IsValid(string dbStr)
		{
			if (dbStr!=null)
			{
				if (dbStr.IndexOf("DLP:")> -1 ||dbStr.IndexOf("XML:")> -1||dbStr.IndexOf("DPI:")> -1||dbStr.IndexOf("SVG:")> -1)
				{
					if (dbStr.Length>4) return true;
				}
			}
			return false;
		}
		#endregion

  }
}
