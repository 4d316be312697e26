using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Windows.Forms;


namespace RalreRix
{
	public class DefaultDesignerLoader : DesignerLoader
	{
		private static readonly Attribute[] propertyAttributes = new Attribute[] { DesignOnlyAttribute.No };
		public delegate void DirtyChangeHandler(bool dirty);
		private DirtyChangeHandler       dirtyChanged;
		private bool                  dirty;
		private IDesignerLoaderHost designerLoaderHost;
		/// <summary>
		/// Event that is raised when the dirty state changes.
		/// </summary>
		public event DirtyChangeHandler DirtyChanged 
		{
			// Synchronized locks the instance while the delegate is combined, so concurrent
			// subscriptions are not lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				dirtyChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				dirtyChanged -= value;
			}
		}
		
		private void OnDirtyChanged(bool d) 
		{
			
			// Checks for null so raising with no subscribers is a no-op.
			if (dirtyChanged != null) {
				dirtyChanged(d);
			}
		}

		private XmlDocument xmlQds;
		public  XmlDocument XmlQds
		{
			get
			{
				// Reading the document while there are unsaved changes first rebuilds it from the
				// design surface, so callers always get the current layout.
				if (dirty) Flush();
				return xmlQds;
			}
			set
			{
				xmlQds = value;
			}
		}

		public IDesignerLoaderHost DesignerLoaderHost
		{
			get { return designerLoaderHost; }
		}



		public DefaultDesignerLoader() 
		{
		}

		public override void BeginLoad(IDesignerLoaderHost host)
		{
			if (host == null)
			{
				throw new ArgumentNullException("DefaultDesignerLoader.BeginLoad: Invalid designerLoaderHost.");
			}
			
			designerLoaderHost = host;
			
			// Errors collected while loading.
			ArrayList    errors = new ArrayList();
			
			//
			// Indicate that it is successful or not.
			//
			bool success = true;
						
			string  rootClassName = null;

			// A service that supports the IDesignerSerializationManager interface
			host.AddService(typeof(IDesignerSerializationManager), new DefaultDesignerSerializationManager(this));

			// Register the IEventBindingService so component editors can 
			// interact with the event bindings
			IEventBindingService eventBindingService = new EventBindingService(host);
			host.AddService(typeof(IEventBindingService), eventBindingService);
			
			// This is our type resolution service, which deals with retrieving types and assemblies
			host.AddService(typeof(ITypeResolutionService), new TypeResolutionService());

			// This is the IResourceService that will store our property's settings when we set them to localized
			host.AddService(typeof(IResourceService), new ResourceService(host));

			// nothing in XmlDocument
			if (xmlQds == null)
			{
				// Without a document a new empty Dialog becomes the root, and its generated site
				// name is reported as the root class name.
				rootClassName = designerLoaderHost.CreateComponent(typeof(RalreRix.QControls.Dialog.Dialog)).Site.Name;
			}
			else					
			// load from XmlDocument qds
			{
				try
				{
					// Any failure while reading QdsName is swallowed; the name then falls back to
					// the default below.
					XmlNode dlgNode = xmlQds.DocumentElement.SelectSingleNode("Dialog");		
					if ( dlgNode != null && dlgNode.Attributes != null )
					{
						XmlNode qdsNameNode = dlgNode.Attributes["QdsName"];
						if(qdsNameNode != null)
							rootClassName = qdsNameNode.Value;
					}
				}
				catch{}
				// An empty or whitespace-only QdsName counts as missing.
				if( rootClassName == null || rootClassName.Trim().Length == 0 )
					rootClassName = "DLP:Dialog";

				XmlFormatter formatter = new XmlFormatter(designerLoaderHost);
				try
				{
					// Errors while creating components are collected and reported to the host,
					// so a partly loaded surface is not reported as a success.
					formatter.CreateObjects(xmlQds);
				}
				catch(Exception exc)
				{
					success = false;
					errors.Add(exc);
				}
			}
			// The final work:  start monitoring component changes.
			//
			IComponentChangeService componentChangeService = host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (componentChangeService != null) 
			{
				// Subscribed only after loading, so components created by the load itself do not
				// set Dirty.
				componentChangeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
				componentChangeService.ComponentAdded += new ComponentEventHandler(OnComponentAddedRemoved);
				componentChangeService.ComponentRemoved += new ComponentEventHandler(OnComponentAddedRemoved);
			}
			
			// 
			// Last step: notify the loader host that loading has finished.
			//
			host.EndLoad(rootClassName, success, errors);
		}
		
		public bool Dirty
		{
			get { return dirty; }
			set 
			{
				// The event fires on every assignment, even when the value does not change.
				dirty = value;
				OnDirtyChanged(dirty);
			}
		}
		
		public object GetService(Type serviceType) 
		{
			return designerLoaderHost.GetService(serviceType);
		}

		public IDesignerLoaderHost LoaderHost
		{
			get 
			{
				return designerLoaderHost;
			}
		}

		public override void Dispose()
		{
			 IComponentChangeService componentChangeService = designerLoaderHost.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (componentChangeService != null) 
			{
				// Removing a new delegate works because delegate equality compares target and
				// method.
				componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
				componentChangeService.ComponentAdded -= new ComponentEventHandler(OnComponentAddedRemoved);
				componentChangeService.ComponentRemoved -= new ComponentEventHandler(OnComponentAddedRemoved);
			}
		}

		public override void Flush()
		{
			
			XmlFormatter formatter = new XmlFormatter(designerLoaderHost);
			// Replaces the whole document with a fresh one built from the current components;
			// Dirty is not cleared here.
			xmlQds = formatter.WriteAllObjects();
		}

		private bool GetConversionSupported(TypeConverter converter, Type conversionType)
		{
			return converter.CanConvertFrom(conversionType) && converter.CanConvertTo(conversionType);
		}

		private void OnComponentChanged(object sender, ComponentChangedEventArgs ce) 
		{	
			Dirty = true;
		}
			
		private void OnComponentAddedRemoved(object sender, ComponentEventArgs ce) 
		{
			Dirty = true;
		}

		internal XmlNodeList GetAllObjects()
		{
			try
			{
				// Flushes first so the returned nodes reflect the current surface; on any failure
				// a message is shown and null is returned.
				Flush();
				return xmlQds.DocumentElement.ChildNodes;
			}
			catch(Exception exc)
			{
				MessageBox.Show("Error during GetAllObjects in Loader: " + exc.Message);
			}
			return null;
		}
	}
}
