/*
 * Shows a picture chosen by bound data. LoadBoundData reads the bound value as a name id or as
 * text, maps it to a picture name through a PictList of Picture items in the binding info, and
 * fetches the image from the database manager. The fetch happens only when the resolved name
 * differs from the one last shown, which _LastPicName records. A click makes the owning page the
 * focus page, and a mouse-down is passed to the page's HandleMiddleButtonDown. State XML is read
 * by the base class before the design data, and written in the reverse order.
 */
#pragma warning disable 1591

namespace GSys
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;


	///<remarks>Class definition for 'GDsgPictureBox2'.</remarks>
	public class GDsgPictureBox2:
		BindablePictureBox
	{
		///<summary>Class constructor.</summary>
		public GDsgPictureBox2(
			GXmlElement xml):
			base()
		{
			// Disposes the control if reading its state from XML throws partway.
			bool f1Trans=false;

			try
			{
				ExecStateFromXmlDoc(xml);

				f1Trans=true;
			}
			finally
			{ if(!f1Trans) { Dispose(true); } }
		} // GDsgPictureBox2

		public GDsgPictureBox2():
			base()
		{} // GDsgPictureBox2


		/// <summary>
		/// InitStatic copies these enum names into _Props, which is shared by all instances and
		/// built once by the static constructor.
		/// </summary>
		private enum IdProp
		{
			PIdDummy
		} // IdProp

		private static GXmlEnumProps _Props;
		private GSysString _LastPicName;


		static GDsgPictureBox2()
		{
			InitStatic();
		} // static constructor


		public override string GetValue(out bool ok,out bool b,out double v,out int i)
		{ ok=false; b=false; v=0.0d; i=0; return(null); }
		public override bool SetValue(double v,string s,string t) { return(false); }

		public override void ClearControlData() {}
		public override void Reload() {}

		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			base.ExecStateFromXmlDoc(inxml);
			DsgData.StateFromXmlDoc(inxml);

		} // ExecStateFromXmlDoc


		/// <summary>
		/// Writes design data first and base state second, the reverse of the read order in
		/// ExecStateFromXmlDoc.
		/// </summary>
		protected override void ExecStateToXmlDoc(GXmlElement inxml,NumberFormat fmt)
		{
			DsgData.StateToXmlDoc(inxml,fmt);
			base.ExecStateToXmlDoc(inxml,fmt);

		} // ExecStateToXmlDoc

		
		public override void UseBindInfo(GXmlElement bixml)
		{ LoadBoundData(); }

		public override bool SaveBoundData()
		{ return(true); }

		public override void LoadBoundData()
		{
			GSysString nn;
			GSysString ps;

			if(Bound)
			{
				if(NameId) { nn=LoadNameId(); }
				else { nn=LoadString(); }
				ps=GetNameFromList(nn,"PictList","Picture");

				// An empty or unchanged name leaves the current image as it is. _LastPicName is
				// updated only when SetPicToImg succeeds, so a failed set is retried on the next
				// load. A missing picture clears the image and resets the cached name, so the next
				// valid name loads again.
				if(ps!=null && ps.Value.Length>0 && !GSysString.AreEqual(_LastPicName,ps))
				{
					object tg=Module1.GetDbsManager().GetPicture(ps);
					if(tg!=null)
					{
						if(SetPicToImg(tg))
						{ _LastPicName=ps; }
					}
					else
					{
						Image=null;
						_LastPicName=null;
						Invalidate();
					}
				}
			}

		} // LoadBoundData


		protected override void OnClick(EventArgs ea)
		{
			if (DialogPage != null)
				DialogPage.AssertIsFocusPage(true);
			base.OnClick(ea);
		} // OnClick


		protected override void OnMouseDown(MouseEventArgs ea)
		{
			if (DialogPage != null)
				DialogPage.HandleMiddleButtonDown(ea);
			base.OnMouseDown(ea);
		} // OnMouseDown

		

		/// <summary>
		/// Resolves a picture name from the bound text. dscs is resized by TrimCharLen and kept as
		/// the fallback when it is not empty. If the list element names a QdsName, a list loaded
		/// from that string replaces the local one, and failing that load leaves only the fallback.
		/// For example, bound text A with a Picture item whose Key is A returns that item's value.
		/// </summary>
		protected GSysString GetNameFromList(GSysString dscs,string listnam,string itemnam)
		{
			GSysString rets;
			GXmlElement gel,lge,ige;
			uint tc;
			GXmlElement pel;
			GSysString rs;

			rets=null;
			if(dscs!=null)
			{
				// The NewLen call resizes dscs itself, so the caller's string object is shortened
				// as well.
				tc=dscs.TrimCharLen(32u);
				dscs.NewLen(tc);
				if(dscs.Value.Length>0)
				{ rets=dscs; }
			}

			lge=FindInBindInfo(listnam);
			if(lge!=null)
			{
				gel=lge;
				rs=lge.GetSAttr("QdsName");

				if(rs.LenNot0())
				{
					pel=GXmlElement.TopFromString(Module1.GetDbsManager().LoadSysStr(rs.Value));
					gel=null;
					if(pel!=null)
					{ gel=pel.FindNamedXmlEle(listnam); }
				}

				if(gel!=null)
				{
					if(dscs!=null && dscs.Value.Length>0)
					{
						ige=gel.FindNamedXmlEleAttr(itemnam,"Key",dscs.Value);
						if(ige!=null) { rets=ige.GetValueAttr(); }
					}

					// The list's own itemnam attribute is a default. It is used when nothing was
					// found, or when only the raw bound text remains and the default is non-empty.
					// A keyed match returns a different object, so it is never overridden.
					if(rets==null || (ReferenceEquals(rets,dscs) && gel.GetSAttr(itemnam).LenNot0())) { rets=gel.GetSAttr(itemnam); }
				}
			}

			return(rets);

		} // GetNameFromList
			

		/// <summary>
		/// Runs once from the static constructor, before any instance exists.
		/// </summary>
		private static void InitStatic()
		{
			_Props=new GXmlEnumProps();
			_Props.Props=Enum.GetNames(typeof(IdProp));

		} // InitStatic


	} // GDsgPictureBox2




} // GSys
