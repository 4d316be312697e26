/*
 * Text box bound to a data field. It loads the field into its text, filters what is typed with
 * regular expressions, and writes edited text back, optionally wrapped in brackets, quotes or
 * apostrophes. The settings read in UseBindInfo decide how LoadBoundData and SaveBoundData treat
 * the text: as the whole field, as one item of a delimited list, or as a key whose stored string
 * is shown instead. Typing is checked in two steps. OnKeyPress tests single characters, and
 * OnTextChanged, through CheckMatching, reverts the whole text to the last matching text and the
 * selection saved in OnKeyDown. A right click can fill the box from a popup list.
 */
namespace GSys {
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;

public class GDsgTextBox : BindableTextBox {
	/// <summary>
	/// Names of the IdProp members in declaration order, so a position in the list equals the enum
	/// value. The list is shared by every instance and filled once by the static constructor.
	/// </summary>
	private static GXmlEnumProps _Props;
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
    private GSysDscData _DscObj;
	private bool _NameResolution;
	/// <summary>
	/// When set and the box is unbound, SetValue treats the incoming string as a key, keeps it in
	/// _XpoNameResolutionString and shows the string stored under that key.
	/// </summary>
	private bool _XpoNameResolution; 
	private String _XpoNameResolutionString;
	private bool _MultiString;
	/// <summary>
	/// Separator of multi-item field values. UseBindInfo reads it with ',' as the default, and it
	/// is also used to build _delimiterRegExpr.
	/// </summary>
	private String _MultiDelimiter;
	private bool _Brackets;
	private bool _Quotes;
	private bool _Apostrophes;
	private bool _Ready;
	private bool _Dirty;
	/// <summary>
	/// Set while CheckMatching runs, so the TextChanged raised by its own revert does not re-enter
	/// it.
	/// </summary>
	private bool _changing;
	/// <summary>
	/// Last text that matched _regExpr, and the selection to restore with it. OnKeyDown refreshes
	/// the selection before each key, and CheckMatching refreshes all three after each accepted
	/// change.
	/// </summary>
	private String _oldText;
	private int _oldStart;
	private int _oldLength;
	private GSysString.GInputPatternType _type;
	/// <summary>
	/// Pattern the whole text must match, built from GSysString.PATTERNS at index _type.
	/// </summary>
	private Regex _regExpr;
	/// <summary>
	/// Pattern each typed character is also tested against. It is built as a character class that
	/// excludes _MultiDelimiter.
	/// </summary>
	private Regex _delimiterRegExpr;
	private bool _MultiExtended;
	private bool _onlyUppercase;
	/// <summary>
	/// Set while OnTextChanged replaces the text with its upper-case form, so the TextChanged
	/// raised by that assignment is ignored.
	/// </summary>
	private bool _stopTextChanged;
	private int _maxDropDownItems;

// Enums

private enum IdProp {
    PIdXpoNameResolution,
    PIdMultiExtended,
    PIdOnlyUppercase,
    PIdMaxDropDownItems
};

// Static Constructor

static GDsgTextBox ()
{
    InitStatic ();
}

// Instance constructors

public GDsgTextBox (GXmlElement xml) {
    // ok stays false if InitInst or the XML load throws. The finally block then disposes the
    // half-built control before the exception propagates.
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
/// <summary>
/// Same dispose-on-failure pattern as the XML constructor, without loading any state.
/// </summary>
public GDsgTextBox () {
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
public override bool Dirty 
{
    get {
        // True when this class has flagged a change or the text box Modified flag is set.
        // GetModified reads that flag on the UI thread.
        return _Dirty || GetModified ();
    }
}
public virtual GSysString.GInputPatternType InputPatternType {
    get {
        return _type;
    }
    set {
        // The regex is recreated from PATTERNS only when the type really changes.
        if (_type != value) {
            _type = value;
            UpdateRegEx ();
        }
    }
}

public  String Format (double v) {
    var s = String.Empty;
    if (NumFmt != null) {
        // Sets RealPrecision to -10 on the box's NumFmt before formatting and leaves it at that
        // value. Without a NumFmt the number is formatted by the current culture.
        NumFmt.RealPrecision = -10;
        s = NumFmt.FormatR8 (v, true);
    } else {
        s = v.ToString ();
    }
    return s;
}

//System.Windows.Forms.Control interface implementation

public override bool DropDataHere (DragEventArgs ea, IDragDropSource dds, uint eff) {
    // Marks the box dirty before the base drop, so SaveBoundData treats dropped content as a
    // change.
    SelectThisControl ();
    _Dirty = true;
    return base.DropDataHere (ea, dds, eff);
}

//IDsgControl interface implementation

public override bool SetValue (double v, String s, String t) {
    bool ok = true;
    // For a bound box a non-null string is saved in preference to the number. The box is marked
    // modified only when the field write succeeds, and that result is returned. Unbound boxes only
    // change their display and return true.
    if (Bound) {
        if (s != null) {
            ok = SaveString (s);
        }
        else {
            ok = DscObj.ValueToAnyFld (Dsc, NumFmt, v);
        }
        if (ok) {
            _Dirty = true;
            SetModified (true);
        }
    }
    else if (_XpoNameResolution) {
        // s is kept as the key and the text shows the string stored under it. The text stays as it
        // was when no string is found.
        _XpoNameResolutionString = s;
        GSysString gss = Module1.GetDbsManager ().LoadGSysStr (s);
        if (gss != null) {
            SendText (gss.Value);
        }
    }
    else {
        SendText (s);
    }
    return ok;
}

public override void ClearControlData () {
    Text = "";
}
public override void Reload () {
    // do nothing now
}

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
    // Modified belongs to the control's UI thread, so calls from other threads go through Invoke
    // with the flag boxed in an argument array.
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
    // FilterEnterKey sees the message first; the base text box preprocessing runs only when the
    // filter did not handle it.
    bool ok = Module1.FilterEnterKey (ref m);
    if (!ok) {
        ok = base.PreProcessMessage (ref m);
    }
    return ok;
}

public override void UseBindInfo (GXmlElement bixml) {
    if (bixml != null) {
        // Absent attributes fall back to defaults: single string, ',' separator, brackets on,
        // quotes and apostrophes off, no name resolution, multi-extended on and immediate update
        // on.
        _MultiString = bixml.GetBoolAttr ("MultiString", false);
        _MultiDelimiter = bixml.GetDelimiter ("MultiDelimiter", ",");
        _Brackets = bixml.GetBoolAttr ("Brackets", true);
        _Quotes = bixml.GetBoolAttr ("Quotes", false);
        _Apostrophes = bixml.GetBoolAttr ("Apostrophes", false);
        _NameResolution = bixml.GetBoolAttr ("NameResolution", false);
        _MultiExtended = bixml.GetBoolAttr ("MultiExtended", true);
        UpdImm = bixml.GetBoolAttr ("UpdImm", true);
    }
    // The separator regex is rebuilt only for multi-item fields; otherwise the one made in
    // InitInst is kept.
    if (_MultiString) {
        UpdateDelimiterRegEx ();
    }
    // Settings are read before the first load, and _Ready is set only after that load.
    LoadBoundData ();
    _Ready = true;
}

public override bool SaveBoundData () {
    bool ok = true;
    // Nothing is written unless there is a change and the box is both enabled and editable; in
    // that case the method returns true.
    if (Dirty && Enabled && !ReadOnly) {
        int fld_type = DscObj.i4FldType (Dsc);
        var s = Text;
        int atn = BindInfo.Position;
        string txt;
        // Multi-item field with a position above 0: the stored value is reloaded, split with the
        // bind info delimiters, item atn is replaced by the text, and the list is rejoined, so the
        // other items are kept. Position 0, or a single-string field, takes the whole-field path
        // instead.
        if (_MultiString && atn > 0) {
            GSysString tstring = LoadString ();
            GSysStringSplit splitlist = new GSysStringSplit (
                    _MultiDelimiter,
                    _Brackets,
                    _Quotes,
                    _Apostrophes
                );
            splitlist.Split (tstring);
            splitlist.ReplaceAtn (atn, Text);
            txt = splitlist.ToString ();
        }
        else {
            GSysString thetext = new GSysString (Text);
            // Field types 7 and 6 keep the text exactly as typed; every other type is normalised
            // first.
            switch (fld_type) {
                case 7:
                case 6:
                break;
                default: {
                    uint np;
                    // All-space text is emptied. Otherwise the wrapping flags apply in the order
                    // brackets, apostrophes, quotes. np is unsigned, so the else-if branch covers
                    // every case not caught by the first test.
                    np = thetext.TrimSpaLen ();
                    if (np == 0) {
                        thetext.ClearChars ();
                    }
                    else if (np > 0) {
                        if (_Brackets) {
                            thetext.AddBracketsIfN ();
                        }
                        if (_Apostrophes) {
                            thetext.AddApos ();
                        }
                        if (_Quotes){
                            thetext.AddQuotes ();
                        }
                    }
                } break;
            }
            txt = thetext.Value;
        }
        // With NameResolution, the current field value is the key and the edited text is stored
        // under it with SaveSysStr; the bound field itself is not written, and the dirty flags are
        // left as they are. With only _XpoNameResolution nothing is written.
        bool xx = _NameResolution;
        if (xx || _XpoNameResolution) {
            if (xx) {
                var s1 = GetBoundedString ();
                Module1.GetDbsManager ().SaveSysStr (s1, txt);
            }
        }
        else {
            // The flags are cleared whatever SaveString returns; its result becomes the return
            // value.
            ok = SaveString (txt);
            SetModified (false);
            _Dirty = false;
        }
    }
    return ok;
}

public override void LoadBoundData () {
    // A focused box is not refreshed, so text the user is typing is not replaced by the stored
    // value.
    if (Bound && !GetFocused ()) {
        var s = GetBoundedString ();
        // With NameResolution the field holds a key and the string stored under it is shown. The
        // text stays as it was when the lookup finds nothing.
        if (_NameResolution) {
            GSysString gss = Module1.GetDbsManager ().LoadGSysStr (s);
            if (gss != null) {
                SendText (gss.Value);
            }
        }
        else {
            SendText (s);
        }
    }
}

//Overloaded Events Methods

protected override void OnEnter (EventArgs ea) {
    SelectThisControl ();
    base.OnEnter (ea);
}

protected override void OnMouseDown (MouseEventArgs ea) {
    SelectThisControl ();
    // A right click opens a popup list only when the bind info has a PopupList element. Any other
    // click, or a right click without that element, gets the base handling.
    if (ea.Button == MouseButtons.Right) {
        Focus ();
        GXmlElement ell, ellused;
        uint j;
        StringBuilder sb;
        GSysTextListBox lbox;
        ell = BindInfo.FindNamedXmlEle ("PopupList");
        ellused = ell;
        if (ell != null) {
            GSysString qu;
            uint np;
            qu = ell.QdsNameAttr ();
            GSysString plf = ell.GetSAttr ("From");
            // A From attribute builds a temporary list under the fixed key XML:Temp$PopupList;
            // otherwise the element's own name attribute gives the key.
            if (plf.LenNot0 ()) {
                qu = new GSysString ("XML:Temp$PopupList");
                Module1.GetDbsManager ().CreateXmlPopupList (qu, plf.Value);
            }
            // The stored XML is searched first for a PopupList and then for an ItemList top
            // element. When neither is found, the inline PopupList element is used.
            if (qu.LenNot0 ()) {
                GSysString the_xml = Module1.GetDbsManager ().LoadGSysStr (qu);
                ellused = GXmlElement.TopKwdFromString (the_xml, "PopupList");
                if (ellused == null) {
                    ellused = GXmlElement.TopKwdFromString (the_xml, "ItemList");
                }
            }
            if (ellused == null) {
                ellused = ell;
            }
            lbox = DialogPage.PopupForm.RecycleTextListBox ();
            // Multiple selection is always allowed here, whatever _MultiExtended holds.
            lbox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            np = ellused.FillPopupList (lbox);
            // The popup is shown only if the list received at least one item. It has the box's
            // width, is 104 pixels high, and opens 2 pixels inside the lower-left corner of the
            // box, converted to screen coordinates.
            if (np > 0) {
                DialogPage.PopupForm.SetForDropDown (32);
                Size sz = new System.Drawing.Size (Width, 104);
                Point loc1 = new System.Drawing.Point (-2, Height - 2);
                Point loc2 = PointToScreen (loc1);
                bool received;
                DialogResult dr;
                dr = DialogPage.PopupForm.ShowBoxAt (sz, loc2);
                DialogPage.PopupForm.RestoreFromDropDown ();
                received = false;
                // Only Yes or OK accepts the selection; any other result leaves the text
                // unchanged.
                switch (dr) {
                case DialogResult.Yes:
                case DialogResult.OK: {
                    received = true;
                } break;
                }
                if (received) {
                    String ss;
                    uint np1;
                    np1 = (uint)(lbox.SelectedItems.Count);
                    if (np1 > 0) {
                        // A single selected item is taken as is. Several items are read at
                        // positions 1 to np1, joined with commas and wrapped by the first flag set
                        // among brackets, quotes and apostrophes. For items a, b and c with
                        // brackets on, the text becomes (a,b,c).
                        if (np1 == 1) {
                            ss = lbox.GetFirstSelStrVal ();
                        }
                        else {
                            sb = new System.Text.StringBuilder ();
                            if (_Brackets) {
                                sb.Append ("(");
                                for (j = 1; j < np1; j++) {
                                    sb.Append (lbox.GetNthSelStrVal (j));
                                    sb.Append (",");
                                }
                                sb.Append (lbox.GetNthSelStrVal (np1));
                                sb.Append (")");
                            }
                            else if (_Quotes) {
                                sb.Append ("\"");
                                for (j = 1; j < np1; j++) {
                                    sb.Append (lbox.GetNthSelStrVal (j));
                                    sb.Append (",");
                                }
                                sb.Append (lbox.GetNthSelStrVal (np1));
                                sb.Append ("\"");
                            }
                            else if (_Apostrophes) {
                                sb.Append ("'");
                                for (j = 1; j < np1; j++) {
                                    sb.Append (lbox.GetNthSelStrVal (j));
                                    sb.Append (",");
                                }
                                sb.Append (lbox.GetNthSelStrVal (np1));
                                sb.Append ("'");
                            }
                            else {
                                for (j = 1; j < np1; j++) {
                                    sb.Append (lbox.GetNthSelStrVal (j));
                                    sb.Append (",");
                                }
                                sb.Append (lbox.GetNthSelStrVal (np1));
                            }
                            ss = sb.ToString ();
                        }
                        if (ss != null) {
                            SendText (ss);
                            SelectAll ();
                        }
                    }
                }
            }
        }
        else {
            base.OnMouseDown (ea);
        }
    }
    else {
        base.OnMouseDown (ea);
    }
}

protected override void OnHelpRequested (HelpEventArgs ea) {
    ShowHelpForControl ();
    base.OnHelpRequested (ea);
}

protected override void OnLeave (EventArgs ea) {
    // MustUpdate runs on every leave, not only when UpdImm is set.
    MustUpdate ();
    base.OnLeave (ea);
}

protected override void OnKeyDown (KeyEventArgs ea) {
    // The selection before the key is stored so CheckMatching can restore it if the resulting text
    // fails the pattern.
    _oldStart = SelectionStart;
    _oldLength = SelectionLength;
    // Keys.Execute is passed to the dialog page and then still reaches the base handler.
    if (ea.KeyCode == Keys.Execute) {
        DialogPage.HandleKeyDown (ea);
    }
    base.OnKeyDown (ea);
}

protected override void OnKeyPress (KeyPressEventArgs ea) {
    if (!ea.Handled) {
        // Each typed character is tested on its own. A key press marked Handled is not inserted by
        // the base text box.
        var s = new string (ea.KeyChar, 1);
        ea.Handled = _regExpr.Match (s).Success == false;
        ea.Handled = _delimiterRegExpr.Match (s).Success == false;
    }
    base.OnKeyPress (ea);
}

protected override void OnTextChanged (EventArgs ea) {
    if (!_stopTextChanged) {
        // Upper-casing replaces the whole text. The selection is saved and restored around it, and
        // _stopTextChanged drops the nested TextChanged.
        if (_onlyUppercase) {
            var start = SelectionStart;
            var len = SelectionLength;
            _stopTextChanged = true;
            Text = Text.ToUpperInvariant ();
            Select (start, len);
            _stopTextChanged = false;
        }
        // A change from the last accepted text marks the box dirty and, with UpdImm, calls
        // MustUpdate at once. CheckMatching then validates the new text.
        if (String.Compare (_oldText, Text) != 0) {
            _Dirty = true;
            if (UpdImm) {
                MustUpdate ();
            }
        }
        CheckMatching ();
        base.OnTextChanged (ea);
    }
}

//Other

private void InitInst () {
    // These defaults match the fallbacks in UseBindInfo. _MultiDelimiter is still null here, so
    // the separator regex starts as the None pattern.
    AllowDrop = true;
    UpdImm = true;
    _MultiString = false;
    _Brackets = true;
    _Quotes = false;
    _Apostrophes = false;
    _oldText = "";
    _oldStart = 0;
    _oldLength = 0;
    _type = GSysString.GInputPatternType.None;
    _NameResolution = false;
    _XpoNameResolution = false;
    _MultiExtended = true;
    _onlyUppercase = false;
    _stopTextChanged = false;
    _maxDropDownItems = 8;
    UpdateRegEx ();
    UpdateDelimiterRegEx ();
}

private void UpdateRegEx () {
    // The enum value is used as the index into PATTERNS, so each GInputPatternType value needs an
    // entry there.
    var regexstr = GSysString.PATTERNS [(int) _type];
    _regExpr = new Regex (regexstr);
}

private void UpdateDelimiterRegEx () {
    string regexstr = GSysString.PATTERNS [(int) GSysString.GInputPatternType.None];
    if (_MultiDelimiter != null) {
        // Builds a class of every character except the separator. With the default ',' this gives
        // ^[^,]*$, which a single typed comma fails.
        regexstr = "^[^" + _MultiDelimiter + "]*$";
    }
    _delimiterRegExpr = new Regex (regexstr);
}

private bool CheckMatching () {
    bool ok = true;
    if (!_changing) {
        _changing = true;
        var s = Text;
        // A non-matching text is replaced by the last matching text and its selection, and a
        // matching one becomes the new restore point. SendText here raises TextChanged again, and
        // _changing stops that from re-entering.
        if (_regExpr.Match (s).Success == false) {
            ok = false;
            SendText (_oldText);
            SelectionStart = _oldStart;
            SelectionLength = _oldLength;
        }
        else {
            _oldText = s;
            _oldStart = SelectionStart;
            _oldLength = SelectionLength;
        }
        _changing = false;
    }
    return ok;
}

private void SendText (String s) {
    // The current text is trimmed before both comparisons, so the box is marked dirty whenever the
    // result differs from the trimmed old text.
    var old_text = Text.Trim ();
    if (String.Compare (old_text, s) != 0) {
        SetText (s);
    }
    if (String.Compare (old_text, Text) != 0) {
        _Dirty = true;
        if (UpdImm) {
            MustUpdate ();
        }
    }
}

/// <summary>
/// The bound field as text; empty when it cannot be read.
/// </summary>
private string GetBoundedString() { GSysString s = LoadString(); return s == null ? "" : s.Value; }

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
    _Props = new GXmlEnumProps();
    _Props.Props = Enum.GetNames(typeof(IdProp));
}
} // End of DSGTEXTBOX class
} // End of namespace Project namespace
