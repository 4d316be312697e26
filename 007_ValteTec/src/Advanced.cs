/*
 * A WinForms user control with New, Edit and Delete tabs for managing the environments held by the
 * parent StartForm. On the New tab, nested radio groups choose Remote or Online, then the DRARENO
 * or a third-party IPP server, then a Leitz, virtual or simulator controller. SetVisibleControls
 * shows and positions the panels for the current choice, and CheckInputsForOK enables OK only once
 * the required fields are long enough. OK turns the choice into arguments for CreateOrChangeEnv,
 * which fills a QDSEnvironment; a Leitz machine is first queried for its class and serial. Every
 * handler reaches shared state by casting ParentForm to StartForm, so the control must sit on a
 * StartForm before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace ValteTec
{
    /// <summary>QStartup
    /// Summary description for Advanced.
    /// </summary>
    public class Advanced : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Holds the last name passed to the SelEnvName setter; it is read only inside that setter.
        /// </summary>
        string selEnvName;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tab order follows the Controls.Add calls: index 0 is New, 1 is Edit and 2 is Delete.
        /// ftcAdvanced_SelectedIndexChanged relies on index 2 being Delete.
        /// </summary>
        private CyveRio.QFlatTabControl ftcAdvanced;
        private System.Windows.Forms.TabPage tpNew;
        private System.Windows.Forms.TabPage tpEdit;
        private System.Windows.Forms.TabPage tpDelete;
        private System.Windows.Forms.GroupBox gbNewEnv;
        private System.Windows.Forms.Label lblNewEnvName;
        private System.Windows.Forms.TextBox tbxNewEnvName;
        private System.Windows.Forms.Button btnPnlNewCancel;
        private System.Windows.Forms.Button btnPnlNewOK;
        private System.Windows.Forms.GroupBox gbDelEnv;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbxEnvToDelete;
        private System.Windows.Forms.Label lblDelEnvName;
        private System.Windows.Forms.Button btnDelete;
        /// <summary>
        /// Radio buttons are mutually exclusive per parent container, so these three bordered
        /// panels form three independent choices: Online or Remote, DRARENO or third-party server,
        /// and Leitz, virtual machine or simulator.
        /// </summary>
        private System.Windows.Forms.Panel pnlOnlineRemote;
        private System.Windows.Forms.Panel pnlController;
        private System.Windows.Forms.Panel pnlIppServer;
        private System.Windows.Forms.TextBox tbxSerial;
        private System.Windows.Forms.Label lblSerial;
        /// <summary>
        /// Shared by the Remote and virtual-machine paths, which move it to different positions and
        /// preset its text box.
        /// </summary>
        private System.Windows.Forms.Panel pnlSerial;
        private System.Windows.Forms.Panel pnlControllerAdr;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.ComboBox cbxMachineAdr;
        private System.Windows.Forms.Label lblMachineAdr;
        private System.Windows.Forms.Panel pnlThirdParty;
        private System.Windows.Forms.CheckBox chbStartServer;
        private System.Windows.Forms.Label lblTPExecutable;
        private System.Windows.Forms.TextBox tbxIppExecutable;
        private System.Windows.Forms.Label lblTPMachineSerial;
        private System.Windows.Forms.TextBox tbxTPMachineSerial;
        private System.Windows.Forms.Label lblTPMachineClass;
        private System.Windows.Forms.Button btnSelectIppExecutable;
        private System.Windows.Forms.Panel pnlMachType;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cbxMachTyp;
        private System.Windows.Forms.Label lblMachTyp;
        private System.Windows.Forms.Panel pnlIppServerAdr;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox cbxIppServerAdr;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds the two status labels that GetMachineClassAndSerial fills while it queries a Leitz
        /// machine.
        /// </summary>
        private System.Windows.Forms.Panel pnlGetMachSer;
        private System.Windows.Forms.Label lblLookingForMachine2;
        private System.Windows.Forms.Label lblLookingForMachine1;
        private System.Windows.Forms.Panel pnlDriverExecutable;
        private System.Windows.Forms.Button btnSelectDriverExecutable;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlIppExecutable;
        private System.Windows.Forms.TextBox tbxIppCmdLineArgs;
        private System.Windows.Forms.Label lblTPCmdLineArgs;
        private System.Windows.Forms.Button btnPnlDeleteCancel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbxTPMachineClass;
        /// <summary>
        /// These choices are public, so outside code can read or set them. Changing Checked raises
        /// the same CheckedChanged handlers that rearrange the panels.
        /// </summary>
        public System.Windows.Forms.RadioButton rbtRemote;
        public System.Windows.Forms.RadioButton rbtOnline;
        public System.Windows.Forms.RadioButton rbtVIM;
        public System.Windows.Forms.RadioButton rbtLEITZ;
        public System.Windows.Forms.RadioButton rbtThirdPartyServer;
        public System.Windows.Forms.RadioButton rbtDrarenoServer;
        public System.Windows.Forms.TextBox tbxDriverExecutable;
        public System.Windows.Forms.RadioButton rbtSIM;

        /// <summary>
        /// The designer setup makes Online, DRARENO server and Leitz machine the initial choices
        /// and leaves OK disabled.
        /// </summary>
        public Advanced()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is released only on explicit disposal. base.Dispose then
            // takes care of the child controls.
            if( disposing )
            {
                if (components != null) 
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
            this.ftcAdvanced = new CyveRio.QFlatTabControl();
            this.tpNew = new System.Windows.Forms.TabPage();
            this.pnlIppExecutable = new System.Windows.Forms.Panel();
            this.tbxIppCmdLineArgs = new System.Windows.Forms.TextBox();
            this.lblTPCmdLineArgs = new System.Windows.Forms.Label();
            this.btnSelectIppExecutable = new System.Windows.Forms.Button();
            this.tbxIppExecutable = new System.Windows.Forms.TextBox();
            this.lblTPExecutable = new System.Windows.Forms.Label();
            this.pnlDriverExecutable = new System.Windows.Forms.Panel();
            this.btnSelectDriverExecutable = new System.Windows.Forms.Button();
            this.tbxDriverExecutable = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlGetMachSer = new System.Windows.Forms.Panel();
            this.lblLookingForMachine2 = new System.Windows.Forms.Label();
            this.lblLookingForMachine1 = new System.Windows.Forms.Label();
            this.pnlIppServerAdr = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cbxIppServerAdr = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlControllerAdr = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.cbxMachineAdr = new System.Windows.Forms.ComboBox();
            this.lblMachineAdr = new System.Windows.Forms.Label();
            this.pnlMachType = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbxMachTyp = new System.Windows.Forms.ComboBox();
            this.lblMachTyp = new System.Windows.Forms.Label();
            this.pnlThirdParty = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxTPMachineClass = new System.Windows.Forms.ComboBox();
            this.lblTPMachineSerial = new System.Windows.Forms.Label();
            this.tbxTPMachineSerial = new System.Windows.Forms.TextBox();
            this.lblTPMachineClass = new System.Windows.Forms.Label();
            this.chbStartServer = new System.Windows.Forms.CheckBox();
            this.pnlSerial = new System.Windows.Forms.Panel();
            this.tbxSerial = new System.Windows.Forms.TextBox();
            this.lblSerial = new System.Windows.Forms.Label();
            this.gbNewEnv = new System.Windows.Forms.GroupBox();
            this.pnlController = new System.Windows.Forms.Panel();
            this.rbtSIM = new System.Windows.Forms.RadioButton();
            this.rbtVIM = new System.Windows.Forms.RadioButton();
            this.rbtLEITZ = new System.Windows.Forms.RadioButton();
            this.pnlIppServer = new System.Windows.Forms.Panel();
            this.rbtThirdPartyServer = new System.Windows.Forms.RadioButton();
            this.rbtDrarenoServer = new System.Windows.Forms.RadioButton();
            this.pnlOnlineRemote = new System.Windows.Forms.Panel();
            this.rbtRemote = new System.Windows.Forms.RadioButton();
            this.rbtOnline = new System.Windows.Forms.RadioButton();
            this.lblNewEnvName = new System.Windows.Forms.Label();
            this.tbxNewEnvName = new System.Windows.Forms.TextBox();
            this.btnPnlNewCancel = new System.Windows.Forms.Button();
            this.btnPnlNewOK = new System.Windows.Forms.Button();
            this.tpEdit = new System.Windows.Forms.TabPage();
            this.tpDelete = new System.Windows.Forms.TabPage();
            this.btnPnlDeleteCancel = new System.Windows.Forms.Button();
            this.gbDelEnv = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxEnvToDelete = new System.Windows.Forms.ComboBox();
            this.lblDelEnvName = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.ftcAdvanced.SuspendLayout();
            this.tpNew.SuspendLayout();
            this.pnlIppExecutable.SuspendLayout();
            this.pnlDriverExecutable.SuspendLayout();
            this.pnlGetMachSer.SuspendLayout();
            this.pnlIppServerAdr.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnlControllerAdr.SuspendLayout();
            this.panel8.SuspendLayout();
            this.pnlMachType.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlThirdParty.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlSerial.SuspendLayout();
            this.gbNewEnv.SuspendLayout();
            this.pnlController.SuspendLayout();
            this.pnlIppServer.SuspendLayout();
            this.pnlOnlineRemote.SuspendLayout();
            this.tpDelete.SuspendLayout();
            this.gbDelEnv.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ftcAdvanced
            // 
            this.ftcAdvanced.Controls.Add(this.tpNew);
            this.ftcAdvanced.Controls.Add(this.tpEdit);
            this.ftcAdvanced.Controls.Add(this.tpDelete);
            this.ftcAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ftcAdvanced.Location = new System.Drawing.Point(0, 0);
            this.ftcAdvanced.Name = "ftcAdvanced";
            this.ftcAdvanced.SelectedIndex = 0;
            this.ftcAdvanced.Size = new System.Drawing.Size(1186, 380);
            this.ftcAdvanced.TabIndex = 2;
            this.ftcAdvanced.SelectedIndexChanged += new System.EventHandler(this.ftcAdvanced_SelectedIndexChanged);
            // 
            // tpNew
            // 
            this.tpNew.BackColor = System.Drawing.Color.White;
            this.tpNew.Controls.Add(this.pnlIppExecutable);
            this.tpNew.Controls.Add(this.pnlDriverExecutable);
            this.tpNew.Controls.Add(this.pnlGetMachSer);
            this.tpNew.Controls.Add(this.pnlIppServerAdr);
            this.tpNew.Controls.Add(this.pnlControllerAdr);
            this.tpNew.Controls.Add(this.pnlMachType);
            this.tpNew.Controls.Add(this.pnlThirdParty);
            this.tpNew.Controls.Add(this.pnlSerial);
            this.tpNew.Controls.Add(this.gbNewEnv);
            this.tpNew.Controls.Add(this.btnPnlNewCancel);
            this.tpNew.Controls.Add(this.btnPnlNewOK);
            this.tpNew.Location = new System.Drawing.Point(4, 25);
            this.tpNew.Name = "tpNew";
            this.tpNew.Padding = new System.Windows.Forms.Padding(3);
            this.tpNew.Size = new System.Drawing.Size(1178, 351);
            this.tpNew.TabIndex = 0;
            this.tpNew.Text = "New";
            // 
            // pnlIppExecutable
            // 
            this.pnlIppExecutable.Controls.Add(this.tbxIppCmdLineArgs);
            this.pnlIppExecutable.Controls.Add(this.lblTPCmdLineArgs);
            this.pnlIppExecutable.Controls.Add(this.btnSelectIppExecutable);
            this.pnlIppExecutable.Controls.Add(this.tbxIppExecutable);
            this.pnlIppExecutable.Controls.Add(this.lblTPExecutable);
            this.pnlIppExecutable.Location = new System.Drawing.Point(739, 177);
            this.pnlIppExecutable.Name = "pnlIppExecutable";
            this.pnlIppExecutable.Size = new System.Drawing.Size(325, 86);
            this.pnlIppExecutable.TabIndex = 39;
            // 
            // tbxIppCmdLineArgs
            // 
            this.tbxIppCmdLineArgs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxIppCmdLineArgs.Location = new System.Drawing.Point(0, 63);
            this.tbxIppCmdLineArgs.Name = "tbxIppCmdLineArgs";
            this.tbxIppCmdLineArgs.Size = new System.Drawing.Size(293, 20);
            this.tbxIppCmdLineArgs.TabIndex = 35;
            // 
            // lblTPCmdLineArgs
            // 
            this.lblTPCmdLineArgs.Location = new System.Drawing.Point(0, 47);
            this.lblTPCmdLineArgs.Name = "lblTPCmdLineArgs";
            this.lblTPCmdLineArgs.Size = new System.Drawing.Size(250, 16);
            this.lblTPCmdLineArgs.TabIndex = 36;
            this.lblTPCmdLineArgs.Text = "IPP Server CommandLine Args";
            this.lblTPCmdLineArgs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSelectIppExecutable
            // 
            this.btnSelectIppExecutable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectIppExecutable.Location = new System.Drawing.Point(296, 20);
            this.btnSelectIppExecutable.Name = "btnSelectIppExecutable";
            this.btnSelectIppExecutable.Size = new System.Drawing.Size(29, 20);
            this.btnSelectIppExecutable.TabIndex = 34;
            this.btnSelectIppExecutable.Text = "---";
            this.btnSelectIppExecutable.UseVisualStyleBackColor = true;
            this.btnSelectIppExecutable.Click += new System.EventHandler(this.btnSelectIppExecutable_Click);
            // 
            // tbxIppExecutable
            // 
            this.tbxIppExecutable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxIppExecutable.Location = new System.Drawing.Point(0, 20);
            this.tbxIppExecutable.Name = "tbxIppExecutable";
            this.tbxIppExecutable.Size = new System.Drawing.Size(293, 20);
            this.tbxIppExecutable.TabIndex = 0;
            this.tbxIppExecutable.TextChanged += new System.EventHandler(this.tbxIppExecutable_TextChanged);
            // 
            // lblTPExecutable
            // 
            this.lblTPExecutable.Location = new System.Drawing.Point(0, 4);
            this.lblTPExecutable.Name = "lblTPExecutable";
            this.lblTPExecutable.Size = new System.Drawing.Size(250, 16);
            this.lblTPExecutable.TabIndex = 1;
            this.lblTPExecutable.Text = "IPP Server Executable";
            this.lblTPExecutable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlDriverExecutable
            // 
            this.pnlDriverExecutable.Controls.Add(this.btnSelectDriverExecutable);
            this.pnlDriverExecutable.Controls.Add(this.tbxDriverExecutable);
            this.pnlDriverExecutable.Controls.Add(this.label2);
            this.pnlDriverExecutable.Location = new System.Drawing.Point(739, 67);
            this.pnlDriverExecutable.Name = "pnlDriverExecutable";
            this.pnlDriverExecutable.Size = new System.Drawing.Size(325, 45);
            this.pnlDriverExecutable.TabIndex = 38;
            // 
            // btnSelectDriverExecutable
            // 
            this.btnSelectDriverExecutable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectDriverExecutable.Location = new System.Drawing.Point(296, 20);
            this.btnSelectDriverExecutable.Name = "btnSelectDriverExecutable";
            this.btnSelectDriverExecutable.Size = new System.Drawing.Size(29, 20);
            this.btnSelectDriverExecutable.TabIndex = 36;
            this.btnSelectDriverExecutable.Text = "---";
            this.btnSelectDriverExecutable.UseVisualStyleBackColor = true;
            this.btnSelectDriverExecutable.Click += new System.EventHandler(this.btnSelectDriverExecutable_Click);
            // 
            // tbxDriverExecutable
            // 
            this.tbxDriverExecutable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxDriverExecutable.Location = new System.Drawing.Point(0, 20);
            this.tbxDriverExecutable.Name = "tbxDriverExecutable";
            this.tbxDriverExecutable.Size = new System.Drawing.Size(293, 20);
            this.tbxDriverExecutable.TabIndex = 35;
            this.tbxDriverExecutable.TextChanged += new System.EventHandler(this.tbxDriverExecutable_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(312, 16);
            this.label2.TabIndex = 21;
            this.label2.Text = "Driver Executable";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlGetMachSer
            // 
            this.pnlGetMachSer.Controls.Add(this.lblLookingForMachine2);
            this.pnlGetMachSer.Controls.Add(this.lblLookingForMachine1);
            this.pnlGetMachSer.Location = new System.Drawing.Point(389, 177);
            this.pnlGetMachSer.Name = "pnlGetMachSer";
            this.pnlGetMachSer.Size = new System.Drawing.Size(325, 45);
            this.pnlGetMachSer.TabIndex = 37;
            // 
            // lblLookingForMachine2
            // 
            this.lblLookingForMachine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLookingForMachine2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblLookingForMachine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLookingForMachine2.ForeColor = System.Drawing.Color.Red;
            this.lblLookingForMachine2.Location = new System.Drawing.Point(0, 19);
            this.lblLookingForMachine2.Name = "lblLookingForMachine2";
            this.lblLookingForMachine2.Size = new System.Drawing.Size(325, 16);
            this.lblLookingForMachine2.TabIndex = 30;
            this.lblLookingForMachine2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLookingForMachine1
            // 
            this.lblLookingForMachine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLookingForMachine1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblLookingForMachine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLookingForMachine1.ForeColor = System.Drawing.Color.Red;
            this.lblLookingForMachine1.Location = new System.Drawing.Point(0, 3);
            this.lblLookingForMachine1.Name = "lblLookingForMachine1";
            this.lblLookingForMachine1.Size = new System.Drawing.Size(325, 16);
            this.lblLookingForMachine1.TabIndex = 29;
            this.lblLookingForMachine1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlIppServerAdr
            // 
            this.pnlIppServerAdr.Controls.Add(this.panel4);
            this.pnlIppServerAdr.Controls.Add(this.label1);
            this.pnlIppServerAdr.Location = new System.Drawing.Point(739, 118);
            this.pnlIppServerAdr.Name = "pnlIppServerAdr";
            this.pnlIppServerAdr.Size = new System.Drawing.Size(325, 45);
            this.pnlIppServerAdr.TabIndex = 36;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.cbxIppServerAdr);
            this.panel4.Location = new System.Drawing.Point(0, 20);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(325, 21);
            this.panel4.TabIndex = 22;
            // 
            // cbxIppServerAdr
            // 
            this.cbxIppServerAdr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxIppServerAdr.FormattingEnabled = true;
            this.cbxIppServerAdr.Items.AddRange(new object[] {
            "127.0.0.1 1294"});
            this.cbxIppServerAdr.Location = new System.Drawing.Point(0, -1);
            this.cbxIppServerAdr.MaxDropDownItems = 6;
            this.cbxIppServerAdr.Name = "cbxIppServerAdr";
            this.cbxIppServerAdr.Size = new System.Drawing.Size(324, 21);
            this.cbxIppServerAdr.TabIndex = 0;
            this.cbxIppServerAdr.Text = "127.0.0.1 1294";
            this.cbxIppServerAdr.TextChanged += new System.EventHandler(this.cbxIppServerAdr_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "IPP Server address   (e.g. 127.0.0.1 1294)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlControllerAdr
            // 
            this.pnlControllerAdr.Controls.Add(this.panel8);
            this.pnlControllerAdr.Controls.Add(this.lblMachineAdr);
            this.pnlControllerAdr.Location = new System.Drawing.Point(389, 118);
            this.pnlControllerAdr.Name = "pnlControllerAdr";
            this.pnlControllerAdr.Size = new System.Drawing.Size(325, 45);
            this.pnlControllerAdr.TabIndex = 32;
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.cbxMachineAdr);
            this.panel8.Location = new System.Drawing.Point(0, 21);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(325, 20);
            this.panel8.TabIndex = 22;
            // 
            // cbxMachineAdr
            // 
            this.cbxMachineAdr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxMachineAdr.FormattingEnabled = true;
            this.cbxMachineAdr.Items.AddRange(new object[] {
            "127.0.0.1 2001",
            "203.0.113.1 2001",
            "203.0.113.2 2001",
            "203.0.113.3 2001",
            "COM1:",
            "COM2:",
            "NONE"});
            this.cbxMachineAdr.Location = new System.Drawing.Point(0, -1);
            this.cbxMachineAdr.MaxDropDownItems = 6;
            this.cbxMachineAdr.Name = "cbxMachineAdr";
            this.cbxMachineAdr.Size = new System.Drawing.Size(324, 21);
            this.cbxMachineAdr.TabIndex = 0;
            this.cbxMachineAdr.TextChanged += new System.EventHandler(this.cbxMachineAdr_TextChanged);
            // 
            // lblMachineAdr
            // 
            this.lblMachineAdr.Location = new System.Drawing.Point(0, 4);
            this.lblMachineAdr.Name = "lblMachineAdr";
            this.lblMachineAdr.Size = new System.Drawing.Size(312, 16);
            this.lblMachineAdr.TabIndex = 21;
            this.lblMachineAdr.Text = "controller address   (e.g. 127.0.0.1 2001 or COM1:)";
            this.lblMachineAdr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMachType
            // 
            this.pnlMachType.Controls.Add(this.panel3);
            this.pnlMachType.Controls.Add(this.lblMachTyp);
            this.pnlMachType.Location = new System.Drawing.Point(565, 25);
            this.pnlMachType.Name = "pnlMachType";
            this.pnlMachType.Size = new System.Drawing.Size(140, 25);
            this.pnlMachType.TabIndex = 35;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.cbxMachTyp);
            this.panel3.Location = new System.Drawing.Point(85, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(50, 20);
            this.panel3.TabIndex = 32;
            // 
            // cbxMachTyp
            // 
            this.cbxMachTyp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxMachTyp.FormattingEnabled = true;
            this.cbxMachTyp.Items.AddRange(new object[] {
            "PMM",
            "SRO"});
            this.cbxMachTyp.Location = new System.Drawing.Point(0, -1);
            this.cbxMachTyp.Name = "cbxMachTyp";
            this.cbxMachTyp.Size = new System.Drawing.Size(49, 21);
            this.cbxMachTyp.TabIndex = 0;
            this.cbxMachTyp.TextChanged += new System.EventHandler(this.cbxMachTyp_TextChanged);
            // 
            // lblMachTyp
            // 
            this.lblMachTyp.Location = new System.Drawing.Point(0, 4);
            this.lblMachTyp.Name = "lblMachTyp";
            this.lblMachTyp.Size = new System.Drawing.Size(78, 16);
            this.lblMachTyp.TabIndex = 31;
            this.lblMachTyp.Text = "Machine Type";
            this.lblMachTyp.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pnlThirdParty
            // 
            this.pnlThirdParty.Controls.Add(this.panel2);
            this.pnlThirdParty.Controls.Add(this.lblTPMachineSerial);
            this.pnlThirdParty.Controls.Add(this.tbxTPMachineSerial);
            this.pnlThirdParty.Controls.Add(this.lblTPMachineClass);
            this.pnlThirdParty.Controls.Add(this.chbStartServer);
            this.pnlThirdParty.Location = new System.Drawing.Point(389, 244);
            this.pnlThirdParty.Name = "pnlThirdParty";
            this.pnlThirdParty.Size = new System.Drawing.Size(325, 43);
            this.pnlThirdParty.TabIndex = 34;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.cbxTPMachineClass);
            this.panel2.Location = new System.Drawing.Point(114, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(85, 20);
            this.panel2.TabIndex = 35;
            // 
            // cbxTPMachineClass
            // 
            this.cbxTPMachineClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTPMachineClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxTPMachineClass.FormattingEnabled = true;
            this.cbxTPMachineClass.Items.AddRange(new object[] {
            "PMM",
            "SRO",
            "WPM",
            "UMS",
            "TVM",
            "PMF",
            "CYG",
            "PMC",
            "GRE",
            "ORI",
            "GCM",
            "SMP",
            "XCL",
            "PFX",
            "XYZ",
            "MFU",
            "MFK",
            "VIM",
            "MVL",
            "BMM",
            "ACR",
            "ACA",
            "PMA",
            "DEA",
            "DMP",
            "DTX",
            "RMT",
            "OGP",
            "OPT",
            "SCI",
            "WZL",
            "ZZZ",
            "ZMC",
            "ZSS",
            "ADC",
            "MAN",
            "SIM",
            "ARM",
            "PRE",
            "IBB",
            "OEM",
            "PMG"});
            this.cbxTPMachineClass.Location = new System.Drawing.Point(0, -1);
            this.cbxTPMachineClass.Name = "cbxTPMachineClass";
            this.cbxTPMachineClass.Size = new System.Drawing.Size(84, 21);
            this.cbxTPMachineClass.TabIndex = 0;
            this.cbxTPMachineClass.SelectedIndexChanged += new System.EventHandler(this.cbxTPMachineClass_SelectedIndexChanged);
            // 
            // lblTPMachineSerial
            // 
            this.lblTPMachineSerial.Location = new System.Drawing.Point(217, 3);
            this.lblTPMachineSerial.Name = "lblTPMachineSerial";
            this.lblTPMachineSerial.Size = new System.Drawing.Size(100, 16);
            this.lblTPMachineSerial.TabIndex = 33;
            this.lblTPMachineSerial.Text = "Machine Serial";
            this.lblTPMachineSerial.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tbxTPMachineSerial
            // 
            this.tbxTPMachineSerial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxTPMachineSerial.Location = new System.Drawing.Point(220, 20);
            this.tbxTPMachineSerial.Name = "tbxTPMachineSerial";
            this.tbxTPMachineSerial.Size = new System.Drawing.Size(100, 20);
            this.tbxTPMachineSerial.TabIndex = 32;
            this.tbxTPMachineSerial.TextChanged += new System.EventHandler(this.tbxTPMachineSerial_TextChanged);
            // 
            // lblTPMachineClass
            // 
            this.lblTPMachineClass.Location = new System.Drawing.Point(111, 3);
            this.lblTPMachineClass.Name = "lblTPMachineClass";
            this.lblTPMachineClass.Size = new System.Drawing.Size(100, 16);
            this.lblTPMachineClass.TabIndex = 31;
            this.lblTPMachineClass.Text = "Machine Class";
            this.lblTPMachineClass.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // chbStartServer
            // 
            this.chbStartServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbStartServer.Location = new System.Drawing.Point(3, 12);
            this.chbStartServer.Name = "chbStartServer";
            this.chbStartServer.Size = new System.Drawing.Size(114, 20);
            this.chbStartServer.TabIndex = 2;
            this.chbStartServer.Text = "Server starten ?";
            this.chbStartServer.UseVisualStyleBackColor = true;
            this.chbStartServer.CheckedChanged += new System.EventHandler(this.chbStartServer_CheckedChanged);
            // 
            // pnlSerial
            // 
            this.pnlSerial.Controls.Add(this.tbxSerial);
            this.pnlSerial.Controls.Add(this.lblSerial);
            this.pnlSerial.Location = new System.Drawing.Point(389, 25);
            this.pnlSerial.Name = "pnlSerial";
            this.pnlSerial.Size = new System.Drawing.Size(140, 25);
            this.pnlSerial.TabIndex = 33;
            // 
            // tbxSerial
            // 
            this.tbxSerial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxSerial.Location = new System.Drawing.Point(85, 3);
            this.tbxSerial.Name = "tbxSerial";
            this.tbxSerial.Size = new System.Drawing.Size(50, 20);
            this.tbxSerial.TabIndex = 30;
            this.tbxSerial.TextChanged += new System.EventHandler(this.tbxSerial_TextChanged);
            // 
            // lblSerial
            // 
            this.lblSerial.Location = new System.Drawing.Point(0, 4);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(100, 16);
            this.lblSerial.TabIndex = 31;
            this.lblSerial.Text = "Serial Number";
            this.lblSerial.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // gbNewEnv
            // 
            this.gbNewEnv.Controls.Add(this.pnlController);
            this.gbNewEnv.Controls.Add(this.pnlIppServer);
            this.gbNewEnv.Controls.Add(this.pnlOnlineRemote);
            this.gbNewEnv.Controls.Add(this.lblNewEnvName);
            this.gbNewEnv.Controls.Add(this.tbxNewEnvName);
            this.gbNewEnv.Location = new System.Drawing.Point(6, 6);
            this.gbNewEnv.Name = "gbNewEnv";
            this.gbNewEnv.Size = new System.Drawing.Size(345, 300);
            this.gbNewEnv.TabIndex = 29;
            this.gbNewEnv.TabStop = false;
            this.gbNewEnv.Text = "New Environment";
            // 
            // pnlController
            // 
            this.pnlController.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlController.Controls.Add(this.rbtSIM);
            this.pnlController.Controls.Add(this.rbtVIM);
            this.pnlController.Controls.Add(this.rbtLEITZ);
            this.pnlController.Location = new System.Drawing.Point(8, 137);
            this.pnlController.Name = "pnlController";
            this.pnlController.Size = new System.Drawing.Size(325, 67);
            this.pnlController.TabIndex = 32;
            // 
            // rbtSIM
            // 
            this.rbtSIM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtSIM.Location = new System.Drawing.Point(37, 40);
            this.rbtSIM.Name = "rbtSIM";
            this.rbtSIM.Size = new System.Drawing.Size(110, 24);
            this.rbtSIM.TabIndex = 36;
            this.rbtSIM.Text = "I++ Simulator";
            this.rbtSIM.UseVisualStyleBackColor = true;
            this.rbtSIM.CheckedChanged += new System.EventHandler(this.rbtSIM_CheckedChanged);
            // 
            // rbtVIM
            // 
            this.rbtVIM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtVIM.Location = new System.Drawing.Point(37, 20);
            this.rbtVIM.Name = "rbtVIM";
            this.rbtVIM.Size = new System.Drawing.Size(110, 24);
            this.rbtVIM.TabIndex = 35;
            this.rbtVIM.Text = "virtual machine";
            this.rbtVIM.UseVisualStyleBackColor = true;
            this.rbtVIM.CheckedChanged += new System.EventHandler(this.rbtVIM_CheckedChanged);
            // 
            // rbtLEITZ
            // 
            this.rbtLEITZ.Checked = true;
            this.rbtLEITZ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtLEITZ.Location = new System.Drawing.Point(37, 0);
            this.rbtLEITZ.Name = "rbtLEITZ";
            this.rbtLEITZ.Size = new System.Drawing.Size(110, 24);
            this.rbtLEITZ.TabIndex = 33;
            this.rbtLEITZ.TabStop = true;
            this.rbtLEITZ.Text = "Leitz machine";
            this.rbtLEITZ.UseVisualStyleBackColor = true;
            this.rbtLEITZ.CheckedChanged += new System.EventHandler(this.rbtLEITZ_CheckedChanged);
            // 
            // pnlIppServer
            // 
            this.pnlIppServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlIppServer.Controls.Add(this.rbtThirdPartyServer);
            this.pnlIppServer.Controls.Add(this.rbtDrarenoServer);
            this.pnlIppServer.Location = new System.Drawing.Point(8, 98);
            this.pnlIppServer.Name = "pnlIppServer";
            this.pnlIppServer.Size = new System.Drawing.Size(325, 32);
            this.pnlIppServer.TabIndex = 31;
            // 
            // rbtThirdPartyServer
            // 
            this.rbtThirdPartyServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtThirdPartyServer.Location = new System.Drawing.Point(167, 3);
            this.rbtThirdPartyServer.Name = "rbtThirdPartyServer";
            this.rbtThirdPartyServer.Size = new System.Drawing.Size(125, 24);
            this.rbtThirdPartyServer.TabIndex = 32;
            this.rbtThirdPartyServer.Text = "ThirdParty Server";
            this.rbtThirdPartyServer.UseVisualStyleBackColor = true;
            this.rbtThirdPartyServer.CheckedChanged += new System.EventHandler(this.rbtThirdPartyServer_CheckedChanged);
            // 
            // rbtDrarenoServer
            // 
            this.rbtDrarenoServer.Checked = true;
            this.rbtDrarenoServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtDrarenoServer.Location = new System.Drawing.Point(38, 3);
            this.rbtDrarenoServer.Name = "rbtDrarenoServer";
            this.rbtDrarenoServer.Size = new System.Drawing.Size(125, 24);
            this.rbtDrarenoServer.TabIndex = 30;
            this.rbtDrarenoServer.TabStop = true;
            this.rbtDrarenoServer.Text = "DRARENO Ipp Server";
            this.rbtDrarenoServer.UseVisualStyleBackColor = true;
            this.rbtDrarenoServer.CheckedChanged += new System.EventHandler(this.rbtDrarenoServer_CheckedChanged);
            // 
            // pnlOnlineRemote
            // 
            this.pnlOnlineRemote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOnlineRemote.Controls.Add(this.rbtRemote);
            this.pnlOnlineRemote.Controls.Add(this.rbtOnline);
            this.pnlOnlineRemote.Location = new System.Drawing.Point(8, 61);
            this.pnlOnlineRemote.Name = "pnlOnlineRemote";
            this.pnlOnlineRemote.Size = new System.Drawing.Size(325, 30);
            this.pnlOnlineRemote.TabIndex = 30;
            // 
            // rbtRemote
            // 
            this.rbtRemote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtRemote.Location = new System.Drawing.Point(167, 3);
            this.rbtRemote.Name = "rbtRemote";
            this.rbtRemote.Size = new System.Drawing.Size(114, 24);
            this.rbtRemote.TabIndex = 30;
            this.rbtRemote.Text = "Remote";
            this.rbtRemote.UseVisualStyleBackColor = true;
            this.rbtRemote.CheckedChanged += new System.EventHandler(this.rbtRemote_CheckedChanged);
            // 
            // rbtOnline
            // 
            this.rbtOnline.Checked = true;
            this.rbtOnline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtOnline.Location = new System.Drawing.Point(38, 3);
            this.rbtOnline.Name = "rbtOnline";
            this.rbtOnline.Size = new System.Drawing.Size(109, 24);
            this.rbtOnline.TabIndex = 29;
            this.rbtOnline.TabStop = true;
            this.rbtOnline.Text = "Online";
            this.rbtOnline.UseVisualStyleBackColor = true;
            this.rbtOnline.CheckedChanged += new System.EventHandler(this.rbtOnline_CheckedChanged);
            // 
            // lblNewEnvName
            // 
            this.lblNewEnvName.Location = new System.Drawing.Point(8, 19);
            this.lblNewEnvName.Name = "lblNewEnvName";
            this.lblNewEnvName.Size = new System.Drawing.Size(312, 16);
            this.lblNewEnvName.TabIndex = 17;
            this.lblNewEnvName.Text = "name of new environment";
            // 
            // tbxNewEnvName
            // 
            this.tbxNewEnvName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxNewEnvName.Location = new System.Drawing.Point(8, 35);
            this.tbxNewEnvName.Name = "tbxNewEnvName";
            this.tbxNewEnvName.Size = new System.Drawing.Size(325, 20);
            this.tbxNewEnvName.TabIndex = 10;
            this.tbxNewEnvName.TextChanged += new System.EventHandler(this.tbxNewEnvName_TextChanged);
            // 
            // btnPnlNewCancel
            // 
            this.btnPnlNewCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPnlNewCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPnlNewCancel.Location = new System.Drawing.Point(136, 312);
            this.btnPnlNewCancel.Name = "btnPnlNewCancel";
            this.btnPnlNewCancel.Size = new System.Drawing.Size(96, 24);
            this.btnPnlNewCancel.TabIndex = 26;
            this.btnPnlNewCancel.Text = "Cancel";
            this.btnPnlNewCancel.Click += new System.EventHandler(this.btnPnlNewCancel_Click);
            // 
            // btnPnlNewOK
            // 
            this.btnPnlNewOK.Enabled = false;
            this.btnPnlNewOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPnlNewOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPnlNewOK.Location = new System.Drawing.Point(240, 312);
            this.btnPnlNewOK.Name = "btnPnlNewOK";
            this.btnPnlNewOK.Size = new System.Drawing.Size(96, 24);
            this.btnPnlNewOK.TabIndex = 25;
            this.btnPnlNewOK.Text = "OK";
            this.btnPnlNewOK.Click += new System.EventHandler(this.btnPnlNewOK_Click);
            // 
            // tpEdit
            // 
            this.tpEdit.BackColor = System.Drawing.Color.White;
            this.tpEdit.Location = new System.Drawing.Point(4, 25);
            this.tpEdit.Name = "tpEdit";
            this.tpEdit.Padding = new System.Windows.Forms.Padding(3);
            this.tpEdit.Size = new System.Drawing.Size(1178, 351);
            this.tpEdit.TabIndex = 1;
            this.tpEdit.Text = "Edit";
            // 
            // tpDelete
            // 
            this.tpDelete.BackColor = System.Drawing.Color.White;
            this.tpDelete.Controls.Add(this.btnPnlDeleteCancel);
            this.tpDelete.Controls.Add(this.gbDelEnv);
            this.tpDelete.Location = new System.Drawing.Point(4, 25);
            this.tpDelete.Name = "tpDelete";
            this.tpDelete.Padding = new System.Windows.Forms.Padding(3);
            this.tpDelete.Size = new System.Drawing.Size(1178, 351);
            this.tpDelete.TabIndex = 2;
            this.tpDelete.Text = "Delete";
            // 
            // btnPnlDeleteCancel
            // 
            this.btnPnlDeleteCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPnlDeleteCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPnlDeleteCancel.Location = new System.Drawing.Point(136, 312);
            this.btnPnlDeleteCancel.Name = "btnPnlDeleteCancel";
            this.btnPnlDeleteCancel.Size = new System.Drawing.Size(96, 24);
            this.btnPnlDeleteCancel.TabIndex = 27;
            this.btnPnlDeleteCancel.Text = "Cancel";
            this.btnPnlDeleteCancel.Click += new System.EventHandler(this.btnPnlDeleteCancel_Click_1);
            // 
            // gbDelEnv
            // 
            this.gbDelEnv.Controls.Add(this.panel1);
            this.gbDelEnv.Controls.Add(this.lblDelEnvName);
            this.gbDelEnv.Controls.Add(this.btnDelete);
            this.gbDelEnv.Location = new System.Drawing.Point(6, 6);
            this.gbDelEnv.Name = "gbDelEnv";
            this.gbDelEnv.Size = new System.Drawing.Size(345, 128);
            this.gbDelEnv.TabIndex = 25;
            this.gbDelEnv.TabStop = false;
            this.gbDelEnv.Text = "Delete Environment";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cbxEnvToDelete);
            this.panel1.Location = new System.Drawing.Point(11, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(191, 21);
            this.panel1.TabIndex = 26;
            // 
            // cbxEnvToDelete
            // 
            this.cbxEnvToDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxEnvToDelete.FormattingEnabled = true;
            this.cbxEnvToDelete.Location = new System.Drawing.Point(0, -1);
            this.cbxEnvToDelete.Name = "cbxEnvToDelete";
            this.cbxEnvToDelete.Size = new System.Drawing.Size(191, 21);
            this.cbxEnvToDelete.TabIndex = 25;
            // 
            // lblDelEnvName
            // 
            this.lblDelEnvName.Location = new System.Drawing.Point(9, 21);
            this.lblDelEnvName.Name = "lblDelEnvName";
            this.lblDelEnvName.Size = new System.Drawing.Size(312, 16);
            this.lblDelEnvName.TabIndex = 17;
            this.lblDelEnvName.Text = "name of environment to delete";
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDelete.Location = new System.Drawing.Point(241, 92);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 20);
            this.btnDelete.TabIndex = 24;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // Advanced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ftcAdvanced);
            this.Name = "Advanced";
            this.Size = new System.Drawing.Size(1186, 380);
            this.VisibleChanged += new System.EventHandler(this.Advanced_VisibleChanged);
            this.ftcAdvanced.ResumeLayout(false);
            this.tpNew.ResumeLayout(false);
            this.pnlIppExecutable.ResumeLayout(false);
            this.pnlIppExecutable.PerformLayout();
            this.pnlDriverExecutable.ResumeLayout(false);
            this.pnlDriverExecutable.PerformLayout();
            this.pnlGetMachSer.ResumeLayout(false);
            this.pnlIppServerAdr.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pnlControllerAdr.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.pnlMachType.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlThirdParty.ResumeLayout(false);
            this.pnlThirdParty.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlSerial.ResumeLayout(false);
            this.pnlSerial.PerformLayout();
            this.gbNewEnv.ResumeLayout(false);
            this.gbNewEnv.PerformLayout();
            this.pnlController.ResumeLayout(false);
            this.pnlIppServer.ResumeLayout(false);
            this.pnlOnlineRemote.ResumeLayout(false);
            this.tpDelete.ResumeLayout(false);
            this.gbDelEnv.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Write-only. Assigning a name fills the new-environment name box and, if an environment
        /// of that name exists, copies its machine address into the address combo.
        /// </summary>
        public string SelEnvName
        {
            set
            {
                this.selEnvName = value;
                // Setting this text raises TextChanged, so CheckInputsForOK re-evaluates the OK
                // button right away.
                this.tbxNewEnvName.Text = this.selEnvName;
                QDSEnvironment env = ((StartForm)this.ParentForm).Environments.GetEnvByName(this.selEnvName);
                // For an unknown name the address combo keeps whatever text it already had.
                if (env != null)
                {
                    this.cbxMachineAdr.Text = env.MachineAddress;
                }
                this.cbxMachineAdr.Focus();
                // Together with the next line this leaves the caret at the end of the address. For
                // example, "COM1:" ends with SelectionStart 5, so the user can append to it
                // directly.
                this.cbxMachineAdr.Select(1, 0);
                this.cbxMachineAdr.SelectionStart = this.cbxMachineAdr.Text.Length;
            }
        }

        /// <summary>
        /// Each control gets its text from the parent by key. "cancel" and "delete" are each
        /// applied to two controls. Controls not listed here, such as the panel labels on the New
        /// tab, keep their designer text.
        /// </summary>
        public void SetLanguage(string lng)
        {
            StartForm tmpParent = (StartForm)this.ParentForm;
            tmpParent.SetLangString("newEnv", this.gbNewEnv);
            tmpParent.SetLangString("delEnv", this.gbDelEnv);
            tmpParent.SetLangString("envName", this.lblNewEnvName);
            tmpParent.SetLangString("delName", this.lblDelEnvName);
            tmpParent.SetLangString("machineAdr", this.lblMachineAdr);
            tmpParent.SetLangString("cancel", this.btnPnlNewCancel);
            tmpParent.SetLangString("cancel", this.btnPnlDeleteCancel);
            tmpParent.SetLangString("ok", this.btnPnlNewOK);
            tmpParent.SetLangString("delete", this.btnDelete);
            tmpParent.SetLangString("new", this.tpNew);
            tmpParent.SetLangString("edit", this.tpEdit);
            tmpParent.SetLangString("delete", this.tpDelete);

        }

        /// <summary>
        /// visible changed
        /// </summary>
        private void Advanced_VisibleChanged(object sender, System.EventArgs e)
        {
            // VisibleChanged fires on both show and hide, and each time resets to the New tab. The
            // handler is called directly so the refresh also happens when New was already selected
            // and no SelectedIndexChanged event is raised.
            this.ftcAdvanced.SelectedIndex = 0;
            this.ftcAdvanced_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Btn new canceled 
        /// </summary>
        private void btnPnlNewCancel_Click(object sender, System.EventArgs e)
        {
            // Hiding the control raises VisibleChanged, which puts the tabs back on New for the
            // next time it is shown.
            this.Visible = false;
        }

        private void btnPnlDeleteCancel_Click_1(object sender, System.EventArgs e)
        {
            // Same effect as Cancel on the New tab: hiding resets the tab selection through
            // VisibleChanged.
            this.Visible = false;
        }

        /// <summary>
        /// new environment
        /// </summary>
        private void btnPnlNewOK_Click(object sender, System.EventArgs e)
        {
            // Reads the name once, trimmed. It is used both as the lookup key and as the name
            // given to CreateOrChangeEnv.
            string name = this.tbxNewEnvName.Text.Trim();
            // Any branch that does not assign the name leaves this value, and it still goes to
            // EnvCreated below. That covers a failed Leitz lookup.
            string createdEnvName = "empty";
            // OK is enabled only for names of at least 3 characters, so this returns quietly for a
            // blank name if the handler is reached another way.
            if (name.Trim().Length == 0)
            {
                return;
            }
            //ask if existing envy change
            if (((StartForm)this.ParentForm).Environments.Contains(name))
            {
                // Overwriting an existing environment needs confirmation. Button2 (No) is the
                // default, so pressing Enter keeps the old one.
                DialogResult dr = MessageBox.Show(this,
                    ((StartForm)this.ParentForm).GetLangString("ChangeExisting"),
                    ((StartForm)this.ParentForm).GetLangString("Attention"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
                if (dr != DialogResult.Yes)
                {
                    return;
                }
            }

            // Remote: machine type "RMT" with the serial from the text box, which
            // SetVisibleControls presets to "4711". The empty protocol means an existing
            // environment keeps its MachineProtocol.
            if (this.rbtRemote.Checked == true)
            {
                CreateOrChangeEnv(name, "RMT", this.tbxSerial.Text, "", "", null, null, null, null, false, null, false);
                createdEnvName = name;
            }
            else if (this.rbtOnline.Checked == true)
            {
                if (this.rbtDrarenoServer.Checked == true)
                {
                    if (this.rbtLEITZ.Checked == true)
                    {
                        string nAdr = this.cbxMachineAdr.Text.Trim().ToUpper();
                        if ((nAdr.StartsWith("COM")) && (!nAdr.EndsWith(":")))
                        {
                            nAdr = nAdr + ":";
                        }
                        // Asks the machine at this address for its class and serial. A null result
                        // or class "RMT" is treated as no machine found.
                        string[] ser = GetMachineClassAndSerial(nAdr);
                        if ((ser == null) || (ser[0] == "RMT"))
                        {
                            StringBuilder emess = new StringBuilder();
                            emess.Append("At ");
                            emess.Append(nAdr);
                            emess.Append(" we couldn't find a machine !\n ");
                            emess.Append("Please check connection to machine !");
                            MessageBox.Show(this, emess.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Class and serial come from the lookup rather than from the form. The
                            // address is stored in its normalised form, with "Leitz" protocol and
                            // "MW" extension.
                            CreateOrChangeEnv(name, ser[0], ser[1], nAdr, "Leitz", "MW", null, null, null, true, null, false);
                            createdEnvName = name;
                        }
                    }
                    else if (this.rbtVIM.Checked == true)
                    {
                        string ty = this.cbxMachTyp.Text.Trim();
                        string se = this.tbxSerial.Text.Trim();
                        string de = this.tbxDriverExecutable.Text.Trim();
                        // The virtual machine uses fixed local addresses for the controller and
                        // the IPP server, and asks for the selected driver executable to be
                        // started.
                        QDSEnvironment tmpEnv = CreateOrChangeEnv(name, ty, se, "127.0.0.1 2001", "Leitz", "MW", "127.0.0.1 1294", null, null, true, de, true);
                        // The returned environment is adjusted after CreateOrChangeEnv, so these
                        // three settings apply only to the virtual-machine path.
                        tmpEnv.DriverShowConsole = false;
                        tmpEnv.IppSrvShowConsole = false;
                        tmpEnv.SettingsMode = "Random";
                        createdEnvName = name;
                    }
                    else if (this.rbtSIM.Checked == true)
                    {
                        string ippAdr = this.cbxIppServerAdr.Text.Trim().ToUpper();
                        CreateOrChangeEnv(name, "SIM", "0815", "127.0.0.1 2001", "Simula", "MW", ippAdr, null, null, true, null, false);
                        createdEnvName = name;
                    }
                }
                else if (this.rbtThirdPartyServer.Checked == true)
                {
                    // Both third-party branches store machine address "None", protocol "IppDME"
                    // and a single-space protocol extension, with class and serial taken from the
                    // third-party fields.
                    string ty = this.cbxTPMachineClass.Text.Trim();
                    string se = this.tbxTPMachineSerial.Text.Trim();
                    if (this.chbStartServer.Checked == true)
                    {
                        string thirdPartyIppServer = this.tbxIppExecutable.Text.Trim();
                        string thirdPartyIppServerArgs = this.tbxIppCmdLineArgs.Text.Trim();
                        // When the server is to be started, its address is fixed to the local
                        // default, and the executable path and arguments are stored with
                        // IppSrvRunExecutable set to true.
                        CreateOrChangeEnv(name, ty, se, "None", "IppDME", " ", "127.0.0.1 1294", thirdPartyIppServer, thirdPartyIppServerArgs, true, null, false);
                        createdEnvName = name;
                    }
                    else
                    {
                        string ippAdr = this.cbxIppServerAdr.Text.Trim();
                        // Without starting a server, the typed IPP address is used as entered,
                        // without upper-casing, and IppSrvRunExecutable is false.
                        CreateOrChangeEnv(name, ty, se, "None", "IppDME", " ", ippAdr, null, null, false, null, false);
                        createdEnvName = name;
                    }
                }
            }
            //notify environment was created
            ((StartForm)this.ParentForm).EnvCreated(createdEnvName);
            // The control is hidden even after a failed Leitz lookup, once EnvCreated has been
            // called.
            this.Visible = false;
        }

        /// <summary>
        /// look for machine addr type serial
        /// </summary>
        private string[] GetMachineClassAndSerial(string address)
        {
            // Passed as the first argument of the resolver call below.
            string thirdPartyIpp = "";
            this.lblLookingForMachine1.Text = ((StartForm)this.ParentForm).GetLangString("lookupMachine");
            this.lblLookingForMachine2.Text = "";
            // Refresh paints the status text at once. The thread then blocks in Sleep and in the
            // resolver call, so without it the message would not appear until afterwards.
            this.Refresh();
            // Blocks the UI thread for 500 ms before the query starts.
            System.Threading.Thread.Sleep(500);
            string[] ser = ((StartForm)this.ParentForm).IMResolver.GetMachineClassAndSerial(thirdPartyIpp, address);
            // The null-conditional index keeps a null result from throwing here. In that case the
            // labels show only their captions.
            this.lblLookingForMachine1.Text = ((StartForm)this.ParentForm).GetLangString("machineClass") + " " + ser?[0];
            this.lblLookingForMachine2.Text = ((StartForm)this.ParentForm).GetLangString("serialNo") + " " + ser?[1];
            this.Refresh();
            // The found class and serial stay visible for one second, then both labels are
            // cleared. The result, possibly null, is returned to btnPnlNewOK_Click.
            System.Threading.Thread.Sleep(1000);
            this.lblLookingForMachine1.Text = "";
            this.lblLookingForMachine2.Text = "";
            return ser;
        }

        /// <summary>
        /// creates or changes envy
        /// </summary>
        private QDSEnvironment CreateOrChangeEnv(string envName, string machTyp, string machSer, string machAddr, string machProto, string useDMEProtocolExt, string ippServerAdr, string ippServerExe, string ippServerArgs, bool ippRunExe, string driverExe, bool driverRunExe)
        {
            QDSEnvironment tmpEnv;
            // An existing environment is changed in place. Otherwise a new one is built under the
            // collection's RegPathEnv, and this method does not add it to the Environments
            // collection itself.
            if (((StartForm)this.ParentForm).Environments.Contains(envName) == true)
            {
                tmpEnv = ((StartForm)this.ParentForm).Environments.GetEnvByName(envName);
            }
            else
            {
                tmpEnv = new QDSEnvironment(((StartForm)this.ParentForm).Environments.RegPathEnv, envName);
            }
            tmpEnv.MachineType = machTyp;
            tmpEnv.MachineSerial = machSer;
            // The key name is type plus serial; for example, "PMM" and "4711" give "PMM4711". The
            // same string goes to all three Create...Key calls, each made before the properties of
            // its group are assigned.
            tmpEnv.CreateMachineKey(machTyp + machSer);
            tmpEnv.MachineAddress = machAddr;
            // Null or blank optional values are skipped, so a changed environment keeps its
            // earlier protocol, IPP address, executables and arguments. MachineAddress,
            // UseDMEProtocolExt and both run flags are always overwritten.
            if ((machProto != null) && (machProto.Trim().Length > 0))
            {
                tmpEnv.MachineProtocol = machProto;
            }
            tmpEnv.UseDMEProtocolExt = useDMEProtocolExt;
            tmpEnv.CreateMachIppServerKey(machTyp + machSer);
            if ((ippServerAdr != null) && (ippServerAdr.Trim().Length > 0))
            {
                tmpEnv.IppSrvIppServerAddress = ippServerAdr;
            }
            if ((ippServerExe != null) && (ippServerExe.Trim().Length > 0))
            {
                tmpEnv.IppSrvExecutable = ippServerExe;
            }
            if ((ippServerArgs != null) && (ippServerArgs.Trim().Length > 0))
            {
                tmpEnv.IppSrvExecutableArgs = ippServerArgs;
            }
            tmpEnv.IppSrvRunExecutable = ippRunExe;
            // Both startup sync timeouts are fixed at 60 for every environment written here.
            tmpEnv.IppSrvStartupSyncTimeOut = 60;
            tmpEnv.CreateMachDriverKey(machTyp + machSer);
            if ((driverExe != null) && (driverExe.Trim().Length > 0))
            {
                tmpEnv.DriverExecutable = driverExe;
            }
            tmpEnv.DriverRunExecutable = driverRunExe;
            tmpEnv.DriverStartupSyncTimeOut = 60;
            // Returned so the virtual-machine branch can set further properties on the same
            // object.
            return tmpEnv;
        }

        /// <summary>
        /// select IPP server exe
        /// </summary>
        private void btnSelectIppExecutable_Click(object sender, System.EventArgs e)
        {
            // The dialog has no filter, so any file can be chosen. On cancel the text box is left
            // unchanged. Setting its text raises TextChanged and re-runs CheckInputsForOK.
            OpenFileDialog open = new OpenFileDialog();
            DialogResult dr = open.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                this.tbxIppExecutable.Text = open.FileName;
            }
        }

        /// <summary>
        /// select driver exe
        /// </summary>
        private void btnSelectDriverExecutable_Click(object sender, System.EventArgs e)
        {
            // Works the same as the IPP executable picker, but fills the driver path that the
            // virtual-machine check requires to be at least 8 characters long.
            OpenFileDialog open = new OpenFileDialog();
            DialogResult dr = open.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                this.tbxDriverExecutable.Text = open.FileName;
            }
        }

        private void btnPnlDeleteCancel_Click(object sender, System.EventArgs e)
        {
            this.Visible = false;
        }


        /// <summary>
        /// Only the Delete tab (index 2) needs preparation: its combo is refilled with the current
        /// environment names. The panel layout is refreshed for every tab.
        /// </summary>
        private void ftcAdvanced_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int selIndex = this.ftcAdvanced.SelectedIndex;
            switch (selIndex)
            {
                case 2:
                    //delete
                    this.cbxEnvToDelete.Items.Clear();
                    foreach (QDSEnvironment env in ((StartForm)this.ParentForm).Environments.Values)
                    {
                        this.cbxEnvToDelete.Items.Add(env.EnvName);
                    }
                    break;
            }
            SetVisibleControls();
        }

        /// <summary>
        /// delete environment
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is restored at the end whether or not a name was entered.
            this.Cursor = Cursors.WaitCursor;
            string name = this.cbxEnvToDelete.Text.Trim();
            // An empty selection does nothing. Any other text, even a name that matches no
            // environment, still rebuilds the collection and the lists below.
            if ((name != null) && (name.Length > 0))
            {
                // The combo text is cleared first, so the deleted name is not left selected after
                // the refill.
                this.cbxEnvToDelete.Text = "";
                QDSEnvironment env = ((StartForm)this.ParentForm).Environments.GetEnvByName(name);
                if (env != null)
                {
                    // The environment is removed from both the current-user and the local-machine
                    // registry hives.
                    env.DeleteInHKCU();
                    env.DeleteInHKLM();
                }
                //renew list
                ((StartForm)this.ParentForm).Environments = new EnvCollection();
                // The combo is refilled from the newly built collection, so the deleted name no
                // longer appears.
                this.cbxEnvToDelete.Items.Clear();
                foreach (QDSEnvironment envir in ((StartForm)this.ParentForm).Environments.Values)
                {
                    this.cbxEnvToDelete.Items.Add(envir.EnvName);
                }
                //update list of environments in main window
                ((StartForm)this.ParentForm).FillListView();                
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each of these input handlers only re-runs CheckInputsForOK, so the OK button follows
        /// every keystroke in the fields it checks.
        /// </summary>
        private void tbxNewEnvName_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void cbxMachineAdr_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void cbxIppServerAdr_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void tbxSerial_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void tbxIppExecutable_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        /// <summary>
        /// This combo is a DropDownList, whose text changes only through selection, so
        /// SelectedIndexChanged is the event used here.
        /// </summary>
        private void cbxTPMachineClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void tbxTPMachineSerial_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void cbxMachTyp_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void tbxDriverExecutable_TextChanged(object sender, System.EventArgs e)
        {
            CheckInputsForOK();
        }

        private void rbtRemote_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on both buttons of a group when the choice flips, so the panels
            // are laid out twice; the second pass sees the final state.
            this.SetVisibleControls();
        }

        private void rbtOnline_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetVisibleControls();
        }

        private void rbtThirdPartyServer_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetVisibleControls();
        }

        private void rbtDrarenoServer_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetVisibleControls();
        }

        private void rbtLEITZ_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the button that became checked triggers a relayout, which avoids a redundant
            // pass when the Leitz button turns off.
            if (this.rbtLEITZ.Checked == true)
            {
                this.SetVisibleControls();
            }
        }

        private void rbtVIM_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rbtVIM.Checked == true)
            {
                this.SetVisibleControls();
                // SetVisibleControls first writes "4711" into the serial box for this path, and
                // SetTbxSerial then clears it. The user must therefore type a serial of at least 3
                // characters before OK is enabled.
                SetTbxSerial();
            }
        }

        private void rbtSIM_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetVisibleControls();
        }

        private void chbStartServer_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetVisibleControls();
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so OK is re-checked. Focus and caret placement
        /// prepare the box for typing.
        /// </summary>
        private void SetTbxSerial()
        {
            this.tbxSerial.Text = "";
            this.tbxSerial.Focus();
            this.tbxSerial.Select(1, 0);
            this.tbxSerial.SelectionStart = this.tbxSerial.Text.Length;
        }

        private void SetVisibleControls()
        {
            // These three panels start hidden, and only the branch below that needs one shows it
            // again.
            this.pnlIppExecutable.Visible = false;
            this.pnlIppServerAdr.Visible = false;
            this.pnlMachType.Visible = false;
            if (this.rbtRemote.Checked == true)
            {
                this.pnlIppServer.Visible = false;
                this.pnlIppServerAdr.Visible = false;
                this.pnlController.Visible = false;
                this.pnlControllerAdr.Visible = false;
                this.pnlGetMachSer.Visible = false;
                this.pnlThirdParty.Visible = false;

                // The Remote path presets serial "4711", which already meets its 3-character
                // minimum, so a valid name alone enables OK.
                this.tbxSerial.Text = "4711";
                this.pnlSerial.Location = new Point(180, 100);
                this.pnlSerial.Visible = true;
                this.pnlDriverExecutable.Visible = false;
                this.pnlMachType.Visible = false;

            }
            else if (this.rbtOnline.Checked == true)
            {
                // Online clears and hides the serial box. Only the virtual-machine branch below
                // fills and shows it again.
                this.tbxSerial.Text = "";
                this.pnlSerial.Visible = false;

                this.pnlIppServer.Visible = true;
                if (this.rbtDrarenoServer.Checked == true)
                {
                    this.pnlIppServerAdr.Visible = false;
                    this.pnlThirdParty.Visible = false;
                    this.pnlDriverExecutable.Visible = false;
                    this.pnlController.Visible = true;
                    // The controller address and the simulator's IPP server address share point
                    // (14, 250). Only one of them is shown at a time.
                    this.pnlControllerAdr.Location = new Point(14, 250);
                    this.pnlControllerAdr.Visible = true;
                    if (this.rbtLEITZ.Checked == true)
                    {
                        // Leitz shows the lookup status panel above the address, because its class
                        // and serial are read from the machine.
                        this.pnlGetMachSer.Location = new Point(14, 210);
                        this.pnlGetMachSer.Visible = true;
                        this.pnlSerial.Visible = false;
                        this.pnlMachType.Visible = false;
                    }
                    else if (this.rbtVIM.Checked == true)
                    {
                        this.pnlGetMachSer.Visible = false;
                        this.pnlMachType.Location = new Point(190, 145);
                        this.pnlMachType.Visible = true;
                        this.pnlDriverExecutable.Location = new Point(14, 210);
                        this.pnlDriverExecutable.Visible = true;
                        this.tbxSerial.Text = "4711";
                        this.pnlSerial.Location = new Point(190, 168);
                        this.pnlSerial.Visible = true;
                        // The virtual machine hides the controller address, because
                        // btnPnlNewOK_Click stores a fixed local address for it.
                        this.pnlControllerAdr.Visible = false;
                    }
                    else if (this.rbtSIM.Checked == true)
                    {
                        // The simulator needs no controller address; it only asks for the IPP
                        // server address.
                        this.pnlControllerAdr.Visible = false;
                        this.pnlIppServerAdr.Location = new Point(14, 250);
                        this.pnlIppServerAdr.Visible = true;
                        this.pnlGetMachSer.Visible = false;
                    }
                }
                else if (this.rbtThirdPartyServer.Checked == true)
                {
                    this.pnlDriverExecutable.Visible = false;
                    this.pnlController.Visible = false;
                    this.pnlControllerAdr.Visible = false;
                    this.pnlGetMachSer.Visible = false;
                    // Third-party setup replaces the controller choice with the class, serial and
                    // start-server fields.
                    this.pnlThirdParty.Location = new Point(14, 143);
                    this.pnlThirdParty.Visible = true;
                    if (this.chbStartServer.Checked == true)
                    {
                        // With the start-server box ticked, the executable panel takes the spot
                        // the address panel would use, and vice versa.
                        this.pnlIppExecutable.Location = new Point(14, 198);
                        this.pnlIppExecutable.Visible = true;
                    }
                    else
                    {
                        this.pnlIppServerAdr.Location = new Point(14, 198);
                        this.pnlIppServerAdr.Visible = true;
                    }

                }
            }
            // The OK state is recomputed after every layout change, because different branches
            // require different fields.
            CheckInputsForOK();
        }

        private void CheckInputsForOK()
        {
            // OK starts disabled, each failed check returns early, and only a run that passes
            // every check for the current choice reaches the final enable.
            this.btnPnlNewOK.Enabled = false;
            // All checks use trimmed length only. For example, "ab" blocks OK and "Lab1" passes.
            if (this.tbxNewEnvName.Text.Trim().Length < 3)
            {
                //name to short
                return;
            }
            if (this.rbtOnline.Checked == true)
            {
                if (this.rbtDrarenoServer.Checked == true)
                {
                    if (this.rbtLEITZ.Checked == true)
                    {
                        // A Leitz controller needs an address of at least 3 characters, for
                        // example "COM1:". The simulator branch has no check beyond the name.
                        if (this.cbxMachineAdr.Text.Trim().Length < 3)
                        {
                            //adress to short
                            return;
                        }
                    }
                    else if (this.rbtVIM.Checked == true)
                    {
                        if (this.cbxMachTyp.Text.Trim().Length < 3)
                        {
                            //type to short
                            return;
                        }
                        if (this.tbxSerial.Text.Trim().Length < 3)
                        {
                            //serial to short
                            return;
                        }
                        // Driver paths need at least 8 characters. For example, "C:\d.exe" is
                        // exactly 8 and passes.
                        if (this.tbxDriverExecutable.Text.Trim().Length < 8)
                        {
                            //exe to short
                            return;
                        }
                    }
                }
                else if (this.rbtThirdPartyServer.Checked == true)
                {
                    // Every listed class has 3 letters, so this fails only while nothing is
                    // selected.
                    if (this.cbxTPMachineClass.Text.Trim().Length < 3)
                    {
                        //class to short
                        return;
                    }
                    if (this.tbxTPMachineSerial.Text.Trim().Length < 3)
                    {
                        //serial to short
                        return;
                    }
                    if (this.chbStartServer.Checked == true)
                    {
                        // When the server is to be started, the executable path needs at least 8
                        // characters; otherwise the IPP address needs at least 3.
                        if (this.tbxIppExecutable.Text.Trim().Length < 8)
                        {
                            //exe to short
                            return;
                        }
                    }
                    else
                    {
                        if (this.cbxIppServerAdr.Text.Trim().Length < 3)
                        {
                            //ippsrv adr to short
                            return;
                        }
                    }
                }
            }
            else if (this.rbtRemote.Checked == true)
            {
                // The Remote serial needs at least 3 characters. SetVisibleControls presets
                // "4711", so this passes unless the user shortens it.
                if (this.tbxSerial.Text.Trim().Length < 3)
                {
                    //serial to short
                    return;
                }
            }
            this.btnPnlNewOK.Enabled = true;
        }

    }
}
