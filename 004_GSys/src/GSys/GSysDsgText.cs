/*
 * A text box that edits a bound value, either numeric or string, and keeps its own design data,
 * bind settings and dirty flag. UseBindInfo reads the multi-string options from the bind XML,
 * rebuilds the keystroke filter and loads the bound text. SetValue writes a value to the data
 * object, or just shows it when the control is unbound. Reads of Focused and Modified and writes
 * of Modified go through Invoke when called off the UI thread. The rounding step is static, so
 * pressing Alt+digit in any instance changes it for all of them.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
public partial class GDsgTextValueBox : BindableTextBox
{
private static double                   _Rounder;
private static GXmlEnumProps            _Props;

private GXmlDsgData                     _DsgData;
private GXmlBindInfo                    _BindInfo;
private GSysDscData                     _DscObj;
private double                          _Minimum;
private double                          _Maximum;
private double                          _Increment;
private int                             _DecimalLength;
private int                             _DecimalPlaces;
private bool                            _Ready;
private bool                            _UpdImm;
private bool                            _MultiString;
private string                          _MultiDelimiter;                    // Value element delimiter
private bool                            _Brackets;
private bool                            _Quotes;
private bool                            _Apostrophes;
private bool                            _Dirty;
private bool                            _EnableMouseWheel;
private System.Text.RegularExpressions.Regex _delimiterRegExpr;

static GDsgTextValueBox()
	{
	InitStatic();
	}


public GDsgTextValueBox(GXmlElement xml)
	{
	bool                bb;

	bb  = false;
	try
		{
		InitInst();
		ExecStateFromXmlDoc(xml);
		bb  = true;
		}
	finally
		{
		if(!bb)
			Dispose(true);
		}
	}


public GDsgTextValueBox() : base()
	{
	bool                bb;

	bb  = false;
	try
		{
		InitInst();
		bb  = true;
		}
	finally
		{
		if(!bb)
			Dispose(true);
		}
	}


public virtual double Rounder
	{
	get
		{return(_Rounder);}
	}


public override bool Dirty
	{
	get
		{
		// Also true when the user has typed, since Modified is read as well as the code-set
		// _Dirty.
		return(_Dirty || GetModified());
		}
	}


public override bool SetValue(double v, string s, string t)
	{
	bool        b;

	b   = false;
	if(Bound)
		{
		// A string takes precedence; the number v is written only when s is null.
		if(s != null)
			b       = SaveString(s);
		else
			b       = DscObj.ValueToAnyFld(Dsc, NumFmt, v);
		if(b)
			{
			_Dirty  = true;
			SetModified(true);
			}
		}
	else
		SendText(Format(v));
	return(b);
	}


public override void ClearControlData()
	{
	}


public override void Reload()
	{
	}


public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
	{
	SelectThisControl();
	// The control is marked dirty before, and regardless of, the base drop's result.
	_Dirty   = true;
	return(base.DropDataHere(ea, dds, eff));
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


public void SetModified(bool y)
	{
	if(InvokeRequired)
		Invoke(new SimpleBoolDlg(ExecSetModified), new object[] {y});
	else
		ExecSetModified(y);
	}


public override bool PreProcessMessage(ref Message m)
	{
	bool                        used;

	// Module1.FilterEnterKey gets the first chance; the base sees the message only when the filter
	// did not use it.
	used    = Module1.FilterEnterKey(ref m);
	if(!used)
		used    = base.PreProcessMessage(ref m);
	return(used);
	}


public override void UseBindInfo(GXmlElement bixml)
	{
	if(bixml != null)
		{
		// Attributes missing from the XML fall back to the defaults given here; a null bixml keeps
		// the earlier settings.
		_MultiString    = bixml.GetBoolAttr("MultiString", false);
		_MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", ",");
		_Brackets       = bixml.GetBoolAttr("Brackets", true);
		_Quotes         = bixml.GetBoolAttr("Quotes", false);
		_Apostrophes    = bixml.GetBoolAttr("Apostrophes", false);
		_UpdImm         = bixml.GetBoolAttr("UpdImm", true);
		}
	// The filter is rebuilt only in multi-string mode; otherwise the one built in InitInst stays.
	if(_MultiString)
		UpdateDelimiterRegEx();
	LoadBoundData();
	}


public override void LoadBoundData()
	{
	string              s;

	// Skipped while the control has focus, so text the user is typing is not overwritten.
	if(Bound && !GetFocused())
		{
		s   = GetBoundedString();
		SendText(s);
		}
	}


protected override void OnEnter(EventArgs ea)
	{
	SelectThisControl();
	base.OnEnter(ea);
	}


protected override void OnKeyDown(KeyEventArgs ea)
	{
	bool                exitfld;

	exitfld = false;
	if((ea.KeyCode >= Keys.D0) && (ea.KeyCode <= Keys.D8))
		{
		if(BaseSysControl.AltDown)
			{
			// The argument is the digit negated, e.g. Alt+3 passes -3; the keystroke is then kept
			// from the base handler.
			_Rounder    = Module1.Pow10((int)Keys.D0 - (int)ea.KeyCode);
			exitfld     = true;
			}
		}
	else if(ea.KeyData == Keys.Escape)
		{
		exitfld = true;
		MustUpdate();
		// Escape requests an update, makes the box editable again and is kept from the base
		// handler.
		ReadOnly    = false;
		}
	else if(ea.KeyCode == Keys.Execute)
		{
		DialogPage.HandleKeyDown(ea);
		}
	if(!exitfld)
		base.OnKeyDown(ea);
	}

protected override void OnKeyPress(KeyPressEventArgs ea)
	{
	string              ss;

	if(!ea.Handled)
		{
		ss          = new string((char)ea.KeyChar, 1);
		// A character that does not match the pattern is marked handled; with delimiter "," the
		// pattern is "^[^,]*$", so typing "," is suppressed.
		ea.Handled  = !_delimiterRegExpr.Match(ss).Success;
		}
	base.OnKeyPress(ea);
	}


protected override void OnLeave(EventArgs ea)
	{
	MustUpdate();
	base.OnLeave(ea);
	}


protected override void OnTextChanged(EventArgs ea)
	{
	if(_UpdImm)
		MustUpdate();
	}


private void InitInst()
	{
	AllowDrop           = true;
	GXmlDsgData      xdsg;

	_DsgData            = xdsg  = new GXmlDsgData(this);
	xdsg.IsLeaf         = true;
	_Brackets           = true;
	_Quotes             = false;
	_Apostrophes        = false;
	_UpdImm             = true;
	// The default range of ±1e306 is what CheckLimits clamps to.
	_Minimum            = -1e+306;
	_Maximum            = 1e+306;
	_Increment          = 0.0;
	_DecimalLength      = 0;
	_DecimalPlaces      = -10;
	_Dirty              = false;
	_EnableMouseWheel   = false;
	UpdateDelimiterRegEx();
	}

private void UpdateDelimiterRegEx()
	{
	string      patt;

	patt    = GSysString.PATTERNS[0];
	if(_MultiDelimiter != null)
		patt    = "^[^" + _MultiDelimiter + "]*$";
	_delimiterRegExpr = new System.Text.RegularExpressions.Regex(patt);
	}

private void CheckLimits(ref double v)
	{
	double      min, max, w, z;

	z   = v;
	max = _Maximum;
	// Clamps v in place into [_Minimum, _Maximum]; e.g. 2e306 becomes 1e306, and any change above
	// 1e-12 plays the exclamation sound.
	w   = (z < max) ? z : max;
	v   = w;
	min = _Minimum;
	w   = (w > min) ? w : min;
	v   = w;
	if(Math.Abs(z - w) > 1e-12)
		Module1.GetStatic().PlaySoundA(SoundId.SIdExclamation);
	}

private void SendText(string s)
	{
	string              txt;

	// Compares against the trimmed text: with Text "12 " and s "12", no text is set, yet "12"
	// differs from "12 ", so the box is marked dirty and an update is requested.
	txt = Text.Trim();
	if(string.Compare(txt, s) != 0)
		SetText(s);
	if(string.Compare(txt, Text) != 0)
		{
		_Dirty  = true;
		if(_UpdImm)
			MustUpdate();
		}
	}


/// <summary>
/// v as text, by the bound number format when there is one.
/// </summary>
private string Format(double v) { return NumFmt != null ? NumFmt.FormatR8(v) : v.ToString(System.Globalization.CultureInfo.InvariantCulture); }

// Focused and Modified read on the UI thread.
private bool GetFocused() { return (bool)(InvokeRequired ? Invoke(new ObjectSimpleDlg(ExecGetFocused)) : ExecGetFocused()); }
private bool GetModified() { return (bool)(InvokeRequired ? Invoke(new ObjectSimpleDlg(ExecGetModified)) : ExecGetModified()); }

private object ExecGetFocused()
	{
	return(Focused);
	}


private object ExecGetModified()
	{
	return(Modified);
	}


private void ExecSetModified(bool b)
	{
	Modified    = b;
	}


private static void InitStatic()
	{
	_Rounder        = 0.0001;
	_Props          = new GXmlEnumProps();
	// Enum.GetNames sorts names by value, so each name's index equals its IdProp value, from
	// PIdMinimum at 0 to PIdEnableMouseWheel at 5.
	_Props.Props    = System.Enum.GetNames(typeof(IdProp));
	}


private enum IdProp : int
	{
	PIdDecimalPlaces = 4,
	PIdDecimalLength = 3,
	PIdEnableMouseWheel = 5,
	PIdIncrement = 2,
	PIdMaximum = 1,
	PIdMinimum = 0,
	}

} // End of GDsgTextValueBox Class
} // End of namespace
