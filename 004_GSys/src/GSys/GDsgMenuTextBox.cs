/*
 * Bindable text box whose input style (combo list, plain text or menu) and action-button
 * visibility are set from XML. ExecStateFromXmlDoc reads the menu properties: command, procedure,
 * object names, formats, help and error settings. UseBindInfo then looks in the bind info for an
 * ItemList, which fills the combo items, and for a ToExecute entry. A button click either hands
 * the bind info to the dialog page or writes a Command element under ToExecute and passes that XML
 * on. Focus and hover changes record _focused, which GetValue reports, and request a page update.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CyveRio;
using CyveRio.DsgControls;

namespace GSys
{
	public partial class GDsgMenuTextBox : BindableControlBase2
	{
		enum IdProp
		{
			PIdMenuCmd,
			PIdMenuPrc,
			PIdMenuEHlp,
			PIdMenuObj,
			PIdMenuObjXS,
			PIdMenuFmt1,
			PIdMenuFmt2,
			PIdMenuHlp,
			PIdMenuErr,
			PIdMenuErrCtl
		};

		static GXmlEnumProps _Props;

		protected bool _Dirty;
		protected bool _HasErrors;
		protected bool _changing;
		protected string _oldText;
		protected int _oldStart;
		protected int _oldLength;
		protected bool _Pairs;
		protected string _MenuCmd;
		protected string _MenuPrc;
		protected string _MenuEHlp;
		protected string _MenuObj;
		protected string _MenuObjXS;
		protected string _MenuFmt1;
		protected string _MenuFmt2;
		protected string _MenuHlp;
		protected string _MenuErr;
		protected string _MenuErrCtl;
		protected Control _ErrorCtl;
		/// <summary>
		/// Set on focus or mouse enter and cleared on focus loss or mouse leave; GetValue reports
		/// it through b.
		/// </summary>
		protected bool _focused;

		static GDsgMenuTextBox()
		{
			InitStatic();
		}
		public GDsgMenuTextBox(GXmlElement xml)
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
		public GDsgMenuTextBox()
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

		#region IBindable Membres
		
		public override bool Dirty
		{
			get
			{
				return (DscObj != null);
			}
		}
		
		/// <summary>
		/// Only b carries information: ok is set false, v and i are zeroed and the result is null.
		/// </summary>
		public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
		{
			*ok = false;
			*b = _focused;
			*v = 0.0;
			*i = 0;

			return null;
		}
		public override bool SetValue(double v, string s, string t)
		{
			bool ok = true;

			return ok;
		}
		public override void ClearControlData()
		{
		}
		public override void Reload()
		{
		}
		/// <summary>
		/// Subclass hook; with this default, LoadBoundData shows nothing when a MenuObj is set, and
		/// ShowErrorText leaves the error text as it is.
		/// </summary>
		public virtual GSysString LoadObjDataFromDB(string obj)
		{
			return null;
		}
		/// <summary>
		/// With this default, a set MenuObj makes SaveBoundData skip SaveString and report failure.
		/// </summary>
		public virtual bool SaveObjDataToDB(string obj, string dat)
		{
			return false;
		}
		public override void UseBindInfo(GXmlElement bixml)
		{
			GXmlElement bie;
			bool b;

			// bixml only triggers the work; the element actually inspected is BindInfo.GXmlEle.
			if (bixml != null)
			{
				bie = BindInfo.GXmlEle;
				if (bie != null)
				{
					// An ItemList switches the box to a combo list filled at once; otherwise it
					// becomes a plain text box, unless the field is 11812, which keeps the current
					// input style.
					b = (bie.FindNamedXmlEle("ItemList") != null);
					if (b)
					{
						FillComboBoxItemList();
						BoxInputStyle = MenuInputStyle.MenuInputByComboBoxList;
					}
					else if (BindInfo.Dsc != 11812)
					{
						BoxInputStyle = MenuInputStyle.MenuInputByTextBox;
					}

					b = (bie.FindNamedXmlEle("ToExecute") != null);
					// The action button is shown when the bind info has a ToExecute entry or when
					// a command or procedure is configured.
					if ((!b) && (_MenuCmd.Length <= 0) && (_MenuPrc.Length <= 0))
						BoxActionStyle = MenuActionStyle.MenuActionInvisible;
					else
						BoxActionStyle = MenuActionStyle.MenuActionVisible;
					// Controls are rearranged after both styles are set, and only then is the
					// bound value loaded.
					ArrangeControls();

					LoadBoundData();
				}
			}
		}
		public override bool SaveBoundData()
		{
			bool ok;
			bool saved;

			ok = true;
			saved = true;

			if ((Dirty) && (Enabled))
			{
				// With a MenuObj, the object hook must succeed before the field is saved; _Dirty
				// is cleared even when a save fails.
				if (_MenuObj.Length > 0)
				{
					ok = SaveObjDataToDB(_MenuObj, Text);
				}
				if (ok)
					saved = SaveString(Text);
				_Dirty = false;
			}
			return (ok && saved);
		}
		public override void LoadBoundData()
		{
			uint j;

			if (Bound)
			{
				GSysString qds = LoadString();

				// A MenuObj replaces the field value loaded just above.
				if (_MenuObj.Length > 0)
				{
					qds = LoadObjDataFromDB(_MenuObj);
				}
				if (qds != null)
				{
					j = qds.TrimCharLen(32);
					qds.NewLen(j);
					SendText(qds.Value);
				}
			}
		}
		protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
			GXmlElement xe;
			int n;
			uint i;

			base.ExecStateFromXmlDoc(inxml);
			// Children are numbered from 1 to Childs; a null element gives no passes.
			n = (inxml != null) ? inxml.Childs : 0;
			for (i = 1; i <= n; i++)
			{
				XmlElement xme = inxml.NthXmlEle(i);

				xe = null;
				if (xme != null)
					xe = new GXmlElement(xme);
				// Child names are mapped to IdProp values; a value matching no case is ignored.
				switch ((IdProp)_Props.GetXmlProp(xe))
				{
					case IdProp.PIdMenuCmd:
						_MenuCmd = xe.InText;
						break;
					case IdProp.PIdMenuPrc:
						_MenuPrc = xe.InText;
						break;
					case IdProp.PIdMenuEHlp:
						_MenuEHlp = xe.InText;
						break;
					case IdProp.PIdMenuObj:
						_MenuObj = xe.InText;
						break;
					case IdProp.PIdMenuObjXS:
						_MenuObjXS = xe.InText;
						break;
					case IdProp.PIdMenuFmt1:
						_MenuFmt1 = xe.InText;
						break;
					case IdProp.PIdMenuFmt2:
						_MenuFmt2 = xe.InText;
						break;
					case IdProp.PIdMenuHlp:
						_MenuHlp = xe.InText;
						break;
					case IdProp.PIdMenuErr:
						_MenuErr = xe.InText;
						break;
					case IdProp.PIdMenuErrCtl:
						_MenuErrCtl = xe.InText;
						break;
				}
				// MaxLength and the button style are recomputed after each child, so they reflect
				// all properties read; with no children neither one is touched here.
				MaxLength = GetMaxLength();

				if ((_MenuCmd.Length <= 0) && (_MenuPrc.Length <= 0))
					BoxActionStyle = MenuActionStyle.MenuActionInvisible;
				else
					BoxActionStyle = MenuActionStyle.MenuActionVisible;
			}
			ArrangeControls();
			// Design data state is read last, after the menu properties and the layout.
			DsgData.StateFromXmlDoc(inxml);
		}
		protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		{
			DsgData.StateToXmlDoc(inxml, fmt);
			base.ExecStateToXmlDoc(inxml, fmt);
		}
		protected override void OnButtonClick(EventArgs ea)
		{
			GXmlElement qxe;
			GXmlElement cxe;
			GXmlElement dat;
			string cmd;
			GXmlDocument doc;
			bool hasCmd;
			bool hasPrc;
			GMenuItemActionInfo mif;

			dat = null;
			if (!_HasErrors)
			{
				mif = new GMenuItemActionInfo(MenuItemActionBy.ByOnButtonClick);
				mif.ActionId = ActionId.AcIdExecute;
				// A null or empty string counts as absent.
				hasCmd = ((_MenuCmd != null) && (_MenuCmd.Length > 0));
				hasPrc = ((_MenuPrc != null) && (_MenuPrc.Length > 0));
				if ((!hasCmd) && (!hasPrc))
				{
					// With neither a command nor a procedure, the page handles the click from the
					// bind info alone.
					DialogPage.HandleButtonAction(BindInfo, mif);
				}
				else
				{
					if (Bound)
					{
						dat = BindInfo.GXmlEle;
					}
					// When the control is unbound or has no bind element, the root of a new
					// document carries the command instead.
					if (dat == null)
					{
						doc = new GXmlDocument();
						doc.InitRoot();
						dat = doc.Root;
					}
					qxe = dat.FindNamedXmlEle("ToExecute");
					// An existing ToExecute element is emptied, so only this click's Command
					// remains.
					if (qxe != null)
						qxe.XmlEle.RemoveAll();
					else
					{
						qxe = new GXmlElement(dat.Document.Doc, "ToExecute");
						dat.AppendChild(qxe);
					}
					cxe = new GXmlElement(dat.Document.Doc, "Command");
					if (hasCmd)
					{
						cmd = _MenuCmd;
					}
					else
					{
						// A procedure is sent as a fixed keyword followed by its name; when both
						// are set, the command is used.
						cmd = "INDPRC " + _MenuPrc;
					}
					cxe.InText = cmd;
					qxe.AppendChild(cxe);
					DialogPage.HandleXmlButtonAction(dat, mif);
				}
			}
			base.OnButtonClick(ea);
		}
		protected override void OnValidating(System.ComponentModel.CancelEventArgs ea)
		{
			// Inputs are formatted before they are checked; a failed check cancels validation, so
			// focus stays in the box.
			FormatMenuInputs();
			if (CheckMenuInputs(Text))
			{
				MustUpdate();
			} else {
				ea.Cancel = true;
			}
			base.OnValidating(ea);
		}
		protected override void OnLeave(EventArgs ea)
		{
			base.OnLeave(ea);
		}
		protected override void OnHelpRequested(HelpEventArgs ea)
		{
			ea.Handled = ShowHelpForControl();
			base.OnHelpRequested(ea);
		}
		protected override void OnMouseDown(MouseEventArgs ea)
		{
			SelectThisControl();
			base.OnMouseDown(ea);
		}
		protected override void OnEnter(EventArgs ea)
		{
			SelectThisControl();
			// The combo list is refilled on each entry, so a generated list follows its current
			// source.
			FillComboBoxItemList();
			base.OnEnter(ea);
		}
		protected override void OnGotFocus(EventArgs ea) {
			_focused = true;
			MustUpdate();
			base.OnGotFocus(ea);
		}

		protected override void OnLostFocus(EventArgs ea) {
			_focused = false;
			MustUpdate();
			base.OnLostFocus(ea);
		}

		protected override void OnMouseEnter(EventArgs ea) {
			_focused = true;
			MustUpdate();
			base.OnMouseEnter(ea);
		}

		protected override void OnMouseLeave(EventArgs ea) {
			_focused = false;
			MustUpdate();
			base.OnMouseLeave(ea);
		}

		#endregion


		protected uint FillBox(GXmlElement inxml)
		{
			GXmlElement qxe;
			int n;
			uint i;
			uint j;

			// Pairs decides whether each item is a display/value pair or only the Value attribute
			// string.
			_Pairs = inxml.GetBoolAttr("Pairs", false);
			n = (inxml != null) ? inxml.Childs : 0;
			j = 0;
			if (n > 0)
			{
				for (i = 1; i <= n; i++)
				{
					XmlElement xme = inxml.NthXmlEle(i);

					qxe = null;
					if (xme != null)
						qxe = new GXmlElement(xme);
					if (qxe != null)
					{
						// j counts only the children that produced an item, and that count is
						// returned.
						j++;
						string si;
						si = qxe.XmlEle.GetAttribute("Value");
						if (_Pairs)
						{
							// In pair mode the display text is the element's language string and
							// the value is its Value attribute; the combo reads them through the
							// DisplayMember and ValueMember names set in InitInst.
							GLanString lan = new GLanString(qxe);
							Items.Add(new GStrValPair(lan.Value, si));
						}
						else
							Items.Add(si);
					}
				}
			}
			return j;
		}
		void InitInst()
		{
			DisplayMember = "DispMbr";
			ValueMember = "Val";
			Text = "";
			UpdImm = true;
			_HasErrors = false;

			// Empty strings rather than null, so the Length checks elsewhere work before the XML
			// supplies values.
			_MenuCmd = "";
			_MenuPrc = "";
			_MenuObj = "";
			_MenuErr = "";
			_MenuErrCtl = "";
			BoxActionStyle = MenuActionStyle.MenuActionInvisible;
			BoxInputStyle = MenuInputStyle.MenuInputByMenu;
		}
		void SendText(string s)
		{
			string t;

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
		void ShowErrorText(bool show)
		{
			GSysString qds;
			GXmlDsgData dsgd;

			// Both an error object name and a target control name are needed; the target is looked
			// up once on the dialog page and cached in _ErrorCtl.
			if ((_MenuErr.Length > 0) && (_MenuErrCtl.Length > 0))
			{
				if (this._ErrorCtl == null)
				{
					dsgd = DialogPage.DsgData.FindNamedChild(_MenuErrCtl, true);
					if (dsgd != null)
						_ErrorCtl = dsgd.BaseCtrl;
				}
				if (_ErrorCtl != null)
				{
					if (!show)
					{
						_ErrorCtl.Text = "";
					}
					else
					{
						// The shown text comes from the object hook; a null result leaves the
						// error control unchanged.
						qds = LoadObjDataFromDB(_MenuErr);
						if (qds != null)
							_ErrorCtl.Text = qds.Value;
					}
				}
			}
		}
		void FillComboBoxItemList()
		{
			GSysString qds;
			string old;
			GXmlElement gxe1;
			GXmlElement gxe2;
			GSysString src;

			if ((Bound) && (BoxInputStyle == MenuInputStyle.MenuInputByComboBoxList))
			{
				// The current text is restored after Items.Clear, but only when the control is
				// Ready.
				old = Text;
				gxe1 = BindInfo.GXmlEle.FindNamedXmlEle("ItemList");
				if (gxe1 != null)
				{
					qds = gxe1.QdsNameAttr();
					src = gxe1.GetSAttr("From");
					// A From attribute replaces the list name with a fixed temporary name and
					// builds the list there, from installed printers or from the named XML source.
					if (src.LenNot0())
					{
						qds = new GSysString("XML:Temp$ItemList");
						if (String.Compare(src.Value, "InstalledPrinters") == 0)
							Module1.GetDbsManager().CreatePrintersItemList(qds);
						else
							Module1.GetDbsManager().CreateXmlItemList(qds, src.Value);
					}
					gxe2 = gxe1;
					// A nonempty name loads the stored string and takes its ItemList element;
					// otherwise the inline ItemList element is used.
					if (qds.LenNot0())
					{
						src = Module1.GetDbsManager().LoadGSysStr(qds);
						gxe2 = GXmlElement.TopKwdFromString(src, "ItemList");
					}
					if (gxe2 != null)
					{
						Items.Clear();
						FillBox(gxe2);
						if (Ready)
							Text = old;
					}
				}
			}
		}

		static void InitStatic()
		{
			_Props = new GXmlEnumProps();
			_Props.Props = Enum.GetNames(typeof(IdProp));
		}
	}
}
