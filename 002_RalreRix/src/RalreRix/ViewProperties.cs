/*
 * Shows a property grid and a combo box that lists every component in a designer host's container.
 * Setting Host subscribes to the host's selection service. Each selection change rebuilds the list
 * and picks the entry for a single selection. Picking an entry replaces the selection with the
 * matching component. Grid edits go first to selected IDialog components and then to
 * PropertyValueChanged subscribers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix
{
	/// <summary>
	/// Shows the properties of the components selected on the design surface.
	/// </summary>
	public class ViewProperties : System.Windows.Forms.UserControl
	{
		DefaultDesignerHost host = null;
		private System.Windows.Forms.Label lblPropertiesView;
		private System.Windows.Forms.PropertyGrid pgdPropertiesView;
		private System.Windows.Forms.Panel labelPanel;
		private System.Windows.Forms.ComboBox cbxPropertiesView;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		PropertyValueChangedEventHandler fr;

		public ViewProperties()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			pgdPropertiesView.CommandsVisibleIfAvailable=true;
			Util.SetLanguageDependStrings(this);
		}

		public DefaultDesignerHost Host
		{
			get{return host;}
			set
			{
				host=value;
				if (host != null)
				{
					IServiceProvider sp = host;
					ISelectionService ss = (ISelectionService) sp.GetService(typeof(ISelectionService));
					ss.SelectionChanged += new EventHandler(this.OnSelectionChanged);
				}
			}
		}
		public PropertyGrid PropertyGrid
		{
			get{return pgdPropertiesView;}
		}
		public ComboBox ComboBox
		{
			get{return cbxPropertiesView;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
			this.labelPanel = new System.Windows.Forms.Panel();
			this.lblPropertiesView = new System.Windows.Forms.Label();
			this.pgdPropertiesView = new System.Windows.Forms.PropertyGrid();
			this.cbxPropertiesView = new System.Windows.Forms.ComboBox();
			this.labelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelPanel
			// 
			this.labelPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.labelPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelPanel.Controls.Add(this.lblPropertiesView);
			this.labelPanel.Location = new System.Drawing.Point(8, 8);
			this.labelPanel.Name = "labelPanel";
			this.labelPanel.Size = new System.Drawing.Size(288, 18);
			this.labelPanel.TabIndex = 1;
			// 
			// lblPropertiesView
			// 
			this.lblPropertiesView.Location = new System.Drawing.Point(0, 0);
			this.lblPropertiesView.Name = "lblPropertiesView";
			this.lblPropertiesView.Size = new System.Drawing.Size(100, 16);
			this.lblPropertiesView.TabIndex = 0;
			this.lblPropertiesView.Text = "Properties";
			this.lblPropertiesView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pgdPropertiesView
			// 
			this.pgdPropertiesView.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pgdPropertiesView.CommandsVisibleIfAvailable = true;
			this.pgdPropertiesView.LargeButtons = false;
			this.pgdPropertiesView.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgdPropertiesView.Location = new System.Drawing.Point(8, 56);
			this.pgdPropertiesView.Name = "pgdPropertiesView";
			this.pgdPropertiesView.Size = new System.Drawing.Size(288, 456);
			this.pgdPropertiesView.TabIndex = 3;
			this.pgdPropertiesView.Text = "propertyGrid1";
			this.pgdPropertiesView.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pgdPropertiesView.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.pgdPropertiesView.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgdPropertiesView_PropertyValueChanged);
			// 
			// cbxPropertiesView
			// 
			this.cbxPropertiesView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.cbxPropertiesView.ItemHeight = 13;
			this.cbxPropertiesView.Location = new System.Drawing.Point(8, 32);
			this.cbxPropertiesView.Name = "cbxPropertiesView";
			this.cbxPropertiesView.Size = new System.Drawing.Size(288, 21);
			this.cbxPropertiesView.TabIndex = 2;
			// 
			// ViewProperties
			// 
			this.Controls.Add(this.pgdPropertiesView);
			this.Controls.Add(this.cbxPropertiesView);
			this.Controls.Add(this.labelPanel);
			this.Name = "ViewProperties";
			this.Size = new System.Drawing.Size(304, 520);
			this.labelPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Selected components that implement IDialog receive the change before external
		/// subscribers do; subscribers are notified even when no host is set.
		/// </summary>
		private void pgdPropertiesView_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			if (host!=null)
			{
				IServiceProvider sp = host;
				ISelectionService ss = (ISelectionService) sp.GetService(typeof(ISelectionService)); 
				ICollection sl = null;
				if (ss!=null)
				{
					sl = ss.GetSelectedComponents();
					foreach (object o in sl)
					{
						RalreRix.QControls.IDialog x = o as RalreRix.QControls.IDialog;
						if (x!=null)
						{
							x.PropertyValueChanged(e);						
						}
					}	
				}	
			}
			if (fr!=null)
			{
				fr(this, e);
			}
		}	
		
		/// <summary>
		/// Handlers are combined into fr under a lock on this instance.
		/// </summary>
		public event PropertyValueChangedEventHandler PropertyValueChanged
		{	
			add
			{
				lock(this){fr+=value;}
			}
			remove
			{
				lock(this){fr-=value;}
			}
		}

		/// <summary>
		/// Produces entries such as "button1   (Button)". Both listing and matching use this
		/// method, so the format must stay identical for both. The component needs a Site.
		/// </summary>
		private string GetTypeString(IComponent o)
		{
			return o.Site.Name + "   ("+ o.GetType().Name +")";
		}
		
		/// <summary>
		/// Index 0 holds a blank entry that is chosen when no component or more than one component
		/// is selected.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			cbxPropertiesView.Items.Clear();
			cbxPropertiesView.Items.Add(" ");
			if (host!=null)
			{
				foreach (object o in host.Container.Components) 
				{
					IComponent ic = o as IComponent;
					cbxPropertiesView.Items.Add(GetTypeString(ic));
				}
			}
			// The handler is detached while SelectedItem is set, so this programmatic change does
			// not write back into the selection service. The re-add below leaves exactly one
			// subscription, including on the first call.
			cbxPropertiesView.SelectedIndexChanged-=new EventHandler(this.cbxPropertiesView_SelectedIndexChanged);
			IServiceProvider sp = host;
			ISelectionService ss = sp == null ? null : (ISelectionService) sp.GetService(typeof(ISelectionService));
			if (ss!=null)
			{
				if (ss.PrimarySelection == null || ss.SelectionCount != 1)
				{
					cbxPropertiesView.SelectedItem = cbxPropertiesView.Items	[0];
				}
				else 
				{
					IComponent ic = (IComponent)ss.PrimarySelection;
					cbxPropertiesView.SelectedItem =GetTypeString(ic); 
				}
			}
			cbxPropertiesView.SelectedIndexChanged+=new EventHandler(this.cbxPropertiesView_SelectedIndexChanged);
		}

		/// <summary>
		/// Collects every component whose text equals the chosen entry; choosing the blank entry
		/// matches none and clears the selection.
		/// </summary>
		private void cbxPropertiesView_SelectedIndexChanged(object sender, System.EventArgs e)
		{				
			IServiceProvider sp = host;
			ISelectionService ss = (ISelectionService) sp.GetService(typeof(ISelectionService));		
			ArrayList res =new ArrayList();
			foreach (object o in host.Container.Components) 
			{
				string s= cbxPropertiesView.SelectedItem.ToString();
				string ss1=GetTypeString(o as IComponent);
				if (s==ss1) 
				{
					res.Add(o);
				}
			}
			ss.SetSelectedComponents(res,System.ComponentModel.Design.SelectionTypes.Replace);
		}
	}
}
