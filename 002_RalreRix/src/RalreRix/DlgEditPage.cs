/*
 * Hosts one dialog in a tab page with three views that fill the page: a forms designer surface, an
 * XML code editor and a language editor, switched by toolbar button tags. The designer host
 * assigned through Host holds the dialog. GetXml serializes the host's loader objects under a Root
 * element, and the code and language views are filled from that XML. Going back to design takes
 * the edited XML, unloads the host and reloads it from that XML, then reattaches its view. A dirty
 * flag is fed by the loader, the open editor and the property grid, and shows as a trailing
 * asterisk on the tab title.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Xsl;
using CyveRio.MagicLibrary.Controls;
using RalreRix.Editors;
using RalreRix.QControls;
using RalreRix.QControls.Dialog;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
   public class DlgEditPage : CyveRio.MagicLibrary.Controls.TabPage, IEditPage
   {
      /// <summary>
      /// Raised by the Dirty setter only when the value actually flips, so each listener sees one
      /// call per transition.
      /// </summary>
      public delegate void DirtyChangeHandler(bool dirty);
      public event DirtyChangeHandler DirtyChanged;
      private void OnDirtyChanged(bool d)
      {
         if (DirtyChanged != null) DirtyChanged(d);
      }
      
      #region Initialise
      /// <summary>
      /// The host is not created here: it must be assigned through Host before GetXml, GetQdsName,
      /// ShowDesign or the designer verbs are used.
      /// </summary>
      public DlgEditPage(Designer d, string name) : base(name)
      {
         designer = d;
         // Both subscriptions made here are removed in Dispose; the language one is a static
         // event, so without that it would keep referencing this page after it closes.
         designer.ViewProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);
         
         // DESIGN PANEL
         designPanel = new System.Windows.Forms.Panel();
         designPanel.Dock = DockStyle.Fill;
         designPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
         designPanel.BorderStyle = BorderStyle.None;
			// The design panel is added first; the two editors start hidden and are brought in
			// front of it only when their view is opened.
			this.Controls.Add(designPanel);

         // CODE EDITOR
         codeEditor = new CodeEditor("dlg");
         codeEditor.Visible = false;
         codeEditor.Dock = DockStyle.Fill;
         codeEditor.BorderStyle = BorderStyle.None;
         codeEditor.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular);
         this.Controls.Add(codeEditor);

         // LNG EDITOR
         lngEditor = new LanguageEditor(this);
         lngEditor.Visible = false;
         lngEditor.Dock = DockStyle.Fill;
         lngEditor.BorderStyle = BorderStyle.None;
         this.Controls.Add(lngEditor);
         // Language switches made anywhere through Util are pushed into this page's components.
         Util.ActiveLngChanged += new Util.ActiveLngHandler(Util_ActiveLngChanged);
      }
      /// <summary>
      /// Removing handlers with new delegate instances works because delegate equality compares
      /// target and method. _disposing is set before the host is disposed, so selection and
      /// component-change events raised while the host tears down are ignored by the handlers.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         designer.ViewProperties.PropertyValueChanged -= new PropertyValueChangedEventHandler(ViewProperties_PropertyValueChanged);
         Util.ActiveLngChanged -= new Util.ActiveLngHandler(Util_ActiveLngChanged);
         base.Dispose (disposing);
         _disposing = true;
         if (host != null) { host.Dispose(); host = null; }
      }
      private void Util_ActiveLngChanged(string lng)
      {
         UpdateLanguage(lng);
      }
      #endregion

      #region Fields and Properties
      /// <summary>
      /// Null until Host is assigned, and null again after DestroyDesigner or Dispose.
      /// </summary>
      DefaultDesignerHost host;
      System.Windows.Forms.Panel designPanel;
      CodeEditor codeEditor;
      LanguageEditor lngEditor;
      Designer designer;
      bool _disposing;
      // The view shown: an editor's Visible reads false while the page's container is hidden.
      bool code, lng;
      #endregion 
      
      #region Properties 
      /// <summary>
      /// Returns the host itself as the service container, so it is null while no host is set.
      /// </summary>
      public IServiceContainer serviceContainer
      {
         get { return host; }
      }
      public DefaultDesignerHost Host
      {
         get { return host; }
         // Forwards the loader's dirtiness, docks the host's view into the design panel, hooks
         // selection and component changes, and registers the designer verbs.
         set
         {
            this.host = value;
            this.host.Loader.DirtyChanged += new DefaultDesignerLoader.DirtyChangeHandler(DirtyHasChanged);
            
            this.host.View.Dock = DockStyle.Fill;
            this.host.View.Visible = true;
            this.designPanel.Controls.Add(this.host.View);
 
            // The selection service is used without a null check, so the host must provide one;
            // the change and menu services are optional.
            ISelectionService selectionService = this.serviceContainer.GetService(typeof(ISelectionService)) as ISelectionService;
            selectionService.SelectionChanged += new System.EventHandler(OnSelectionChanged);
      
            IComponentChangeService changeService = this.serviceContainer.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (changeService != null) 
               changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);

            IMenuCommandService menuCommandService = this.serviceContainer.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            // Each verb opens EditProcInst on the root component with its own ProcInstTyp value.
            if (menuCommandService != null)
            {
               menuCommandService.AddVerb(new DesignerVerb("InitialProcInst", new EventHandler(OnInitialProcInst), 
                  new CommandID(new Guid("00000000000000000000000000000001"), 1)));
               menuCommandService.AddVerb(new DesignerVerb("ProcInst", new EventHandler(OnProcInst), 
                  new CommandID(new Guid("00000000000000000000000000000002"), 2)));
               menuCommandService.AddVerb(new DesignerVerb("VerifyProcInst", new EventHandler(OnVerifyProcInst), 
                  new CommandID(new Guid("00000000000000000000000000000003"), 3)));
               menuCommandService.AddVerb(new DesignerVerb("ExitProcInst", new EventHandler(OnExitProcInst), 
                  new CommandID(new Guid("00000000000000000000000000000003"), 4)));
            }
         }
      }
      /// <summary>
      /// The design panel is cleared before the host is disposed, so the host's view is detached
      /// first; the method returns true in both branches.
      /// </summary>
      public bool DestroyDesigner()
      {
         if (host.Loader != null) 
         { 
            designPanel.Controls.Clear();
            host.Dispose();
            host = null;
            return true;
         }
         return true;
      }
      public System.Windows.Forms.Panel DesignPanel
      {
         get { return designPanel; }
         // Assignments are ignored; the panel is the one created in the constructor.
         set {}
      }
      public Designer Designer { get { return designer; } }
      #endregion 

      #region IEditPage
      bool dirty = false;
      public bool Dirty
      {
         get { return dirty; }
         // OnDirtyChanged fires only on a change, but SetTitle runs on every assignment, so
         // setting the same value still brings the title in line with the flag.
         set 
         { 
            if (dirty != value)
            {
               dirty = value;
               OnDirtyChanged(dirty);
            }
            SetTitle(dirty);
         }
      }

      /// <summary>
      /// If the code or language view is open, ShowDesign first reloads the host from that editor,
      /// so the result includes the edited text. Each loader object is then deep-imported under a
      /// new Root element; two objects give Root with two children, and a null list gives an empty
      /// Root.
      /// </summary>
      public XmlDocument GetXml()
      {
         if (code || lng)
            ShowDesign();

         XmlDocument xmlDoc = new XmlDocument();
         xmlDoc.AppendChild(xmlDoc.CreateElement("Root"));
         XmlNodeList nl = Host.Loader.GetAllObjects();
         if (nl != null)
         {
            foreach (XmlNode n in nl)
            {
               XmlNode i = xmlDoc.ImportNode(n, true);
               xmlDoc.DocumentElement.AppendChild(i);
            }
         }
         return xmlDoc;
      }
      /// <summary>
      /// Requires a host whose root component is a Dialog.
      /// </summary>
      public string GetQdsName() 
      {
         Dialog d = this.host.RootComponent as Dialog;
         return d.QdsName; 
      }

      /// <summary>
      /// Services are looked up on the page passed in, which must be a DlgEditPage with a non-null
      /// button Tag, while the code, language and design cases act on this page.
      /// </summary>
      public void ToolbarButtonClicked(Object sender, ToolBarButtonClickEventArgs e, IEditPage page)
      {
         DlgEditPage dlgPage = page as DlgEditPage;
         ToolBarButton button = e.Button;
         IMenuCommandService menuCommandService = null;
         DesignerOptionService designerOptionService = null;
         if (dlgPage.Host != null)
         {
            menuCommandService = ((IServiceProvider)dlgPage.Host).GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            designerOptionService = ((IServiceProvider)dlgPage.Host).GetService(typeof(DesignerOptionService)) as DesignerOptionService;
         }
         switch(button.Tag.ToString())
         {
            case "tbbCut":
               // Standard commands go through the menu service's GlobalInvoke and are skipped when
               // there is no host or no menu service.
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.Cut);
               break;
            case "tbbCopy":
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.Copy);
               break;
            case "tbbPaste":
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.Paste);
               break;
            case "tbbDelete":
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.Delete);
               break;
            case "tbbGrid":
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.ShowGrid);
               break;
            case "tbbSnap":
               if (menuCommandService == null) break;
               menuCommandService.GlobalInvoke(StandardCommands.SnapToGrid);
               break;
            case "tbbComment":
               codeEditor.CommentSelection(true);
               break;
            case "tbbUncomment":
               codeEditor.CommentSelection(false);
               break;	
			   case "tbbCode":
               ShowCode();
               break;
				case "tbbLng":
               ShowLngEditor();
					break;
				case "tbbDesign":
					ShowDesign();
					break;
				case "tbbLayoutMode":
               // Reads the current layout options from the designer option service, then hides and
               // shows the design panel again so it is laid out and painted anew.
               if (designerOptionService == null) break;
               PropertyDescriptor prop = designerOptionService.Options.Properties["UseSnapLines"];
               bool useSnapLines = (bool)prop.GetValue(null);

               prop = designerOptionService.Options.Properties["ShowGrid"];
               bool showGrid = (bool)prop.GetValue(null);
                  
               prop = designerOptionService.Options.Properties["SnapToGrid"];
               bool snapToGrid = (bool)prop.GetValue(null);

               prop = designerOptionService.Options.Properties["GridSize"];
               System.Drawing.Size gridSize = (System.Drawing.Size)prop.GetValue(null); 
					
               designPanel.Visible = false;
               designPanel.Visible = true;
					break;
         }
      }
      public bool Code { get { return code; } }
      public bool Lng { get { return lng; } }
      /// <summary>
      /// Sets the title to the dialog's QdsName, then adds or removes one trailing asterisk:
      /// QdsName "Main" gives "Main*" when dirty and "Main" when clean. Nothing changes without a
      /// host or a Dialog root.
      /// </summary>
      public void SetTitle(bool dirty)
      {
         if (host != null)
         {
            Dialog d = this.host.RootComponent as Dialog;
            if (d != null)
            {
               Title = d.QdsName;
               if (dirty && !this.Title.EndsWith("*")) { Title += "*"; }
               if (!dirty && this.Title.EndsWith("*")) { Title = Title.Substring(0, Title.Length - 1); }
            }
         }
      }
      # endregion

      /// <summary>
      /// GetXml runs before code is set, so it serializes the design directly instead of going back
      /// through ShowDesign.
      /// </summary>
      void ShowCode()
      {
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
         designer.Tools.Visible = false;
         StringWriter sw = new StringWriter();
         this.GetXml().Save(sw);
         codeEditor.Text = "";
         codeEditor.Text = sw.ToString();
         sw.Close();
         // This subscription is removed in ShowDesign when the code view is closed.
         codeEditor.DirtyChanged += new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
         codeEditor.Visible = true;
         code = true;
         codeEditor.BringToFront();
         // Switches the shared toolbar to the XML editing buttons while the code view is shown.
         designer.ViewDesign.SetToolbar("tbXmlEdit");
         this.Cursor = Util.RestoreCursor();
      }

      /// <summary>
      /// Hands the language editor the current XML; like ShowCode, it calls GetXml before setting
      /// its flag so the design is serialized directly.
      /// </summary>
      void ShowLngEditor()
      {
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
         designer.Tools.Visible = false;
         lngEditor.Xml = this.GetXml();
         lngEditor.DirtyChanged += new LanguageEditor.DirtyChangeHandler(DirtyHasChanged);
         lngEditor.Visible = true;
         lng = true;
         lngEditor.BringToFront();
         designer.ViewDesign.SetToolbar("tbLngEdit");
         this.Cursor = Util.RestoreCursor();
      }
      
      /// <summary>
      /// Takes the XML from whichever editor is open, hides that editor and clears its flag, then
      /// reloads the host from the XML and reattaches its view.
      /// </summary>
      void ShowDesign()
      {
         Util.BackupCursor(System.Windows.Forms.Cursors.WaitCursor);
			XmlDocument xmlDoc = new XmlDocument();
			// No external resources, such as a DTD, are resolved while the edited text loads.
			xmlDoc.XmlResolver = null;
			try
			{
				if (code) 
				{
					// If the text is not well-formed, Load throws before any flag is cleared, so
					// the code view stays open with code still true and the exception is caught
					// below.
					xmlDoc.Load(new StringReader(codeEditor.Text));
					designer.Tools.Visible = true;
               codeEditor.DirtyChanged -= new CodeEditor.DirtyChangeHandler(DirtyHasChanged);
               codeEditor.Visible = false;
               code = false;
            }
				else if (lng)
				{
					xmlDoc = lngEditor.Xml;
					designer.Tools.Visible = true;
               lngEditor.DirtyChanged -= new LanguageEditor.DirtyChangeHandler(DirtyHasChanged);
               lngEditor.Visible = false;
               lng = false;
				}
				designer.ViewProperties.PropertyGrid.Refresh();
            designer.ViewDesign.SetToolbar("tbDlgDesign");
            // The loader's dirty handler is detached while unloading and loading, so changes
            // raised by the reload are not forwarded to Dirty.
            host.Loader.DirtyChanged -= new DefaultDesignerLoader.DirtyChangeHandler(DirtyHasChanged);
            host.UnloadDocument();
            host.Loader.XmlQds = xmlDoc;
            host.StartAndLoad();
            host.Loader.DirtyChanged += new DefaultDesignerLoader.DirtyChangeHandler(DirtyHasChanged);

            host.View.Dock = DockStyle.Fill;
            host.View.Visible = true;
            // Clearing the panel before adding the view leaves only the reloaded host's view in
            // it.
            designPanel.Controls.Clear();
            designPanel.Controls.Add(host.View);
					
				SetTitle(dirty);
            // The reloaded components have to be given the active language again.
            UpdateLanguage(Util.ActiveLng);
				designPanel.Refresh();
			}
         catch {}
         this.Cursor = Util.RestoreCursor();
      }

      /// <summary>
      /// Passes the language to each host component that implements IDialog; other components are
      /// skipped, and nothing happens without a host.
      /// </summary>
      public void UpdateLanguage(string lng)
      {
         if (host != null)
         {
            foreach (IComponent comp in host.Container.Components)
            {
               UpdateLanguage(lng, comp);
            }
         }
      }
      private void UpdateLanguage(string lng, IComponent comp)
      {
         IDialog ic = comp as IDialog;
         if (ic != null) ic.UpdateLang(lng);
      }
      /// <summary>
      /// Shows the primary selection in the ViewDesign two parents up as "name (TypeName)", for
      /// example "button1 (Button)", or an empty string when nothing is selected, then applies the
      /// active language to that component.
      /// </summary>
      private void OnSelectionChanged(object sender, System.EventArgs e) 
      {
         if (!_disposing)
         {
            IServiceProvider serviceProvider = this.host;
            ISelectionService selectionService = (ISelectionService)serviceProvider.GetService(typeof(ISelectionService));
            // Requires the page to sit directly in a control whose parent is a ViewDesign, or vd
            // is null.
            ViewDesign vd = this.Parent.Parent as ViewDesign;
            if (selectionService.PrimarySelection == null)
            {
               vd.SelectedObjectText = "";
               return;
            }      
            IComponent component = (IComponent)selectionService.PrimarySelection;
            vd.SelectedObjectText = component.Site.Name + " (" + component.GetType().Name + ")";
            UpdateLanguage(Util.ActiveLng, component);
         }   
      }
      /// <summary>
      /// Clears the selection and sets it back to the same components, so SelectionChanged fires
      /// again and OnSelectionChanged refreshes for the changed component.
      /// </summary>
      private void OnComponentChanged(object sender, ComponentChangedEventArgs ce) 
      { 
         if (!_disposing)
         {
            IServiceProvider serviceProvider = this.host;
            ISelectionService selectionService = (ISelectionService)serviceProvider.GetService(typeof(ISelectionService));
            System.Collections.ICollection selectedCollection = null;
            if (selectionService != null)
            {
               selectedCollection = selectionService.GetSelectedComponents();
               selectionService.SetSelectedComponents(null);
               selectionService.SetSelectedComponents(selectedCollection);
            }
         }
      }

      /// <summary>
      /// Opens the editor through the host's IUIService; nothing happens when the host does not
      /// provide that service.
      /// </summary>
      private void OnProcInst(object o, EventArgs e) 
      {
         System.Windows.Forms.Design.IUIService uis = ((IServiceProvider) host).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
         if (uis != null)
         {
            EditProcInst epi = new EditProcInst(host.RootComponent, ProcInstTyp.ProcInst);
            uis.ShowDialog(epi);
         }
      }
      private void OnInitialProcInst(object o, EventArgs e) 
      {
         System.Windows.Forms.Design.IUIService uis = ((System.IServiceProvider) host).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
         if (uis != null)
         {
            EditProcInst epi = new EditProcInst(host.RootComponent, ProcInstTyp.InitialProcInst);
            uis.ShowDialog(epi);
         }
      }   
      private void OnVerifyProcInst(object o, EventArgs e) 
      {
         System.Windows.Forms.Design.IUIService uis = ((System.IServiceProvider) host).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
         if (uis != null)
         {
            EditProcInst epi = new EditProcInst(host.RootComponent, ProcInstTyp.VerifyProcInst);
            uis.ShowDialog(epi);
         }
      }   
      private void OnExitProcInst(object o, EventArgs e) 
      {
         System.Windows.Forms.Design.IUIService uis = ((System.IServiceProvider) host).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
         if (uis != null)
         {
            EditProcInst epi = new EditProcInst(host.RootComponent, ProcInstTyp.ExitProcInst);
            uis.ShowDialog(epi);
         }
      }
      
      // HELPERS
      private void DirtyHasChanged(bool d) { Dirty = d; }
      /// <summary>
      /// Any edit in the property grid marks the page dirty and reapplies the active language to
      /// every IDialog component.
      /// </summary>
      void ViewProperties_PropertyValueChanged(object sender, System.EventArgs e) 
      { 
         Dirty = true;
         UpdateLanguage(Util.ActiveLng);
      }
   }
}
