/*
 * Design value bar that can be built from an XML element and bound to a data field. Reading state
 * first applies the shared control state and padding through the base, then this bar's design
 * data; writing runs in the opposite order. Binding info sets the multi-string options and then
 * loads bound data. Entering the bar selects its page, leaving it requests a page update, and help
 * requests go to the shared control.
 */
using System;
using System.Windows.Forms;
using CyveRio.DsgControls;

namespace GSys
{
	public partial class GDsgValueBar : BindableValueBar
	{
		enum IdProp
		{
			PIdBorderStyle,
			PIdBorderColor,
			PIdDrawingColor,
			PIdDrawingColorInTol,
			PIdDrawingColorOutWarn,
			PIdDrawingColorOutLowerTol,
			PIdDrawingColorOutUpperTol,
			PIdDrawValue,
			PIdModeBase,
			PIdModeGradient,
			PIdValue,
			PIdValueFont,
			PIdValueColor,
			PIdValMinimum,
			PIdValMaximum,
			PIdValNominal,
			PIdTextTickStyle,
			PIdTickLength,
			PIdTickStyle,
			PIdTickFrequency,
			PIdTolUpper,
			PIdTolLower,
			PIdWarnValue,
			PIdBarPadding,
			PIdRemarks,
			PIdRemarksColor,
			PIdRemarksFont
		};
		
		static GXmlEnumProps _Props;

		protected bool _Dirty;
		
		protected bool _MultiString;
		
		protected string _MultiDelimiter;
		
		protected bool _Brackets;
		
		protected bool _Quotes;
		
		protected bool _Apostrophes;
		
		static GDsgValueBar()
		{
			InitStatic();
		}
		
		public GDsgValueBar(GXmlElement xml)
		{
			try
			{
				InitInst();
				// State is applied after InitInst, so values read from the XML come later than the
				// defaults set there and can replace them.
				ExecStateFromXmlDoc(xml);
			}
			catch
			{
				Dispose();
				throw;
			}
		}
		
		public GDsgValueBar()
		{
			try
			{
				InitInst();
			}
			catch
			{
				Dispose();
				throw;
			}
		}
		
		public override bool Dirty
		{
			// True whenever a data object is attached, not when the value has changed.
			get {return (DscObj != null);}
		}
		
		public override bool SetValue(double v, string s, string t)
		{
			// When bound, v is written into the data field and the result of that write is
			// returned. When unbound, the bar shows v directly and true is returned. Neither s nor
			// t is read.
			bool b = true;
			if (Bound)
				b = DscObj.ValueToAnyFld(Dsc, NumFmt, v);
			else
				Value = v;
			return b;
		}
		
		public override void ClearControlData()
		{
		}
		
		public override void Reload()
		{
		}
		
		/// <summary>
		/// Mirror of ExecStateToXmlDoc: control state, then the design data.
		/// </summary>
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		    base.ExecStateFromXmlDoc(inxml);
		    DsgData.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			DsgData.StateToXmlDoc(inxml, fmt);	
			base.ExecStateToXmlDoc(inxml, fmt);	
		}
		
		public override void UseBindInfo(GXmlElement bixml)
		{
			if (bixml != null)
			{
				// With a null element the options keep their earlier values, but LoadBoundData
				// still runs.
				_MultiString = bixml.GetBoolAttr("MultiString", false);
				_MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", ",");
				_Brackets = bixml.GetBoolAttr("Brackets", false);
				_Quotes = bixml.GetBoolAttr("Quotes", false);
				_Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
			}	
			LoadBoundData();
		}

		/// <summary>
		/// Mirror of SaveBoundData, which stores nothing: the bar keeps its value.
		/// </summary>
		public override void LoadBoundData()
		{
		}

		public override bool SaveBoundData()
		{
			if (Dirty)
			{
				if (Enabled)
				{
				}
			}
			return true;
		}
		
		protected override void OnEnter(EventArgs ea)
		{
			// Selecting before base.OnEnter makes the page the focus page before Enter handlers
			// run.
			SelectThisControl();
			base.OnEnter (ea);
		}
		
		protected override void OnHelpRequested(HelpEventArgs ea)
		{
			// Handled tells WinForms whether help was shown, which decides whether the request
			// goes on to parent controls.
			ea.Handled = ShowHelpForControl();
			base.OnHelpRequested (ea);
		}
		
		protected override void OnLeave(EventArgs ea)
		{
			MustUpdate();
			base.OnLeave (ea);
		}

		void InitInst()
		{
			UpdImm = true;
			
			// The default range spans ±1e306, so almost any double fits until other limits are
			// set.
			ValMinimum = -1e306;
			ValMaximum = 1e306;
			Value = 0.0;
		}
		
		static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			
			_Props.Props = Enum.GetNames(typeof(GDsgValueBar.IdProp));
		}
	}
}
