/*
 * Wraps a DesignSurface behind one IDesignerHost object that outlives reloads. StartAndLoad
 * creates a fresh surface, registers the host's menu-command, option, UI and serialization
 * services on it, points the long-lived selection and change proxies at the surface's own
 * services, and loads through the loader. UnloadDocument flushes the loader and disposes the
 * surface. GetService answers the proxy and host services itself, then checks its own container,
 * then the current surface. The helper classes provide copy and paste through XML text, keyboard
 * shortcuts routed to menu commands, event binding without code, type lookup over loaded
 * assemblies, and a resource writer that only writes to memory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace RalreRix
{
	/// <summary>
	/// Host of one dialog design: a DesignSurface loaded by the DefaultDesignerLoader from
	/// Loader.XmlQds. UnloadDocument and StartAndLoad build a new surface; the selection and
	/// component-change services handed out stay the same objects across reloads and pass on the
	/// events of the current surface. The host adds a menu command service, a UI service for the
	/// designers' dialogs and its own designer options (Mono's Windows Forms options service is not
	/// implemented).
	/// </summary>
	public class DefaultDesignerHost : IDesignerHost, IServiceContainer, IServiceProvider, IDisposable
	{
		/// <summary>
		/// Parent of the host's own service container and of every surface that StartAndLoad
		/// builds.
		/// </summary>
		private ServiceContainer parent;
		private HostSurface surface;
		/// <summary>
		/// The current surface's own designer host. Most IDesignerHost members forward to it and
		/// return null or false while no surface is loaded.
		/// </summary>
		private IDesignerHost inner;
		private DefaultDesignerLoader loader = new DefaultDesignerLoader();
		private Control view;
		private ServiceContainer services;
		private MenuCommandService menuCommandService;
		/// <summary>
		/// These three are created once and never replaced, so handlers attached to them keep
		/// getting events after a reload.
		/// </summary>
		private HostSelectionService selectionService = new HostSelectionService();
		private HostComponentChangeService changeService = new HostComponentChangeService();
		private HostDesignerOptionService optionService = new HostDesignerOptionService();
		private HostUIService uiService;
		/// <summary>
		/// Settable from outside; InTransaction reads it as true above zero, and the top of the
		/// stack below is TransactionDescription.
		/// </summary>
		private int transactionCount;
		private Stack transactionDescriptions = new Stack();

		public event EventHandler Activated;
		public event EventHandler Deactivated;
		public event EventHandler LoadComplete;
		public event DesignerTransactionCloseEventHandler TransactionClosed;
		public event DesignerTransactionCloseEventHandler TransactionClosing;
		public event EventHandler TransactionOpened;
		public event EventHandler TransactionOpening;

		public DefaultDesignerHost(ServiceContainer parent)
		{
			this.parent = parent;
			// Services added through AddService go here rather than to a surface, so they survive
			// reloads.
			services = new ServiceContainer(parent);
			// The UI service keeps the host so it can find the form that holds the current view.
			uiService = new HostUIService(this);
		}

		public DefaultDesignerLoader Loader
		{
			get { return loader; }
		}

		/// <summary>Builds a design surface and loads Loader.XmlQds (a new Dialog if null).</summary>
		public void StartAndLoad()
		{
			// Each call builds a new surface; the previous one is not disposed here, since
			// UnloadDocument does that.
			surface = new HostSurface(parent);
			inner = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			IServiceContainer sc = surface.Services;
			// The new MenuCommandService belongs to this load; verbs registered on the old one are
			// copied over so they stay available after a reload.
			MenuCommandService old = menuCommandService;
			menuCommandService = new MenuCommandService(this);
			if (old != null)
				foreach (DesignerVerb verb in old.Verbs) menuCommandService.AddVerb(verb);
			// Registered on the surface's own container, so the surface's designers find these
			// services without going through this host.
			sc.AddService(typeof(IMenuCommandService), menuCommandService);
			sc.AddService(typeof(DesignerOptionService), optionService);
			sc.AddService(typeof(System.Windows.Forms.Design.IUIService), uiService);
			sc.AddService(typeof(IDesignerSerializationService), new XmlDesignerSerializationService(this));
			// The proxies move to the new surface's services before loading, so selection and
			// change events raised during the load reach subscribers.
			selectionService.Inner = (ISelectionService)surface.GetService(typeof(ISelectionService));
			changeService.Inner = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
			surface.BeginLoad(loader);
			// A failed load throws its first recorded error, wrapping a non-exception entry in
			// InvalidOperationException, and LoadComplete is then not raised. Errors from a load
			// that still finished are ignored.
			if (!surface.IsLoaded && surface.LoadErrors != null)
				foreach (object err in surface.LoadErrors)
					throw err as Exception ?? new InvalidOperationException(err.ToString());
			// View is null if the surface's view is not a Control.
			view = surface.View as Control;
			if (LoadComplete != null) LoadComplete(this, EventArgs.Empty);
		}

		/// <summary>Keeps the current design in Loader.XmlQds and drops the surface.</summary>
		public void UnloadDocument()
		{
			if (surface == null) return;
			// Flush must run before Dispose, while the components still exist to be written.
			loader.Flush();
			selectionService.Inner = null;
			changeService.Inner = null;
			// The fields are cleared before disposal, so calls made during disposal see no
			// surface.
			HostSurface s = surface;
			surface = null;
			inner = null;
			view = null;
			s.Dispose();
		}

		public Control View
		{
			get { return view; }
		}

		/// <summary>The designed components by name.</summary>
		public Hashtable Sites
		{
			// Built fresh on each read and empty when no surface is loaded; unsited components are
			// left out.
			get
			{
				Hashtable h = new Hashtable();
				if (inner != null)
					foreach (IComponent c in inner.Container.Components)
						if (c.Site != null) h[c.Site.Name] = c.Site;
				return h;
			}
		}

		public int TransactionCount
		{
			get { return transactionCount; }
			set { transactionCount = value; }
		}

		public Stack TransactionDescriptions
		{
			get { return transactionDescriptions; }
		}

		internal void OnTransactionOpening(EventArgs e)
		{
			if (TransactionOpening != null) TransactionOpening(this, e);
		}

		internal void OnTransactionOpened(EventArgs e)
		{
			if (TransactionOpened != null) TransactionOpened(this, e);
		}

		internal void OnTransactionClosing(DesignerTransactionCloseEventArgs e)
		{
			if (TransactionClosing != null) TransactionClosing(this, e);
		}

		internal void OnTransactionClosed(DesignerTransactionCloseEventArgs e)
		{
			if (TransactionClosed != null) TransactionClosed(this, e);
		}

		#region IDesignerHost
		/// <summary>
		/// These forwarders return null or false while no surface is loaded.
		/// </summary>
		public IContainer Container
		{
			get { return inner != null ? inner.Container : null; }
		}

		public IComponent RootComponent
		{
			get { return inner != null ? inner.RootComponent : null; }
		}

		public string RootComponentClassName
		{
			get { return inner != null ? inner.RootComponentClassName : null; }
		}

		public bool Loading
		{
			get { return inner != null && inner.Loading; }
		}

		public bool InTransaction
		{
			get { return transactionCount > 0; }
		}

		public string TransactionDescription
		{
			// Top of the stack, so this is the description of the most recently pushed
			// transaction.
			get { return transactionDescriptions.Count > 0 ? (string)transactionDescriptions.Peek() : null; }
		}

		public void Activate()
		{
			if (inner != null) inner.Activate();
			if (Activated != null) Activated(this, EventArgs.Empty);
		}

		/// <summary>
		/// This requires a loaded surface, because it calls the inner host without a check, as
		/// DestroyComponent does.
		/// </summary>
		public IComponent CreateComponent(Type componentClass)
		{
			return inner.CreateComponent(componentClass);
		}

		public IComponent CreateComponent(Type componentClass, string name)
		{
			return inner.CreateComponent(componentClass, name);
		}

		public DesignerTransaction CreateTransaction()
		{
			return CreateTransaction(null);
		}

		public DesignerTransaction CreateTransaction(string description)
		{
			return new DefaultDesignerTransaction(this, description);
		}

		public void DestroyComponent(IComponent component)
		{
			inner.DestroyComponent(component);
		}

		public IDesigner GetDesigner(IComponent component)
		{
			return inner != null ? inner.GetDesigner(component) : null;
		}

		public Type GetType(string typeName)
		{
			// With no surface this falls back to Type.GetType, which resolves a name without an
			// assembly only in the calling assembly and the core library.
			return inner != null ? inner.GetType(typeName) : Type.GetType(typeName);
		}
		#endregion

		#region IServiceContainer
		public object GetService(Type serviceType)
		{
			// The proxies, the host itself and its UI and option services are answered first, so
			// callers get the long-lived objects rather than the surface's own instances. The menu
			// command service returned is the one from the latest load.
			if (serviceType == typeof(ISelectionService)) return selectionService;
			if (serviceType == typeof(IComponentChangeService)) return changeService;
			if (serviceType == typeof(IDesignerHost) || serviceType == typeof(IServiceContainer)) return this;
			if (serviceType == typeof(IMenuCommandService)) return menuCommandService;
			if (serviceType == typeof(DesignerOptionService)) return optionService;
			if (serviceType == typeof(System.Windows.Forms.Design.IUIService)) return uiService;
			// Next comes the host's container, which also falls back to the parent, and only then
			// the current surface.
			object o = services.GetService(serviceType);
			if (o == null && surface != null) o = surface.GetService(serviceType);
			return o;
		}

		/// <summary>
		/// All adds and removes act on the host's container only, never on a surface.
		/// </summary>
		public void AddService(Type serviceType, object serviceInstance)
		{
			services.AddService(serviceType, serviceInstance);
		}

		public void AddService(Type serviceType, object serviceInstance, bool promote)
		{
			services.AddService(serviceType, serviceInstance, promote);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			services.AddService(serviceType, callback);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			services.AddService(serviceType, callback, promote);
		}

		public void RemoveService(Type serviceType)
		{
			services.RemoveService(serviceType);
		}

		public void RemoveService(Type serviceType, bool promote)
		{
			services.RemoveService(serviceType, promote);
		}
		#endregion

		public void Dispose()
		{
			// No Flush happens here, unlike in UnloadDocument; the proxies are detached before the
			// surface is disposed.
			if (surface != null)
			{
				selectionService.Inner = null;
				changeService.Inner = null;
				surface.Dispose();
				surface = null;
				inner = null;
			}
			// Deactivated is raised on every Dispose, whether or not a surface was loaded.
			if (Deactivated != null) Deactivated(this, EventArgs.Empty);
		}
	}

	/// <summary>A design surface that lets the host add services to it.</summary>
	internal class HostSurface : DesignSurface
	{
		public HostSurface(IServiceProvider parent) : base(parent)
		{
		}

		public IServiceContainer Services
		{
			// Exposes DesignSurface's protected ServiceContainer so StartAndLoad can register
			// services on it.
			get { return ServiceContainer; }
		}
	}

	/// <summary>Selection service that passes on to the current surface's one.</summary>
	internal class HostSelectionService : ISelectionService
	{
		private ISelectionService inner;

		public event EventHandler SelectionChanged;
		public event EventHandler SelectionChanging;

		/// <summary>
		/// Moves both subscriptions from the old inner service to the new one. While inner is null,
		/// queries answer as an empty selection and sets do nothing.
		/// </summary>
		public ISelectionService Inner
		{
			set
			{
				if (inner != null)
				{
					inner.SelectionChanged -= OnChanged;
					inner.SelectionChanging -= OnChanging;
				}
				inner = value;
				if (inner != null)
				{
					inner.SelectionChanged += OnChanged;
					inner.SelectionChanging += OnChanging;
				}
			}
		}

		private void OnChanged(object sender, EventArgs e)
		{
			// Re-raised with the proxy as sender, so handlers see the same object across reloads.
			if (SelectionChanged != null) SelectionChanged(this, e);
		}

		private void OnChanging(object sender, EventArgs e)
		{
			if (SelectionChanging != null) SelectionChanging(this, e);
		}

		public object PrimarySelection
		{
			get { return inner != null ? inner.PrimarySelection : null; }
		}

		public int SelectionCount
		{
			get { return inner != null ? inner.SelectionCount : 0; }
		}

		public bool GetComponentSelected(object component)
		{
			return inner != null && inner.GetComponentSelected(component);
		}

		public ICollection GetSelectedComponents()
		{
			return inner != null ? inner.GetSelectedComponents() : new object[0];
		}

		public void SetSelectedComponents(ICollection components)
		{
			if (inner != null) inner.SetSelectedComponents(components);
		}

		public void SetSelectedComponents(ICollection components, SelectionTypes selectionType)
		{
			if (inner != null) inner.SetSelectedComponents(components, selectionType);
		}
	}

	/// <summary>Component-change service that passes on to the current surface's one.</summary>
	internal class HostComponentChangeService : IComponentChangeService
	{
		private IComponentChangeService inner;

		public event ComponentEventHandler ComponentAdded;
		public event ComponentEventHandler ComponentAdding;
		public event ComponentChangedEventHandler ComponentChanged;
		public event ComponentChangingEventHandler ComponentChanging;
		public event ComponentEventHandler ComponentRemoved;
		public event ComponentEventHandler ComponentRemoving;
		public event ComponentRenameEventHandler ComponentRename;

		/// <summary>
		/// The same pattern as the selection proxy, applied to all seven component events.
		/// </summary>
		public IComponentChangeService Inner
		{
			set
			{
				if (inner != null)
				{
					inner.ComponentAdded -= OnAdded;
					inner.ComponentAdding -= OnAdding;
					inner.ComponentChanged -= OnChanged;
					inner.ComponentChanging -= OnChanging;
					inner.ComponentRemoved -= OnRemoved;
					inner.ComponentRemoving -= OnRemoving;
					inner.ComponentRename -= OnRename;
				}
				inner = value;
				if (inner != null)
				{
					inner.ComponentAdded += OnAdded;
					inner.ComponentAdding += OnAdding;
					inner.ComponentChanged += OnChanged;
					inner.ComponentChanging += OnChanging;
					inner.ComponentRemoved += OnRemoved;
					inner.ComponentRemoving += OnRemoving;
					inner.ComponentRename += OnRename;
				}
			}
		}

		private void OnAdded(object s, ComponentEventArgs e) { if (ComponentAdded != null) ComponentAdded(this, e); }
		private void OnAdding(object s, ComponentEventArgs e) { if (ComponentAdding != null) ComponentAdding(this, e); }
		private void OnChanged(object s, ComponentChangedEventArgs e) { if (ComponentChanged != null) ComponentChanged(this, e); }
		private void OnChanging(object s, ComponentChangingEventArgs e) { if (ComponentChanging != null) ComponentChanging(this, e); }
		private void OnRemoved(object s, ComponentEventArgs e) { if (ComponentRemoved != null) ComponentRemoved(this, e); }
		private void OnRemoving(object s, ComponentEventArgs e) { if (ComponentRemoving != null) ComponentRemoving(this, e); }
		private void OnRename(object s, ComponentRenameEventArgs e) { if (ComponentRename != null) ComponentRename(this, e); }

		/// <summary>
		/// Notifications go to the current surface's service and are dropped while none is set.
		/// </summary>
		public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
		{
			if (inner != null) inner.OnComponentChanged(component, member, oldValue, newValue);
		}

		public void OnComponentChanging(object component, MemberDescriptor member)
		{
			if (inner != null) inner.OnComponentChanging(component, member);
		}
	}

	/// <summary>The designer options the design view sets: grid size, grid, snapping.</summary>
	public class HostDesignerOptionService : DesignerOptionService
	{
		private DesignerOptions options = new DesignerOptions();

		/// <summary>
		/// Only the root collection gets the single "WindowsFormsDesigner" sub-collection, whose
		/// properties are taken from the public properties of DesignerOptions; nested calls add
		/// nothing.
		/// </summary>
		protected override void PopulateOptionCollection(DesignerOptionCollection options)
		{
			if (options.Parent == null)
				CreateOptionCollection(options, "WindowsFormsDesigner", this.options);
		}

		/// <summary>The option values; their properties are the options' properties.</summary>
		public class DesignerOptions
		{
			/// <summary>
			/// Defaults: an 8x8 grid that is shown and snapped to, with snap lines off.
			/// </summary>
			private Size gridSize = new Size(8, 8);
			private bool showGrid = true;
			private bool snapToGrid = true;
			private bool useSnapLines;

			public Size GridSize { get { return gridSize; } set { gridSize = value; } }
			public bool ShowGrid { get { return showGrid; } set { showGrid = value; } }
			public bool SnapToGrid { get { return snapToGrid; } set { snapToGrid = value; } }
			public bool UseSnapLines { get { return useSnapLines; } set { useSnapLines = value; } }
		}
	}

	/// <summary>Shows the designers' dialogs (the "BindTo" and process-step verbs) over the design view.</summary>
	internal class HostUIService : System.Windows.Forms.Design.IUIService
	{
		private DefaultDesignerHost host;
		private Hashtable styles = new Hashtable();

		public HostUIService(DefaultDesignerHost host)
		{
			this.host = host;
			// "DialogFont" is the Styles key that designers read for the font of their dialogs.
			styles["DialogFont"] = Control.DefaultFont;
		}

		public IDictionary Styles
		{
			get { return styles; }
		}

		public bool CanShowComponentEditor(object component)
		{
			// No component editors are offered; ShowComponentEditor returns false to match.
			return false;
		}

		public IWin32Window GetDialogOwnerWindow()
		{
			// The owner is the form that holds the design view; before a view exists it is null,
			// and dialogs then open without an owner.
			return host.View != null ? host.View.FindForm() : null;
		}

		public void SetUIDirty()
		{
		}

		public bool ShowComponentEditor(object component, IWin32Window parent)
		{
			return false;
		}

		public DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(GetDialogOwnerWindow());
		}

		public void ShowError(string message)
		{
			MessageBox.Show(GetDialogOwnerWindow(), message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ShowError(Exception ex)
		{
			ShowError(ex.Message);
		}

		public void ShowError(Exception ex, string message)
		{
			ShowError(message);
		}

		public void ShowMessage(string message)
		{
			MessageBox.Show(GetDialogOwnerWindow(), message);
		}

		public void ShowMessage(string message, string caption)
		{
			MessageBox.Show(GetDialogOwnerWindow(), message, caption);
		}

		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(GetDialogOwnerWindow(), message, caption, buttons);
		}

		public bool ShowToolWindow(Guid toolWindow)
		{
			return false;
		}
	}

	/// <summary>
	/// Copy and paste of the designer's standard commands: the copied controls are kept as their
	/// DLP text (XmlFormatter), and a paste creates them again in the host, each name already in
	/// use replaced by a free one, shifted by 8 pixels so the copy does not hide its original.
	/// </summary>
	internal class XmlDesignerSerializationService : IDesignerSerializationService
	{
		private IDesignerHost host;

		public XmlDesignerSerializationService(IDesignerHost host)
		{
			this.host = host;
		}

		public object Serialize(ICollection objects)
		{
			// The clipboard data is the objects' XML text as a string.
			return new XmlFormatter(host).WriteObjects(objects).OuterXml;
		}

		public ICollection Deserialize(object serializationData)
		{
			XmlDocument xd = new XmlDocument();
			xd.LoadXml((string)serializationData);
			// Renames each pasted element whose name is taken. Example: with button1 and button1_1
			// both present, a pasted button1 tries button1_1 and then becomes button1_2; the
			// suffix is always added to the original name, not stacked.
			foreach (XmlElement e in xd.SelectNodes("//*[@DsgName]"))
			{
				string name = e.GetAttribute("DsgName");
				for (int i = 1; host.Container.Components[e.GetAttribute("DsgName")] != null; i++)
					e.SetAttribute("DsgName", name + "_" + i);
			}
			// The pasted components are found as those in the container after CreateObjects that
			// were not there before.
			ArrayList before = new ArrayList(host.Container.Components);
			XmlFormatter formatter = new XmlFormatter(host);
			formatter.Offset = 8;
			formatter.CreateObjects(xd);
			ArrayList added = new ArrayList();
			foreach (IComponent c in host.Container.Components)
				if (!before.Contains(c)) added.Add(c);
			return added;
		}
	}

	/// <summary>Maps design-view keys to the menu commands of their shortcuts (ContextMenuCommand).</summary>
	public class KeystrokeMessageFilter : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private DefaultDesignerHost host;

		public KeystrokeMessageFilter(DefaultDesignerHost host)
		{
			this.host = host;
		}

		public bool PreFilterMessage(ref Message m)
		{
			// Only key-downs while the focus is inside the design view are handled; every other
			// message passes through.
			if (m.Msg != WM_KEYDOWN || host.View == null || !host.View.ContainsFocus) return false;
			// Combines the virtual-key code with the current modifier state. Shortcut values are
			// Keys combinations; for example, Keys.C | Keys.Control is Shortcut.CtrlC.
			Keys k = (Keys)(int)(long)m.WParam | Control.ModifierKeys;
			// Key combinations with no Shortcut member are left to normal processing.
			if (!Enum.IsDefined(typeof(Shortcut), (int)k) || (Shortcut)k == Shortcut.None) return false;
			CommandID id = ContextMenuCommand.GetCommand((Shortcut)k);
			IMenuCommandService mcs = host.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
			// Returning true removes the message from dispatch, so the key is consumed only when a
			// command was found and invoked.
			return id != null && mcs != null && mcs.GlobalInvoke(id);
		}
	}

	/// <summary>Event binding of the design view: events are not bound to code here.</summary>
	public class EventBindingService : System.ComponentModel.Design.EventBindingService
	{
		public EventBindingService(IServiceProvider provider) : base(provider)
		{
		}

		protected override string CreateUniqueMethodName(IComponent component, EventDescriptor e)
		{
			// Handler names take the form siteName_EventName, for example button1_Click.
			return component.Site.Name + "_" + e.Name;
		}

		protected override ICollection GetCompatibleMethods(EventDescriptor e)
		{
			// No existing methods are offered and every ShowCode returns false, because there is
			// no code view.
			return new string[0];
		}

		protected override bool ShowCode()
		{
			return false;
		}

		protected override bool ShowCode(int lineNumber)
		{
			return false;
		}

		protected override bool ShowCode(IComponent component, EventDescriptor e, string methodName)
		{
			return false;
		}
	}

	/// <summary>Resolves type names against the loaded assemblies.</summary>
	public class TypeResolutionService : ITypeResolutionService
	{
		public Assembly GetAssembly(AssemblyName name)
		{
			return GetAssembly(name, false);
		}

		public Assembly GetAssembly(AssemblyName name, bool throwOnError)
		{
			// Searches the loaded assemblies first, matching by reference rules, then tries
			// Assembly.Load. A load failure is swallowed unless throwOnError is set.
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (AssemblyName.ReferenceMatchesDefinition(name, a.GetName())) return a;
			try { return Assembly.Load(name); }
			catch { if (throwOnError) throw; }
			return null;
		}

		public string GetPathOfAssembly(AssemblyName name)
		{
			Assembly a = GetAssembly(name);
			return a != null ? a.Location : null;
		}

		public Type GetType(string name)
		{
			return GetType(name, false, false);
		}

		public Type GetType(string name, bool throwOnError)
		{
			return GetType(name, throwOnError, false);
		}

		public Type GetType(string name, bool throwOnError, bool ignoreCase)
		{
			// Tries Type.GetType first, then each loaded assembly in turn; the first match is
			// returned.
			Type t = Type.GetType(name, false, ignoreCase);
			if (t == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((t = a.GetType(name, false, ignoreCase)) != null) break;
			if (t == null && throwOnError) throw new TypeLoadException(name);
			return t;
		}

		public void ReferenceAssembly(AssemblyName name)
		{
		}
	}

	/// <summary>Resources of a design: none are kept, writes go to memory.</summary>
	public class ResourceService : IResourceService
	{
		private IServiceProvider provider;

		public ResourceService(IServiceProvider provider)
		{
			this.provider = provider;
		}

		public IResourceReader GetResourceReader(CultureInfo info)
		{
			// Returns a null reader, since the design has no stored resources to read.
			return null;
		}

		public IResourceWriter GetResourceWriter(CultureInfo info)
		{
			// Each call gets a writer over a new MemoryStream that nothing else holds, so written
			// resources are not kept.
			return new ResourceWriter(new MemoryStream());
		}
	}

	/// <summary>Serialization manager of the loader, over the loader host's services.</summary>
	public class DefaultDesignerSerializationManager : DesignerSerializationManager
	{
		/// <summary>
		/// Passes the loader's LoaderHost to the base as its service provider, so serializers reach
		/// the loader host's services.
		/// </summary>
		public DefaultDesignerSerializationManager(DefaultDesignerLoader loader) : base(loader.LoaderHost)
		{
		}
	}
}
