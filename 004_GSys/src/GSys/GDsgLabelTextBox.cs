/*
 * Label-plus-text box bound to one field, which can hold either the whole value or one part of a
 * multi-part string. LoadBoundData reads the field; a multi-string control splits it and shows the
 * part at BindInfo.Position. SaveBoundData reloads the stored string, replaces that part with the
 * box text and writes it back. SendText changes the text only when it differs, then flags the
 * control dirty and asks the dialog page to update. XML state is read from the base and then the
 * design data, and written in the reverse order.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CyveRio;
using CyveRio.DsgControls;

namespace GSys
{
	public partial class GDsgLabelTextBox : BindableLabelTextBox
	{
		enum IdProp
		{
			PIdXpoNameResolution
		};

		static GXmlEnumProps _Props;

		protected bool _NameResolution;
		protected bool _XpoNameResolution;
		protected bool _MultiString;
		protected bool _Brackets;
		protected bool _Quotes;
		protected bool _Apostrophes;
		protected bool _Dirty;
		protected GSysString.GInputPatternType _type;
		protected Regex _regExpr;

		static GDsgLabelTextBox()
		{
			InitStatic();
		}
		public GDsgLabelTextBox(GXmlElement xml)
			: base()
		{
			try
			{
				InitInst();
				ExecStateFromXmlDoc(xml);
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}
		public GDsgLabelTextBox()
			: base()
		{
			try
			{
				InitInst();
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}
		public override bool Dirty
		{
			get
			{
				// Reports dirty whenever a descriptor object is attached, whatever _Dirty holds.
				return (DscObj != null);
			}
		}
		public virtual GSysString.GInputPatternType InputPatternType
		{
			get
			{
				return _type;
			}
			set
			{
				// Only a real change rebuilds the Regex.
				if (_type != value)
				{
					_type = value;
					UpdateRegEx();
				}
			}
		}
		public override bool SetValue(double v, string s, string t)
		{
			GSysString qds;
			bool ok = true;

			// Three cases: a bound control saves s to its field, an unbound one with name
			// resolution shows the string loaded for s, and any other shows s as it is. A bound
			// control given a null s is left unchanged and returns true.
			if (Bound)
			{
				if (s != null)
				{
					ok = SaveString(s);
					_Dirty = true;
				}
			}
			else if (_XpoNameResolution)
			{
				qds = Module1.GetDbsManager().LoadGSysStr(s);
				if (qds != null)
					SendText(qds.Value);
			}
			else
			{
				SendText(s);
			}
			return ok;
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

		#region IBindable Membres
		public override void UseBindInfo(GXmlElement bixml)
		{
			if (bixml != null)
				LoadBoundData();
		}
		public override bool SaveBoundData()
		{
			bool ok = true;
			string s;
			GSysStringSplit ss;
			GSysString qds;
			int i;

			if ((Dirty) && (Enabled))
			{
				if (_MultiString)
				{
					i = BindInfo.Position;
					qds = LoadString();
					ss = new GSysStringSplit();
					ss.Brackets = _Brackets;
					ss.Quotes = _Quotes;
					// An absent or empty stored string leaves the split empty, so only the part
					// from Text is set.
					if ((qds != null) && (qds.LenNot0()))
						ss.Split(qds);
					ss.ReplaceAtn(i, Text);
					// A split with no nonempty parts is cleared before ToString.
					if (ss.CountNotEmpty() == 0)
						ss.Clear();
					s = ss.ToString();
					ok = SaveString(s);
					_Dirty = false;
				}
				else
				{
					ok = SaveString(Text);
					_Dirty = false;
				}
			}
			return ok;
		}
		public override void LoadBoundData()
		{
			string s;
			GSysStringSplit ss;
			int i;
			uint j;

			if (Bound)
			{
				GSysString qds = LoadString();

				if (qds != null)
				{
					// The loaded string is cut to the length that TrimCharLen(32) returns before
					// it is used.
					j = qds.TrimCharLen(32);
					qds.NewLen(j);
				}
				if (_MultiString)
				{
					i = BindInfo.Position;
					ss = new GSysStringSplit();
					ss.Brackets = _Brackets;
					ss.Quotes = _Quotes;
					// Only the part at BindInfo.Position is shown in the box.
					ss.Split(qds);
					s = ss.StringAtn(i);
					// A null part leaves the current text as it is.
					if (s != null)
						SendText(s);
				}
				else if (qds != null)
				{
					SendText(qds.Value);
				}
			}
		}
		protected override void OnHelpRequested(HelpEventArgs ea)
		{
			ea.Handled = ShowHelpForControl();
			base.OnHelpRequested(ea);
		}
		protected override void OnLeave(EventArgs ea)
		{
			MustUpdate();
			base.OnLeave(ea);
		}
		protected override void OnTextChanged(EventArgs ea)
		{
			if (UpdImm)
				MustUpdate();
			base.OnTextChanged(ea);
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			SelectThisControl();
			base.OnMouseDown(ea);
		}
		#endregion

		void InitInst()
		{
			_Brackets = false;
			_Quotes = false;
			_Apostrophes = false;
			// New instances ask for a page update on every text change; see OnTextChanged.
			UpdImm = true;
			_type = GSysString.GInputPatternType.None;
			UpdateRegEx();
		}
		void UpdateRegEx()
		{
			string pattern;

			// The integer value of _type indexes PATTERNS, so each pattern type needs an entry
			// there.
			pattern = GSysString.PATTERNS[(int)_type];
			_regExpr = new Regex(pattern);
		}
		void SendText(string s)
		{
			string t;
			// Example: with Text " a " and s "a", the trimmed t equals s, so SetText is skipped,
			// yet t differs from Text below, so the padding alone marks the control dirty.
			t = Text.Trim();

			if (t.CompareTo(s) != 0)
			{
				SetText(s);
			}
			if (t.CompareTo(Text) != 0)
			{
				_Dirty = true;
				if (UpdImm)
					MustUpdate();
			}
		}
		static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
		}

	}
}
