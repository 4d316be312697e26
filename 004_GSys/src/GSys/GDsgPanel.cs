#pragma warning disable 1591

namespace GSys
{
	using System;
	using System.Windows.Forms;
	using System.Xml;


	///<remarks>Class definition for 'GDsgPanel'.</remarks>
	public partial class GDsgPanel:
		BindablePanel
	{
		///<summary>Class constructor.</summary>
		public GDsgPanel(
			GXmlElement xml):
			base()
		{
			bool f1Trans=false;

			try
			{
				ExecStateFromXmlDoc(xml);

				f1Trans=true;
			}
			finally
			{ if(!f1Trans) { Dispose(true); } }
		} // GDsgPanel

		public GDsgPanel():
			base()
		{} // GDsgPanel


		private bool _TextDirty;


		public override string GetValue(out bool ok,out bool b,out double v,out int i)
		{ ok=false; b=false; v=0.0d; i=0; return(null); }
		public override bool SetValue(double v,string s,string t) { return(false); }

		public override void ClearControlData() {}
		public override void Reload() {}

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			uint i;
			GXmlElement nel;
			GSysString s;
			XmlElement xe;
			uint rn;
			GXmlElement rge;

			base.ExecStateFromXmlDoc(inxml);

			// Included dialog fragments are merged before the design data is read, so their
			// children are parsed as if written inline.
			s=inxml.GetSAttr("Include");
			if(s!=null && s.Value.Length>0)
			{
				s=Module1.GetDbsManager().LoadGSysStr(s);
				rge=inxml.Document.ImportTopKwdFromString(s.Value,"Dialog");
				rn=(uint)rge.Childs;
				// Children are numbered from 1, so the loop runs 1 through the count inclusive;
				// each appended child leaves rge, so the position is moved back by those gone.
				for(i=1;i<=rn;i=i+1)
				{
					xe=rge.NthXmlEle(i-(rn-(uint)rge.Childs));
					nel=null;
					if(xe!=null) { nel=new GXmlElement(xe); }
					if(nel==null) { continue; }

					// Each merged child is marked with Inc set to Y so it can be told apart from
					// the panel's own children.
					nel.MakeSetAttrVal("Inc","Y");
					inxml.AppendChild(nel);
				}
			}

			DsgData.StateFromXmlDoc(inxml);

		} // ExecStateFromXmlDoc


		protected override void ExecStateToXmlDoc(GXmlElement inxml,NumberFormat fmt)
		{
			DsgData.StateToXmlDoc(inxml,fmt);
			base.ExecStateToXmlDoc(inxml,fmt);

		} // ExecStateToXmlDoc

		
		public override void UseBindInfo(GXmlElement bixml)
		{ LoadBoundData(); }

		/// <summary>
		/// A container shows no bound value; its children load their own.
		/// </summary>
		public override void LoadBoundData()
		{
		}

		public override bool SaveBoundData()
		{ return(true); }

		protected override void OnClick(EventArgs ea)
		{
			if (DialogPage != null)
				DialogPage.AssertIsFocusPage(true);
			base.OnClick(ea);
		} // OnClick


		/// <summary>
		/// Leaving the panel asks its page to update before the normal leave handling runs.
		/// </summary>
		protected override void OnLeave(EventArgs ea)
		{
			MustUpdate();
			base.OnLeave(ea);
		} // OnLeave
			


	} // GDsgPanel




} // GSys
