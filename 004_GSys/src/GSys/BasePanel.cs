using System;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
	/// <summary>
	/// <para> System Base Panel class - using the PlotPictBox panel </para>.
	/// </summary>
	public abstract class GBasePanel : ActionControlBase
	{
        static private GXmlEnumProps _Props;

		public override bool CanInclude { get { return true; } }

		static GBasePanel()
		{
			// Props holds the IdProp names in declaration order, so PIdBorderStyle maps to 0.
			_Props=new GXmlEnumProps();
			_Props.Props=Enum.GetNames(typeof(IdProp));		
		}
		public GBasePanel() : base() {}

		/// <summary>
		/// <para> Load Border Style </para>
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			// The system control reads the element first; only after that are the border-style
			// children applied.
			GSysCtrl.StateFromXmlDoc(inxml);
			
			uint i;
			GXmlElement xmle=null;
			// A null element gives zero children, so only the system control sees the null.
			int n=(inxml==null ? 0 : inxml.Childs);
			// NthXmlEle is 1-based here: i runs from 1 to Childs.
			for(i=1 ; i<=n ; i++) {
				XmlElement xe=inxml.NthXmlEle(i);
				xmle=null;
				if(xe!=null) {
					xmle=new GXmlElement(xe); }
				// A null xe is passed on as a null xmle; a result of 0 selects PIdBorderStyle.
				if(_Props.GetXmlProp(xmle)==0) {
					System.Windows.Forms.BorderStyle bs=BorderStyle;					
					// The current style is passed along, so it can be kept when the element does
					// not give a new one.
					BorderStyle=GBorderStyle.Style(bs,xmle); } }
		}

		/// <summary>
		/// <para> Save state </para>
		/// </summary>
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			// Only the system control is saved; the border style is loaded but never written back.
			GSysCtrl.StateToXmlDoc(inxml,fmt);
		}

		/// <summary>
		/// These enums are not considered to be "ouput" 
		/// values and are therefore not public, but
		/// are still necessary input for serializing.
		/// </summary>
		private enum IdProp :int { 
			PIdBorderStyle
		};
	}

	/// <summary>
	/// <para> GSysBasePanel - specialization of the base class </para>
	/// </summary>
	public abstract class GSysBasePanel : GBasePanel
	{
		public GSysBasePanel() : base() {}
	
		/// <summary>
		/// <para> help us a bit with invokation </para>
		/// </summary>
		public void EnableUserInput()
		{
			if(InvokeRequired) {
				// Like the XML calls, Invoke blocks until the UI thread has enabled input.
				Invoke(new MethodInvoker(InvExecEnableUserInput)); }
			else {				
				InvExecEnableUserInput();
			} }

		/// <summary>
		/// <para> The invokated method </para>
		/// </summary>
		public void InvExecEnableUserInput()
		{
			ExecEnableUserInput(); }

		/// <summary>
		/// <para> Abstract: enable user input </para>
		/// </summary>
		public abstract void ExecEnableUserInput();
	}

	/// <summary>
	/// <para> The system panel </para>
	/// </summary>
	public class GSysPanel : GSysBasePanel
	{
		private GSysControl _SysCtrl;

		public override GSysControl GSysCtrl { 
			get { return _SysCtrl; } 
			set { _SysCtrl=value; } }
	
		public GSysPanel() : base() { InitInst(); }

		public override void ExecEnableUserInput() {}

		/// <summary>
		/// <para> DockStyle=None for use in toolbar 
		/// containers </para>
		/// </summary>
		public void DockStyleNone()
		{
			Dock=DockStyle.None;
		}

		/// <summary>
		/// <para> Execute the Invoke methods </para>
		/// </summary>
		protected void InvExecStateFromXmlDoc(GXmlElement inxml)
		{
			ExecStateFromXmlDoc(inxml);
		}

		protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			ExecStateToXmlDoc(inxml,fmt);
		}

		/// <summary>
		/// <para> Apply context menu </para>
		/// </summary>
		protected void ExecApplyCtxMnu(GXmlElement inxml)
		{
			GSysCtrl.StateFromXmlDoc(inxml);
		}
		
		/// <summary>
		/// <para> Loads state from XmlDocument 'doc' </para>
		/// </summary>
		public override void StateFromXmlDoc(GXmlElement inxml)
		{
			if(InvokeRequired) {
				Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), 
					new Object[] { inxml }); }
			else {
				ExecStateFromXmlDoc(inxml); } }
		
		/// <summary>
		/// <para> Use by the IXmlFormatted interface </para>
		/// </summary>
		public override void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			if(InvokeRequired) {
				Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), 
					new Object[] { inxml, fmt}); }
			else {
				ExecStateToXmlDoc(inxml,fmt); } }

		/// <summary>
		/// <para> Apply a command string device </para>
		/// </summary>
		public void ApplyCtxMnu(string xmlstr)
		{
			GXmlElement ipp;
			Object[] o;

			// A null or empty string does nothing, as does a string that TopFromString cannot
			// parse.
			if(xmlstr!=null && xmlstr.Length>0) {
				ipp=GXmlElement.TopFromString(xmlstr);
				if(ipp!=null) {
					if(InvokeRequired)
					{
						o=new Object[] { ipp };
						Invoke(new SimpleGXmlEDlg(ExecApplyCtxMnu), o);
					}
					else {
						ExecApplyCtxMnu(ipp);
					}
				}
			}
		}

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			base.ExecStateFromXmlDoc(inxml);
		}

		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			base.ExecStateToXmlDoc(inxml,fmt);
		}

		/// <summary>
		/// <para> private intialization </para>
		/// </summary>
		private void InitInst()
		{
			// The GSysControl is created in the constructor, so GSysCtrl is set before
			// OnCreateControl or XML loading needs it.
			_SysCtrl=new GSysControl(this);
		}
	}
}
