using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Drareno.Services;

namespace RalreRix
{
	/// <summary>
	/// The designer of database objects: the design view with its tabs (ViewDesign) and, at the
	/// right, the tools panel with the dialog toolbox above the property grid. Objects are loaded
	/// from and saved to the database manager handed to the constructor.
	/// </summary>
	public class Designer : System.Windows.Forms.UserControl
	{
		private static IDBsMgr databaseManager;

		private ViewDesign viewDesign;
		private ViewProperties viewProperties;
		private ViewDlgToolbox viewToolbox;
		private Panel tools;
		private Splitter splitter1;
		private Splitter splitterTools;
		private ServiceContainer serviceContainer;

		public Designer(IDBsMgr mgr)
		{
			databaseManager = mgr;

			viewDesign = new ViewDesign(this);
			viewDesign.Dock = DockStyle.Fill;

			tools = new Panel();
			tools.Dock = DockStyle.Right;
			tools.Width = 260;
			tools.Visible = false;

			viewToolbox = new ViewDlgToolbox();
			viewToolbox.Dock = DockStyle.Top;
			viewToolbox.Height = 220;
			splitter1 = new Splitter();
			splitter1.Dock = DockStyle.Top;
			viewProperties = new ViewProperties();
			viewProperties.Dock = DockStyle.Fill;
			tools.Controls.Add(viewProperties);
			tools.Controls.Add(splitter1);
			tools.Controls.Add(viewToolbox);

			splitterTools = new Splitter();
			splitterTools.Dock = DockStyle.Right;

			Controls.Add(viewDesign);
			Controls.Add(splitterTools);
			Controls.Add(tools);

			// The dialog pages find the toolbox as the IToolboxService of this container.
			serviceContainer = new ServiceContainer();
			serviceContainer.AddService(typeof(IToolboxService), viewToolbox);
			viewDesign.ServiceContainer = serviceContainer;
			viewToolbox.DesignPanel = viewDesign;
		}

		public static IDBsMgr DatabaseManager
		{
			get { return databaseManager; }
		}

		/// <summary>Opens the pages of the object given as XML (see ViewDesign.CreatePage).</summary>
		public string CreateDesignPage
		{
			set { viewDesign.CreatePage(value, null); }
		}

		public ViewDesign ViewDesign
		{
			get { return viewDesign; }
		}

		public ViewProperties ViewProperties
		{
			get { return viewProperties; }
		}

		public ViewDlgToolbox ViewToolbox
		{
			get { return viewToolbox; }
		}

		/// <summary>The side panel with toolbox and property grid.</summary>
		public Control Tools
		{
			get { return tools; }
		}

		public Splitter Splitter1
		{
			get { return splitter1; }
		}

		/// <summary>Asks for the focus of the page; the designer alone has none to take.</summary>
		public virtual bool FocusInOnPage()
		{
			return false;
		}

		/// <summary>Saves the object of the selected page under its name.</summary>
		public void SaveOne()
		{
			IEditPage ip = viewDesign.SelectedPage;
			if (ip == null || databaseManager == null) return;
			XmlDocument xd = ip.GetXml();
			if (xd == null) return;
			StringWriter sw = new StringWriter();
			xd.Save(sw);
			databaseManager.SaveSysStringToDBs(ip.GetQdsName(), sw.ToString());
			ip.Dirty = false;
		}
	}

	/// <summary>A page of the design view that edits one database object.</summary>
	public interface IEditPage
	{
		bool Dirty { get; set; }
		XmlDocument GetXml();
		string GetQdsName();
		void SetTitle(bool dirty);
		void ToolbarButtonClicked(object sender, ToolBarButtonClickEventArgs e, IEditPage ip);
	}

	public enum ProcInstTyp { InitialProcInst, ProcInst, VerifyProcInst, ExitProcInst }

	public enum InsertState { None, Before, Behind, Child }

	public enum TextDestination { FreeText, GridCaption, GridColumValue, GridColumnName, InputPrompt, SelectFile }

	/// <summary>Marks transformers of SVG shapes.</summary>
	public interface ITransformer
	{
	}
}
