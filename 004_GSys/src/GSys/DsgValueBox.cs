/*
 * Numeric text box bound to a data field. The field's text is loaded while the box is not focused
 * and written back, trimmed, when an enabled box has changed. Alt plus a digit sets a rounding
 * step shared by every instance, and Escape restores the initial value to both the field and the
 * text. SendText, OnTextChanged and OnLeave call MustUpdate, the first two only when _UpdImm is
 * set. Dirty combines the class flag with the text box Modified flag, which is read on the UI
 * thread.
 */
namespace GSys {
using System;
using System.Windows.Forms;

public class GDsgValueBox : BindableTextBox {
	/// <summary>
	/// Shared by all instances: 1e-4 at start, and replaced whenever any box receives Alt plus a
	/// digit.
	/// </summary>
	private static double _Rounder;
	private static GXmlEnumProps _Props;

	private GXmlDsgData _DsgData;
	protected GXmlBindInfo _BindInfo;
    protected GSysDscData _DscObj;

	protected double _InitialValue;
	protected double _Minimum;
	protected double _Maximum;
	protected double _Increment;
	protected int _DecimalPlaces;
	protected bool _MultiString;
	protected String _MultiDelimiter;
	protected bool _Brackets;
	protected bool _Quotes;
	protected bool _Apostrophes;
	protected bool _Ready;
	protected bool _UpdImm;
	protected AllUnits _Units;
	protected bool _Dirty;
    protected bool _EnableMouseWheel;

// Enums

private enum IdProp {
    PIdMinimum,
    PIdMaximum,
    PIdIncrement,
    PIdDecimalPlaces,
    PIdEnableMouseWheel
};

private enum IdAttr {
    AIdUnits
};

// Static Constructor

static GDsgValueBox ()
{
    InitStatic ();
}

// Instance constructors

public GDsgValueBox (GXmlElement xml) {
    // ok stays false if InitInst or the XML load throws, and the finally block then disposes the
    // control before the exception propagates.
    bool ok = false;
    try {
        InitInst ();
        ExecStateFromXmlDoc (xml);
        ok = true;
    }
    finally {
        if (!ok) {
            Dispose (true);
        }
    }
}
public GDsgValueBox () {
    bool ok = false;
    try {
        InitInst ();
        ok = true;
    }
    finally {
        if (!ok) {
            Dispose (true);
        }
    }
}
public virtual double Rounder {
    get {
        return _Rounder;
    }
}

public override bool Dirty 
{
    get {
        return _Dirty || GetModified ();
    }
}

//IDsgControl Implementation

public bool TextToValue () {
    // Setting Modified makes Dirty report true afterwards, because Dirty includes that flag.
    Modified = true;
    return Dirty;
}

public override void ClearControlData () {
}
public override void Reload () {
    // do nothing now
}

//System.Windows.Forms.Control interface implementation

public override bool DropDataHere (DragEventArgs ea, IDragDropSource dds, uint eff) {
    SelectThisControl ();
    _Dirty = true;
    return base.DropDataHere (ea, dds, eff);
}

//IXmlFormatted interface implementation

/// <summary>
/// Mirror of ExecStateToXmlDoc: control state, then the design data.
/// </summary>
protected override void ExecStateFromXmlDoc(GXmlElement inxml)
{
    base.ExecStateFromXmlDoc(inxml);
    DsgData.StateFromXmlDoc(inxml);
}
protected override void ExecStateToXmlDoc (GXmlElement inxml, NumberFormat fmt) {
    DsgData.StateToXmlDoc (inxml, fmt);
    base.ExecStateToXmlDoc (inxml, fmt);
}

//IDsgControl interface additions

public void SetModified (bool y) {
    if (InvokeRequired) {
        Object[] list = new Object[1];
        list [0] = y;
        Invoke (new SimpleBoolDlg (ExecSetModified), list);
    }
    else {
        ExecSetModified (y);
    }
}

public override bool PreProcessMessage (ref Message m) {
    bool ok = Module1.FilterEnterKey (ref m);
    if (!ok) {
        ok = base.PreProcessMessage (ref m);
    }
    return ok;
}

/// <summary>
/// Shows the bound field, unless the user is typing in the box.
/// </summary>
public override void LoadBoundData () {
    GSysString s = LoadString ();
    // _Dirty is cleared after the load because SendText marks a changed text as dirty.
    if (s != null && !Focused) {
        SendText (s.Value.Trim ());
        _Dirty = false;
    }
}

/// <summary>
/// Mirror of LoadBoundData: a changed text of an enabled box is written to the bound field.
/// </summary>
public override bool SaveBoundData () {
    bool ok = true;
    if (Bound && _Dirty && Enabled) {
        // On a failed write _Dirty stays set, so the next save tries again.
        ok = SaveString (Text.Trim ());
        if (ok) _Dirty = false;
    }
    return ok;
}
/// <summary>
/// Brackets default to off here, unlike in GDsgTextBox. After the flags are read, the field is
/// loaded at once.
/// </summary>
public override void UseBindInfo (GXmlElement bixml) {
    if (bixml != null) {
        _MultiString = bixml.GetBoolAttr ("MultiString", false);
        _MultiDelimiter = bixml.GetDelimiter ("MultiDelimiter", ",");
        _Brackets = bixml.GetBoolAttr ("Brackets", false);
        _Quotes = bixml.GetBoolAttr ("Quotes", false);
        _Apostrophes = bixml.GetBoolAttr ("Apostrophes", false);
        _UpdImm = bixml.GetBoolAttr ("UpdImm", true);
    }
    LoadBoundData ();
}

//Overloaded Events Methods

protected override void OnEnter (EventArgs ea) {
    SelectThisControl ();
    base.OnEnter (ea);
}

protected override void OnClick (EventArgs ea) {
    if (DialogPage != null)
        DialogPage.AssertIsFocusPage (false);
    base.OnClick (ea);
}

protected override void OnLeave (EventArgs ea) {
    MustUpdate ();
    base.OnLeave (ea);
}

protected override void OnKeyDown (KeyEventArgs ea) {
    double d;
    // Digits 0 to 8 with Alt set the rounding step and are not passed on; Alt+3 passes Keys.D0 -
    // Keys.D3 = -3 to Pow10. Without Alt the key goes to the base handler.
    if (ea.KeyCode >= Keys.D0 && ea.KeyCode <= Keys.D8) {
        if (BaseSysControl.AltDown) {
            _Rounder = Module1.Pow10 (Keys.D0 - ea.KeyCode);
        }
        else {
            base.OnKeyDown (ea);
        }
    }
    else if (ea.KeyData == Keys.Escape) {
        MustUpdate ();
        // Escape makes the box editable, writes _InitialValue to the bound field and shows it
        // formatted. The key is not passed to the base handler.
        ReadOnly = false;
        d = _InitialValue;
        DscObj.ValueToAnyFld (Dsc,  NumFmt, d);
        SendText (Format (d));
    }
    else if (ea.KeyCode == Keys.Execute) {
        DialogPage.HandleKeyDown (ea);
        base.OnKeyDown (ea);
    }
    else {
        base.OnKeyDown (ea);
    }
}

protected override void OnTextChanged (EventArgs ea) {
    // The base handler is called, so TextChanged subscribers of this control are notified.
    if (_UpdImm) {
        MustUpdate ();
    }
    base.OnTextChanged (ea);
}

//Other

private void SendText (String s) {
    // As in the text box, the trimmed old text is compared both before and after setting, so any
    // difference from it marks the box dirty.
    var old_text = Text.Trim ();
    if (String.Compare (old_text, s) != 0) {
        SetText (s);
    }
    if (String.Compare (old_text, Text) != 0) {
        _Dirty = true;
        if (_UpdImm) {
            MustUpdate ();
        }
    }
}

private void InitInst () {
    AllowDrop = true;
    UpdImm = true;
    // The limits of plus and minus 1e306 leave almost any double inside the range. -10 decimal
    // places is the same value the text box sets as RealPrecision.
    _Minimum = -1E+306;
    _Maximum = 1E+306;
    _Increment = 0.0;
    _DecimalPlaces = -10;
    _Units = AllUnits.Pph;
    _Dirty = false;
    _EnableMouseWheel = false;
}
// Unmanaged Code

private unsafe void CheckLimits (double* v) {
    double part;
    // Clamps *v to the range: first the smaller of v and _Maximum, then the larger of that and
    // _Minimum. For v = 5 and a range of 0 to 3 this gives 3; if _Minimum exceeded _Maximum, the
    // result would be _Minimum.
    var pv = *v;
    var x = _Maximum;
    part = pv < x ? pv : x;
    *v = part;
    var n = _Minimum;
    part = part > n ? part : n;
    *v = part;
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
    return Focused;
}

private object ExecGetModified()
{
    return Modified;
}

private void ExecSetModified(bool b)
{
    Modified = b;
}
private static void InitStatic () {
    _Rounder = 1e-4;
    _Props = new GXmlEnumProps();
    // The attribute and property name lists follow the declaration order of IdAttr and IdProp, so
    // list positions equal the enum values.
    _Props.Attrs = Enum.GetNames(typeof(IdAttr));
    _Props.Props = Enum.GetNames(typeof(IdProp));
}
} // End of DSG class
} // End of namespace Project namespace
