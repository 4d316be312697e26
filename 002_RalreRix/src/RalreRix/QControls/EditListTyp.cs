/*
 * A WinForms user control for choosing how a bound item list or popup list gets its entries: no
 * list, database objects, a named global list, or a locally edited list. The constructor builds
 * the designer controls, adds a hidden EditItemList and wires all four radio buttons to one
 * handler. Setting BindTo copies the selected list into the controls and checks the radio matching
 * its Typ, and CheckedChanged then runs the handler that shows only that mode's controls.
 * GetBindFromForm writes the controls back, so BindTo must be set before it.
 */
namespace RalreRix.QControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using CyveRio.DsgControls;
	using static CyveRio.DsgControls.Util;

	public class EditListTyp : System.Windows.Forms.UserControl, IToolTip
	{
		private BindTo bindTo;
		private RalreRix.QControls.EditItemList ucEditList;

		private System.Windows.Forms.RadioButton rbtListNone;
		private System.Windows.Forms.RadioButton rbtListLocal;
		private System.Windows.Forms.RadioButton rbtListGlobal;
		private System.Windows.Forms.RadioButton rbtListFrom;

		private RalreRix.Controls.LabeledTextBox lbtItemListFrom;
		private RalreRix.Controls.LabeledComboBox lbcItemListName;
		/// <summary>
		/// Chooses whether bindTo.ItemList or bindTo.PopupList is edited, and whether the
		/// MultiExtended checkbox can appear.
		/// </summary>
		private ItemListListTyp typ;
		private System.Windows.Forms.ToolTip toolTip1;
		private RalreRix.Controls.LabeledComboBox lbcItemListSubTyp;
		private System.Windows.Forms.CheckBox chbMultiExt;
		private System.Windows.Forms.CheckBox chbAddEmptyItem;
		private System.ComponentModel.IContainer components;

		public EditListTyp(int width, ItemListListTyp _typ)
		{
			this.typ = _typ;
			InitializeComponent();
			// A zero or negative width falls back to 300.
			this.Width = width > 0 ? width : 300;
			this.ucEditList = new RalreRix.QControls.EditItemList(this.Width);
			// The editor starts at the name combo's left edge (255) and fills the rest of the
			// width, e.g. 672 - 255 = 417 pixels.
			this.ucEditList.Size = new Size(this.Width - this.lbcItemListName.Left, this.Height);
			this.ucEditList.Location = new Point(this.lbcItemListName.Left, 0);
			this.ucEditList.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			// Stays hidden until the local list radio is chosen.
			this.ucEditList.Visible = false;
            this.Controls.Add(this.ucEditList);

			this.rbtListNone.CheckedChanged		+= new EventHandler(rbtList_CheckedChanged);
			this.rbtListLocal.CheckedChanged	+= new EventHandler(rbtList_CheckedChanged);
			this.rbtListGlobal.CheckedChanged	+= new EventHandler(rbtList_CheckedChanged);
			this.rbtListFrom.CheckedChanged		+= new EventHandler(rbtList_CheckedChanged);
			Util.SetLanguageDependStrings(this, this.typ.ToString());
		}

		public BindTo BindTo
		{
			get { return this.bindTo; }
			set 
			{ 
				this.bindTo = value; 
				// Everything below reads from the list that typ selects, so ucEditList and the
				// text fields always show the same list object.
				if (this.typ == ItemListListTyp.ItemList)
				{
					this.ucEditList.ItemList = this.bindTo.ItemList;
					this.lbcItemListName.Text = this.bindTo.ItemList.QdsName;
					this.lbtItemListFrom.Text = this.bindTo.ItemList.From;
					this.chbAddEmptyItem.Checked = this.bindTo.ItemList.AddEmptyItem;
				}
				else
				{
					this.ucEditList.ItemList = this.bindTo.PopupList;
					this.lbcItemListName.Text = this.bindTo.PopupList.QdsName;
					this.lbtItemListFrom.Text = this.bindTo.PopupList.From;
					this.chbAddEmptyItem.Checked = this.bindTo.PopupList.AddEmptyItem;
					// An empty MultiExtended counts as checked, like "Y"; any other value, or a
					// list whose ListTyp is not PopupList, leaves it unchecked.
					this.chbMultiExt.Checked = this.ucEditList.ItemList.ListTyp == ItemListListTyp.PopupList && 
						(this.bindTo.MultiExtended == "Y" || this.bindTo.MultiExtended == "");
				}

				// Checking a radio raises CheckedChanged, which sets visibility and writes the
				// same Typ back. A Typ outside these four cases changes no radio.
				switch (this.ucEditList.ItemList.Typ)
				{
					case DBListTyp.None:		this.rbtListNone.Checked = true; break;
					case DBListTyp.DBObjects:	this.rbtListFrom.Checked = true; break;
					case DBListTyp.GlobalList:	this.rbtListGlobal.Checked = true; break;
					case DBListTyp.LocalList:	this.rbtListLocal.Checked = true; break;
				}
			}
		}
		public ToolTip toolTip
		{
			get { return this.toolTip1; }
			set { this.toolTip1 = value; }
		}

		/// <summary>
		/// Copies the form back into bindTo; a null bindTo throws here.
		/// </summary>
		public void GetBindFromForm()
		{
			ItemList itemList = null;
			itemList = this.typ == ItemListListTyp.ItemList ? this.bindTo.ItemList : this.bindTo.PopupList;
			if (this.typ == ItemListListTyp.PopupList)
			{
				// Written only for popup lists, though the None branch below sets "Y" for either
				// typ.
				this.bindTo.MultiExtended = this.chbMultiExt.Checked ? "Y" : "N";
			}
			if (itemList != null)
			{
				// Each branch nulls the fields the chosen source does not use, so values typed in
				// another mode are not saved; every branch except local also empties Items.
				if (this.rbtListNone.Checked)
				{
					itemList.From = null;
					itemList.AddEmptyItem = false;
					itemList.SubTyp = null;
					itemList.QdsName = null;
					itemList.Items.Clear();
					this.bindTo.MultiExtended = "Y";
				}
				else if (this.rbtListFrom.Checked)
				{
					itemList.From = this.lbtItemListFrom.Text;
					itemList.AddEmptyItem = this.chbAddEmptyItem.Checked ? true : false;
					itemList.SubTyp = this.lbcItemListSubTyp.Text;
					itemList.QdsName = null;
					itemList.Items.Clear();
				}
				else if (this.rbtListGlobal.Checked)
				{
					itemList.From = null;
					itemList.AddEmptyItem = false;
					itemList.SubTyp = null;
					itemList.QdsName = this.lbcItemListName.Text;
					itemList.Items.Clear();
				}
				else if (this.rbtListLocal.Checked)
				{
					// Local mode keeps Items as edited in ucEditList, which holds the same list
					// object that BindTo assigned.
					itemList.From = null;
					itemList.AddEmptyItem = false;
					itemList.SubTyp = null;
					itemList.QdsName = null;
					itemList = this.ucEditList.ItemList;
				}
			}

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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.rbtListNone = new System.Windows.Forms.RadioButton();
			this.rbtListLocal = new System.Windows.Forms.RadioButton();
			this.rbtListGlobal = new System.Windows.Forms.RadioButton();
			this.rbtListFrom = new System.Windows.Forms.RadioButton();
			this.lbtItemListFrom = new RalreRix.Controls.LabeledTextBox();
			this.lbcItemListName = new RalreRix.Controls.LabeledComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lbcItemListSubTyp = new RalreRix.Controls.LabeledComboBox();
			this.chbMultiExt = new System.Windows.Forms.CheckBox();
			this.chbAddEmptyItem = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// rbtListNone
			// 
			this.rbtListNone.Location = new System.Drawing.Point(8, 8);
			this.rbtListNone.Name = "rbtListNone";
			this.rbtListNone.Size = new System.Drawing.Size(252, 20);
			this.rbtListNone.TabIndex = 122;
			this.rbtListNone.Text = "keine PopUp-Liste";
			// 
			// rbtListLocal
			// 
			this.rbtListLocal.Location = new System.Drawing.Point(8, 106);
			this.rbtListLocal.Name = "rbtListLocal";
			this.rbtListLocal.Size = new System.Drawing.Size(252, 20);
			this.rbtListLocal.TabIndex = 123;
			this.rbtListLocal.Text = "lokale Liste";
			// 
			// rbtListGlobal
			// 
			this.rbtListGlobal.Location = new System.Drawing.Point(8, 82);
			this.rbtListGlobal.Name = "rbtListGlobal";
			this.rbtListGlobal.Size = new System.Drawing.Size(252, 20);
			this.rbtListGlobal.TabIndex = 124;
			this.rbtListGlobal.Text = "globale Liste";
			// 
			// rbtListFrom
			// 
			this.rbtListFrom.Location = new System.Drawing.Point(8, 32);
			this.rbtListFrom.Name = "rbtListFrom";
			this.rbtListFrom.Size = new System.Drawing.Size(252, 20);
			this.rbtListFrom.TabIndex = 125;
			this.rbtListFrom.Text = "Liste aus Datenbankobjekten";
			// 
			// lbtItemListFrom
			// 
			this.lbtItemListFrom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbtItemListFrom.Horizontal = 60;
			this.lbtItemListFrom.Label = "From";
			this.lbtItemListFrom.Location = new System.Drawing.Point(255, 31);
			this.lbtItemListFrom.Name = "lbtItemListFrom";
			this.lbtItemListFrom.Size = new System.Drawing.Size(189, 20);
			this.lbtItemListFrom.TabIndex = 126;
			this.lbtItemListFrom.TextBackColor = System.Drawing.Color.White;
			this.lbtItemListFrom.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbtItemListFrom.ToolTipText = "";
			// 
			// lbcItemListName
			// 
			this.lbcItemListName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.lbcItemListName.Horizontal = 60;
			this.lbcItemListName.Items = new string[0];
			this.lbcItemListName.Label = "QdsName";
			this.lbcItemListName.Location = new System.Drawing.Point(255, 81);
			this.lbcItemListName.Name = "lbcItemListName";
			this.lbcItemListName.Size = new System.Drawing.Size(220, 21);
			this.lbcItemListName.TabIndex = 127;
			this.lbcItemListName.TextBackColor = System.Drawing.SystemColors.Window;
			this.lbcItemListName.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbcItemListName.ToolTipText = "";
			// 
			// lbcItemListSubTyp
			// 
			this.lbcItemListSubTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.lbcItemListSubTyp.Horizontal = 60;
			this.lbcItemListSubTyp.Items = new string[] {
															"",
															"AliasEntryArray",
															"AttrView",
															"CadProfile",
															"ContextMenu",
															"ItemList",
															"TableHeader",
															"TableFrame",
															"ToolCollection",
															"Page",
															"QPreScript",
															"ReportTemplate"};
			this.lbcItemListSubTyp.Label = "SubTyp";
			this.lbcItemListSubTyp.Location = new System.Drawing.Point(450, 30);
			this.lbcItemListSubTyp.Name = "lbcItemListSubTyp";
			this.lbcItemListSubTyp.Size = new System.Drawing.Size(194, 21);
			this.lbcItemListSubTyp.TabIndex = 128;
			this.lbcItemListSubTyp.TextBackColor = System.Drawing.SystemColors.Window;
			this.lbcItemListSubTyp.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbcItemListSubTyp.ToolTipText = "";
			// 
			// chbMultiExt
			// 
			this.chbMultiExt.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chbMultiExt.Location = new System.Drawing.Point(195, 6);
			this.chbMultiExt.Name = "chbMultiExt";
			this.chbMultiExt.Size = new System.Drawing.Size(140, 20);
			this.chbMultiExt.TabIndex = 129;
			this.chbMultiExt.Text = "MultiExtended";
			this.chbMultiExt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chbMultiExt.Visible = false;
			// 
			// chbAddEmptyItem
			// 
			this.chbAddEmptyItem.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chbAddEmptyItem.Location = new System.Drawing.Point(195, 52);
			this.chbAddEmptyItem.Name = "chbAddEmptyItem";
			this.chbAddEmptyItem.Size = new System.Drawing.Size(140, 24);
			this.chbAddEmptyItem.TabIndex = 130;
			this.chbAddEmptyItem.Text = "AddEmptyItem";
			this.chbAddEmptyItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chbAddEmptyItem.UseVisualStyleBackColor = true;
			// 
			// EditListTyp
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.chbAddEmptyItem);
			this.Controls.Add(this.chbMultiExt);
			this.Controls.Add(this.lbcItemListSubTyp);
			this.Controls.Add(this.rbtListNone);
			this.Controls.Add(this.rbtListLocal);
			this.Controls.Add(this.rbtListGlobal);
			this.Controls.Add(this.rbtListFrom);
			this.Controls.Add(this.lbtItemListFrom);
			this.Controls.Add(this.lbcItemListName);
			this.Name = "EditListTyp";
			this.Size = new System.Drawing.Size(672, 164);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// CheckedChanged fires on both the button losing and the one gaining the check; only the
		/// checked one passes, so the work runs once per switch.
		/// </summary>
		private void rbtList_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rbt = sender as RadioButton;
			if (rbt != null && rbt.Checked)
			{
				// Everything optional is hidden first, then the chosen branch re-shows its own
				// controls.
				this.lbcItemListName.Visible = false;
				this.lbtItemListFrom.Visible = false;
				this.chbAddEmptyItem.Visible = false;
				this.lbcItemListSubTyp.Visible = false;
				this.ucEditList.Visible = false;
				this.chbMultiExt.Visible = false;

				if (this.rbtListNone.Checked)
				{
					this.ucEditList.ItemList.Typ = DBListTyp.None;
				}
				else if (this.rbtListFrom.Checked)
				{
					this.ucEditList.ItemList.Typ = DBListTyp.DBObjects;
					this.lbtItemListFrom.Visible = true;
					this.chbAddEmptyItem.Visible = true;
					this.lbcItemListSubTyp.Visible = true;
					// An empty From gets a default pattern so the field is not left blank.
					if (this.lbtItemListFrom.Text.Length == 0)
					{
						this.lbtItemListFrom.Text = "LDBELE:*()";
					}
					if (this.typ == ItemListListTyp.PopupList) this.chbMultiExt.Visible = true;
				}
				else if (this.rbtListGlobal.Checked)
				{
					this.ucEditList.ItemList.Typ = DBListTyp.GlobalList;
					this.lbcItemListName.Visible = true;
					if (this.lbcItemListName.Text.Length == 0)
					{
						// Seeds an empty name with a prefix and puts the caret after it for typing
						// the rest.
						this.lbcItemListName.Text = "XML:";
						this.lbcItemListName.Focus();
						this.lbcItemListName.SelectText(this.lbcItemListName.Text.Length, 0);
					}
					if (this.typ == ItemListListTyp.PopupList) this.chbMultiExt.Visible = true;
				}
				else if (this.rbtListLocal.Checked)
				{
					this.ucEditList.ItemList.Typ = DBListTyp.LocalList;
					this.ucEditList.Visible = true;
					if (this.typ == ItemListListTyp.PopupList) this.chbMultiExt.Visible = true;
				}
			}
		}

		/// <summary>
		/// Only the local list editor is validated; the other modes' fields are not checked.
		/// </summary>
		public bool CheckInputs()
		{
			bool ret = true;
			ret &= this.ucEditList.CheckInputs();
			return ret;
		}
	}
}
