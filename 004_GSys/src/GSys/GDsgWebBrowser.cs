using System;
using System.Runtime.InteropServices;

namespace GSys
{
	public partial class GDsgWebBrowser : BindableWebBrowserBase
	{
		public GDsgWebBrowser(GXmlElement xml)
		{
			bool constructed = false;
			try
			{
				// Only the base constructors run before this; no local InitInst, so UpdImm stays
				// false.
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

		public GDsgWebBrowser()
		{
		}

		public override bool Dirty
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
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
			// Browser state is read before design data; saving writes in the reverse order.
			base.DsgData.StateFromXmlDoc(inxml);
		}

		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			base.DsgData.StateToXmlDoc(inxml, fmt);
			base.ExecStateToXmlDoc(inxml, fmt);
		}

		public override void UseBindInfo(GXmlElement bixml)
		{
			this.LoadBoundData();
		}

		/// <summary>
		/// A container shows no bound value; its children load their own.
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
			// The page becomes the focus page before click handlers run; DialogPage may be null
			// when the control is not on a dialog page.
			if (base.DialogPage != null)
				base.DialogPage.AssertIsFocusPage(true);
			base.OnClick(ea);
		}

		protected override void OnLeave(EventArgs ea)
		{
			this.MustUpdate();
			base.OnLeave(ea);
		}

		private bool _TextDirty;
	}
}
