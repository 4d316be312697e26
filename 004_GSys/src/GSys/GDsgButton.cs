namespace GSys
{
	using System;
	using System.Windows.Forms;
/*
	GDsgButton  - implements buttons that appear on a GSysDialogPage
 */
	public partial class GDsgButton : DataBoundButton
	{
		/* GDsgButton - construct an instance from the given XML element */
		public GDsgButton(GXmlElement  xml)
		{
			try
			{
				ExecStateFromXmlDoc(xml);
			}//try
			catch
			{
				base.Dispose(true);
				throw;
			}//exception
		}//constructor

		public GDsgButton()
		{
		}//constructor

		/// <summary>
		/// A null bixml keeps the earlier flags but still loads the bound data. ClickBinding
		/// defaults to false and UpdImm to true.
		/// </summary>
		public override void  UseBindInfo(GXmlElement  bixml)
		{
			if(bixml != null)
			{
				_ClickBinding = bixml.GetBoolAttr("ClickBinding", false);
				UpdImm = bixml.GetBoolAttr("UpdImm", true);
			}//has bixml
			LoadBoundData();
		}//UseBindInfo

		/// <summary>
		/// Has no value of its own to show; clicks and keys write the bound field directly.
		/// </summary>
		public override void LoadBoundData()
		{
		}

		public override bool    SaveBoundData()
		{
			return true;
		}//GDsgButton::SaveBoundData

		//OnClick - clicked
		protected override void OnClick(EventArgs ea)
		{
			// The click value is only saved while enabled and bound by ClickBinding; the page
			// action below runs on every click.
			if(Enabled && _ClickBinding)
			{
				GXmlElement	clickxml = FindInBindInfo("OnClicked");
				if(clickxml != null)
				{
					SaveString(clickxml.InText);
					MustUpdate();
				}// has OnClicked child
			}//Enabled yes and ClickBinding yes

			/* get the semantic home */
			GSysDialogPage  dlg = DialogPage;

			/* set the term actiond */
			dlg.TermActionId = TermActionId;

			/* make action id */
			GMenuItemActionInfo  actinf = new GMenuItemActionInfo(MenuItemActionBy.ByOnButtonClick);
			actinf.ActionId = ActionId;

			/* handle it */
			dlg.HandleButtonAction(BindInfo, actinf);

			// The base click runs last, after the dialog page has handled the action.
			base.OnClick(ea);
		}//OnClick

		/// <summary>
		/// Leaving the button asks the page to refresh.
		/// </summary>
		protected override void  OnLeave(EventArgs  ea)
		{
			MustUpdate();
			base.OnLeave(ea);
		}//OnLeave

		//OnMouseDown
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// A mouse press makes this button's page the focus page before the base handles it.
			if (DialogPage != null)
				DialogPage.AssertIsFocusPage(true);
			base.OnMouseDown(ea);
		}//ButtonOnMouseDown

		//OnKeyPress - key was pressed while button focused
		protected override void OnKeyPress(KeyPressEventArgs ea)
		{
			string  yn = null;
			// Y, J and O save "Y" and N saves "N", whatever the case; other keys stay unhandled
			// and reach the base as they came.
			if(!ea.Handled && Enabled && _ClickBinding)
			{
				ea.Handled = true;
				switch(Char.ToUpper(ea.KeyChar))
				{
				case 'Y':
				case 'J':
				case 'O':
					yn = "Y";
					break;
				case 'N':
					yn = "N";
					break;
				default:
					ea.Handled = false;
					break;
				}//key switch
				if(ea.Handled)
				{
					SaveString(yn);

					GMenuItemActionInfo actinf = new GMenuItemActionInfo(MenuItemActionBy.ByOnKeyPress);
					actinf.ActionId = ActionId.AcIdExecute;
					this.DialogPage.HandleXmlButtonAction(null, actinf);
				}//was handled
			}//click binding enabled
			base.OnKeyPress(ea);
		}//OnKeyPress

		//ExecStateFromXmlDoc
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			base.ExecStateFromXmlDoc(inxml);
			// Without an Action attribute the action comes from the design name, if that name is
			// not empty.
			if(ActionId == ActionId.AcIdUndefined)
			{
				GSysString  empnam = DsgName;
				if(empnam != null && empnam.Value.Length > 0)
					this.ActionId = GSysMenuItem.Action(empnam);
			}//undef aid
			DsgData.StateFromXmlDoc(inxml);
		}//ExecStateFromXmlDoc

		protected override void  ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			// Design data is written before the base state, the reverse of the read order.
			DsgData.StateToXmlDoc(inxml, fmt);
			base.ExecStateToXmlDoc(inxml, fmt);
		}//StateToXmlDoc

		private bool      _ClickBinding;
		private GSysString _LastPicName;
	}//GDsgButton
}//GSys
