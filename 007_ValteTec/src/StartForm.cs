/*
 * Shows a fixed dialog that lists the environments held in an EnvCollection, shows the machine
 * details of the selected entry, and lets the user confirm it with OK or a double-click, or
 * cancel. The constructor builds the controls, hides the Advanced button when no resolver is
 * passed, loads the localized captions through SetLanguage, and then fills the list. Captions come
 * from configXml, which GetLangString searches by name attribute, falling back to English. OK
 * records SelectedEnvName, calls ClearInHKCU on enforced environments and stamps LastUsed.
 * Advanced overlays the ucAdvanced control, preset from the selected environment.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using ValteTec;
using ValteTec.Resources;

namespace ValteTec
{
	/// <summary>
	/// Zusammenfassung für StartForm.
	/// </summary>
	public class StartForm : System.Windows.Forms.Form
	{
		//---- language global variables ---//
		private string activeLng = "en";

		//---- member variables ----//
		private IMachineResolver iMResolver;
		/// <summary>
		/// Set by OK, by double-click and by Advanced; Cancel resets it to null.
		/// </summary>
		private string selectedEnvName;
		/// <summary>
		/// Loaded by SetLanguage; until then GetLangString fails inside its try and returns null.
		/// </summary>
		private XmlDocument configXml;
		/// <summary>
		/// Rebuilt by the constructor and by EnvCreated; after assigning through the setter,
		/// FillListView must run before the list shows the new contents.
		/// </summary>
		private EnvCollection environments;
		//---- GUI-component variables ----//
		private System.Windows.Forms.Label lblEnv1;
		private System.Windows.Forms.ListView lvEnv;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDate;
		private System.Windows.Forms.GroupBox gbSelEnv;
		private System.Windows.Forms.Button btmAdvanced;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btmCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private Advanced ucAdvanced;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//Properties---------------------------------
		//get only environment name
		public string SelectedEnvName
		{get{return(selectedEnvName);}}
		
		//get and Set QD envoriment collection
		public EnvCollection Environments
		{get {return (environments);}
		 set {environments = value;}
		}
		
		//get  IMMachine Resolver
		public IMachineResolver IMResolver
		{get{return(iMResolver);}}
		//------------------------------------------
		
		public StartForm(IMachineResolver res)
		{ 	
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			
			// Without a resolver the Advanced dialog is not offered, and iMResolver stays null.
			if (res == null)
			{
				this.btmAdvanced.Visible = false;
			}
			else iMResolver = res; 

			// Docked to fill but hidden; btmAdvanced_Click brings it to the front over the list.
			ucAdvanced.Dock = DockStyle.Fill;
			ucAdvanced.Visible = false;

            //---- set this window size ----//
            this.Width = 368;
			
			//---- clear message fields ----//
			this.label1.Text = "";
			this.label2.Text = "";
			this.label3.Text = "";
			this.label4.Text = "";
			this.label5.Text = "";

			//---- fill QDS environment structure ---//
			environments = new EnvCollection();

			// set language
			SetLanguage(environments.StartupLanguage);

			//---- fill environment View -----//
			FillListView();
			this.lvEnv.Select();
		}

		//--- get string in active language ---//
		public string GetLangString(string str)
		{
			// A missing root or LanguageStrings node throws a NullReferenceException here; it is
			// swallowed and null is returned, so callers keep the designer text.
			try
			{
				XmlNode root = configXml.SelectSingleNode("ValteTecConfig");
				XmlNode msgRootXmlNode = root.SelectSingleNode("LanguageStrings");

				foreach (XmlElement ele in msgRootXmlNode.ChildNodes)
				{
					if (ele.GetAttribute("name") == str)
					{
						// Picks the child element named by the language code; for example, with
						// activeLng "de" and no <de> child the <en> text is used, and InnerXml
						// keeps any markup.
						XmlElement ele2 = (XmlElement)ele[activeLng];
						if (ele2 == null)
							ele2 = (XmlElement)ele["en"]; // use english text
						return (ele2 != null ? ele2.InnerXml : null);
					}
				}
			}
			catch
			{
			}
			// Reached when no element's name attribute matches str.
			return (null);
		}

		//--- new QDS envorinment created ? ---//
		public void EnvCreated(string name)
		{
			//---- fill QDS environment structure ---//
			environments = new EnvCollection();
			
			//---- fill environment View -----//
			FillListView();

			//---- select created one ---//
			foreach (ListViewItem lvi in this.lvEnv.Items)
				if (lvi.Text == name)
				{
					// If no item carries the new name, nothing is selected, and the handler call
					// below clears the details and disables OK.
					lvi.Selected = true;
					lvi.EnsureVisible();
					break;
				}
			this.lvEnv.Select();

			//---- show selected env information ---//
			lvEnv_SelectedIndexChanged(null,null);
		}

		//--- set control inner text to correspond language string ---//
		public void SetLangString(string str, System.Windows.Forms.Control ctrl)
		{
			// A null result leaves the control's current text untouched.
			string lngStr = GetLangString(str);
			if (lngStr != null) ctrl.Text = lngStr;
		}
		public void SetLangString(string str, System.Windows.Forms.ColumnHeader col)
		{
			string lngStr = GetLangString(str);
			if (lngStr != null) col.Text = lngStr;
		}

		//--- setup dialog language ---//
		private void SetLanguage(string lng)
		{
			// configXml must be loaded before the SetLangString calls below, because each of them
			// reads it through GetLangString.
			configXml = ResourceHelper.LoadXml("StartupLng.xml");
			activeLng = lng;
			SetLangString("envLabel",lblEnv1);
			SetLangString("name",chName);
			SetLangString("lastUsed",chDate);
			SetLangString("selectedEnv",gbSelEnv);
			SetLangString("cancel",btmCancel);
			SetLangString("ok",btnOK);
			SetLangString("advanced",btmAdvanced);

			// The Advanced overlay gets the same language code.
			ucAdvanced.SetLanguage(lng);
		}

		//---- fill environment listview ------//
		public void FillListView()
		{
			ListViewItem curLwItem = null;
			// Clearing first keeps entries from doubling when EnvCreated refills the list.
			this.lvEnv.Items.Clear();
			foreach(QDSEnvironment env in environments.Values)
			{
				curLwItem = new ListViewItem(new string[] { env.EnvName, env.LastUsed});
				this.lvEnv.Items.Add(curLwItem);
			}
			// The name column takes the list width minus 120, for example 330 − 120 = 210, and a
			// width of −2 lets the last column autosize to the remaining space.
			this.lvEnv.Columns[0].Width = this.lvEnv.Width-120;
			this.lvEnv.Columns[1].Width = -2;// autosize
		}

		//---- Cancel clicked ----//
		private void btmCancel_Click(object sender, System.EventArgs e)
		{
			//Close form as Canceled
			selectedEnvName = null;
			// The button's designer DialogResult of Cancel becomes the form's result.
			Close();
		}

		//---- OK clicked ---//
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (lvEnv.SelectedItems.Count > 0)
			{
				selectedEnvName = lvEnv.SelectedItems[0].Text;
				QDSEnvironment env = environments.GetEnvByName(selectedEnvName);
				// For an enforced environment, ClearInHKCU runs before LastUsed is stamped.
				if (env.IsEnforced)
				{
					env.ClearInHKCU();
				}
				string usedTimeDate = "";
				// LastUsed is the local date and time in the current culture's short formats,
				// joined by one space.
				usedTimeDate=DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToShortTimeString();
				env.LastUsed = usedTimeDate;

				//Close form with OK
				Close();
			}
			else
				MessageBox.Show(this, "no Environment selected !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		// selection changed in listview
		private void lvEnv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is false, so the count is 0 or 1; 0 clears the details and disables OK.
			if (lvEnv.SelectedItems.Count == 1)
			{
				btnOK.Enabled = true;
				string selName = lvEnv.SelectedItems[0].Text;
				QDSEnvironment env = environments.GetEnvByName(selName);

				//--- print selected env information ---//
				label1.Text = selName;
				label2.Text = env.MachineType;
				label3.Text = env.MachineSerial;
				label4.Text = env.MachineAddress;
				label5.Text = env.MachineProtocol;
			}
			else
			{
				//--- clear selected env information ---//
				label1.Text = "";
				label2.Text = "";
				label3.Text = "";
				label4.Text = "";
				label5.Text = "";
				btnOK.Enabled = false;
			}
		}

		// doubleclick is a OK press
		private void  lvEnv_DoubleClick(object sender, System.EventArgs e)
		{
			// Takes the first selected item, so it relies on the double-click having selected a
			// row.
			selectedEnvName = lvEnv.SelectedItems[0].Text;
			this.DialogResult = DialogResult.OK;
			// The OK path clears an enforced environment in HKCU, writes LastUsed and closes.
			btnOK_Click(sender, e);
		}

		//click on Action Button is selection of Advanced setting
		private void btmAdvanced_Click(object sender, System.EventArgs e)
		{
			// The overlay stays visible from here on; nothing in this form hides it again.
			ucAdvanced.BringToFront();
			ucAdvanced.Visible = true;

			// -- display actual environment settings in form -- //

			if (lvEnv.SelectedIndices.Count > 0)
			{
				// SubItems[0] holds the same name that FillListView put into the item's Text.
				int itemIndex = lvEnv.SelectedIndices[0];
				this.selectedEnvName = lvEnv.Items[itemIndex].SubItems[0].Text;
				ucAdvanced.SelEnvName = this.selectedEnvName;
				QDSEnvironment env = environments.GetEnvByName(selectedEnvName);
				// An empty address or "None" means remote. Otherwise the server type follows
				// UseDMEProtocolExt, where "MW" selects the Drareno branch.
				if (env.MachineAddress.Length == 0 || env.MachineAddress == "None")
				{
					ucAdvanced.rbtRemote.Checked = true;
				}
				else
				{
					ucAdvanced.rbtOnline.Checked = true;
					if (env.UseDMEProtocolExt != "MW")
						ucAdvanced.rbtThirdPartyServer.Checked = true;
					else
					{
						ucAdvanced.rbtDrarenoServer.Checked = true;
						// DriverRunExecutable chooses between rbtVIM, which also copies the
						// executable path into the text box, and rbtLEITZ.
						if (env.DriverRunExecutable)
						{
							ucAdvanced.rbtVIM.Checked = true;
							ucAdvanced.tbxDriverExecutable.Text = env.DriverExecutable;
						}
						else ucAdvanced.rbtLEITZ.Checked = true;
					}
				}
			}
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls go through base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartForm));
			this.lblEnv1 = new System.Windows.Forms.Label();
			this.lvEnv = new System.Windows.Forms.ListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.gbSelEnv = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btmAdvanced = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btmCancel = new System.Windows.Forms.Button();
			this.ucAdvanced = new Advanced();
			this.gbSelEnv.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblEnv1
			// 
			this.lblEnv1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblEnv1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEnv1.Location = new System.Drawing.Point(16, 8);
			this.lblEnv1.Name = "lblEnv1";
			this.lblEnv1.Size = new System.Drawing.Size(330, 16);
			this.lblEnv1.TabIndex = 1;
			this.lblEnv1.Text = "select environment";
			// 
			// lvEnv
			// 
			this.lvEnv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvEnv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.chName,
																					this.chDate});
			this.lvEnv.FullRowSelect = true;
			this.lvEnv.GridLines = true;
			this.lvEnv.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvEnv.HideSelection = false;
			this.lvEnv.Location = new System.Drawing.Point(16, 24);
			this.lvEnv.MultiSelect = false;
			this.lvEnv.Name = "lvEnv";
			this.lvEnv.Size = new System.Drawing.Size(330, 192);
			this.lvEnv.TabIndex = 4;
			this.lvEnv.UseCompatibleStateImageBehavior = false;
			this.lvEnv.View = System.Windows.Forms.View.Details;
			this.lvEnv.DoubleClick += new System.EventHandler(this.lvEnv_DoubleClick);
			this.lvEnv.SelectedIndexChanged += new System.EventHandler(this.lvEnv_SelectedIndexChanged);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 207;
			// 
			// chDate
			// 
			this.chDate.Text = "Last Used";
			this.chDate.Width = 96;
			// 
			// gbSelEnv
			// 
			this.gbSelEnv.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.label5,
																				   this.btmAdvanced,
																				   this.label4,
																				   this.label3,
																				   this.label2,
																				   this.label1});
			this.gbSelEnv.Location = new System.Drawing.Point(16, 232);
			this.gbSelEnv.Name = "gbSelEnv";
			this.gbSelEnv.Size = new System.Drawing.Size(330, 96);
			this.gbSelEnv.TabIndex = 12;
			this.gbSelEnv.TabStop = false;
			this.gbSelEnv.Text = "Selected Environment";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 16);
			this.label5.TabIndex = 19;
			this.label5.Text = "Dordavik";
			// 
			// btmAdvanced
			// 
			this.btmAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmAdvanced.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btmAdvanced.Location = new System.Drawing.Point(240, 66);
			this.btmAdvanced.Name = "btmAdvanced";
			this.btmAdvanced.Size = new System.Drawing.Size(80, 20);
			this.btmAdvanced.TabIndex = 14;
			this.btmAdvanced.Text = "Advanced";
			this.btmAdvanced.Click += new System.EventHandler(this.btmAdvanced_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 16);
			this.label4.TabIndex = 18;
			this.label4.Text = "127.0.0.1 2001";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(56, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 17;
			this.label3.Text = "4711";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "RMT";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "MyEnv";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(248, 344);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 24);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btmCancel
			// 
			this.btmCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btmCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btmCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btmCancel.Location = new System.Drawing.Point(144, 344);
			this.btmCancel.Name = "btmCancel";
			this.btmCancel.Size = new System.Drawing.Size(96, 24);
			this.btmCancel.TabIndex = 13;
			this.btmCancel.Text = "Cancel";
			this.btmCancel.Click += new System.EventHandler(this.btmCancel_Click);
			// 
			// ucAdvanced
			// 
			this.ucAdvanced.BackColor = System.Drawing.Color.White;
			this.ucAdvanced.Location = new System.Drawing.Point(448, 24);
			this.ucAdvanced.Name = "ucAdvanced";
			this.ucAdvanced.Size = new System.Drawing.Size(324, 331);
			this.ucAdvanced.TabIndex = 15;
			// 
			// StartForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1210, 381);
			this.Controls.Add(this.ucAdvanced);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btmCancel);
			this.Controls.Add(this.gbSelEnv);
			this.Controls.Add(this.lvEnv);
			this.Controls.Add(this.lblEnv1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StartForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QuindosStartup";
			this.TopMost = true;
			this.gbSelEnv.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
