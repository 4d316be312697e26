/*
 * Concrete bindable label that shows either the bound value or a text pushed in through SetValue.
 * With XPO name resolution on, the pushed string is kept as a key and the shown text is the string
 * the database manager loads for it. The XML constructor sets field defaults before applying the
 * XML state. Focus, leave and mouse events are forwarded to the containing dialog page when there
 * is one.
 */
#pragma warning disable 28

using System;
using System.Windows.Forms;

namespace GSys
{
	public partial class GDsgLabel : BindableLabelBase
	{
		/// <summary>
		/// Names of IdProp, built once in the static constructor.
		/// </summary>
		private static GXmlEnumProps _Props;
		private bool _NameResolution;
		private bool _XpoNameResolution;
		private String _XpoNameResolutionString;
		private int _DecimalLength;
		private int _DecimalPlaces;
		private bool _ParseValue;

		static GDsgLabel()
		{
			InitStatic();
		}
		
		public GDsgLabel(GXmlElement xml)
		{
			InitInst();
			// The base constructor has already created DsgData, which ExecStateFromXmlDoc writes
			// into.
			ExecStateFromXmlDoc(xml);
		}
		
		public GDsgLabel()
		{
			InitInst();
		}

		public override Boolean SetValue(double v, String s, String t)
		{
			// Pushed text is ignored while the label is bound, and the result is always false.
			// With resolution on, s is remembered even when the lookup returns null, and the text
			// then stays unchanged.
			if(Bound == false) {
				if(_XpoNameResolution) {
					_XpoNameResolutionString = s;
					GSysString S = Module1.GetDbsManager().LoadGSysStr(s);
					if(S != null) {
						Text = S.Value;
					}
				} else {
					Text = s;
				}
			}
			return(false);
		}
		
		public override void ClearControlData()
		{
		}
		
		public override void Reload()
		{
		}

		public override void UseBindInfo(GXmlElement bixml)
		{
			if(bixml != null) {
				// A null element keeps the previous NameResolution value; the bound data is loaded
				// either way.
				_NameResolution = bixml.GetBoolAttr("NameResolution", false);
			}
			LoadBoundData();
		}

		/// <summary>
		/// Shows the bound field as the label text.
		/// </summary>
		public override void LoadBoundData()
		{
			GSysString s = LoadString();
			// A null string (unbound or Dsc 0) leaves the current text in place.
			if(s != null)
				Text = s.Value;
		}

		public override Boolean SaveBoundData()
		{
			// The label has nothing to write back, so it reports success.
			return(true);
		}

		protected override void OnClick(EventArgs ea)
		{
			// DialogPage may be null when the label is not on a dialog page.
			if (DialogPage != null)
				DialogPage.AssertIsFocusPage(true);
			base.OnClick(ea);
		}

		protected override void OnLeave(EventArgs ea)
		{
			// Leaving the label asks its dialog page to update.
			MustUpdate();
			base.OnLeave(ea);
		}

		protected override void OnMouseDown(MouseEventArgs ea)
		{
			// Same page check as OnClick.
			if (DialogPage != null)
				DialogPage.HandleMiddleButtonDown(ea);
			base.OnMouseDown(ea);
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
		
		private void InitInst()
		{
			_NameResolution = false;
			_XpoNameResolution = false;
			_DecimalLength = 0;
			// Defaults: 4 decimal places and value parsing on.
			_DecimalPlaces = 4;
			_ParseValue = true;
		}
		
		private static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			// Names are in declaration order, so a name's index equals its IdProp value.
			_Props.Props = Enum.GetNames(typeof(IdProp));
		}

		private enum IdProp
		{
			PIdXpoNameResolution = 0,
			PIdDecimalLength,
			PIdDecimalPlaces,
			PIdParseValue
		}
	}
}
