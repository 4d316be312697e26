/*
 * A concrete bindable SVG button whose click runs the button's action through the dialog page.
 * When bind info enables ClickBinding, the click also writes the OnClicked node's text into the
 * bound field. Reading state applies the base button's XML first and then the design data. Writing
 * goes the other way: design data first, then the base. Each constructor sets UpdImm to true
 * before anything else is read, and failures during construction dispose the control.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GSys
{
	public partial class GDsgSVGButton : BindableSvgButtonBase
	{
		public GDsgSVGButton(GXmlElement xml)
		{
			bool constructed = false;
			try
			{
				// InitInst runs before the XML is applied, so UpdImm is already true.
				this.InitInst();
				this.ExecStateFromXmlDoc(xml);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		public GDsgSVGButton()
		{
			bool constructed = false;
			try
			{
				this.InitInst();
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
		{
			return null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetValue(double v, string s, string t)
		{
			return false;
		}

		public override void ClearControlData()
		{
		}

		public override void Reload()
		{
		}

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			base.ExecStateFromXmlDoc(inxml);
			base.DsgData.StateFromXmlDoc(inxml);
		}

		/// <summary>
		/// Design data is written before the button's own state, the reverse of the read order.
		/// </summary>
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			base.DsgData.StateToXmlDoc(inxml, fmt);
			base.ExecStateToXmlDoc(inxml, fmt);
		}

		public override void UseBindInfo(GXmlElement bixml)
		{
			if (bixml != null)
			{
				// An absent attribute gives false. A null bixml leaves the previous setting
				// unchanged and still reloads.
				this._ClickBinding = bixml.GetBoolAttr("ClickBinding", false);
			}
			this.LoadBoundData();
		}

		/// <summary>
		/// Has no value of its own to show; clicks and keys write the bound field directly.
		/// </summary>
		public override void LoadBoundData()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SaveBoundData()
		{
			return true;
		}

		protected override void OnClick(EventArgs ea)
		{
			GMenuItemActionInfo gmenuItemActionInfo = new GMenuItemActionInfo(MenuItemActionBy.ByOnButtonClick);
			gmenuItemActionInfo.ActionId = base.ActionId;
			// The action is handled first. The bound write and base.OnClick, which notifies the
			// button container, follow in that order.
			base.DialogPage.HandleButtonAction(base.BindInfo, gmenuItemActionInfo);
			// Disabled buttons, and buttons without ClickBinding, only run the action.
			if (base.Enabled && this._ClickBinding)
			{
				GXmlElement gxmlElement = base.FindInBindInfo("OnClicked");
				if (gxmlElement != null)
				{
					// The save result is ignored; MustUpdate is requested whether or not the write
					// succeeded.
					this.SaveString(gxmlElement.InText);
					this.MustUpdate();
				}
			}
			base.OnClick(ea);
		}

		protected override void OnLeave(EventArgs ea)
		{
			// Leaving the button asks the page to refresh.
			this.MustUpdate();
			base.OnLeave(ea);
		}

		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// Makes the owning page the focus page before normal mouse handling; DialogPage may
			// be null when the button is not on a dialog page.
			if (base.DialogPage != null)
				base.DialogPage.AssertIsFocusPage(true);
			base.OnMouseDown(ea);
		}

		private void InitInst()
		{
			this.UpdImm = true;
		}

		private bool _ClickBinding;
	}
}
