/*
 * Text box bound to one data-source field, with input filtered by a regular expression picked
 * through InputPatternType. OnKeyPress rejects single characters that do not match, and
 * CheckMatching, run on each text change, restores the last accepted text and selection when the
 * whole text fails. UseBindInfo reads formatting options and loads the field. SaveBoundData writes
 * the text back, either by replacing one item of a delimited multi-string or by trimming and
 * wrapping the text.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace GSys
{
  public partial class GDsgExtTextBox : BindableTextBoxBase
  {
    static GXmlEnumProps _Props;
    enum IdProp
    {
      PIdXpoNameResolution,     //0 "XpoNameResolution"
    };

    GXmlDsgData _DsgData;
    GXmlBindInfo _BindInfo;
    GSysDscData _DscObj;

    bool _NameResolution;        //  (for automatic name resolution)
    bool _XpoNameResolution;     //  (for automatic XPO name resolution)
    string _XpoNameResolutionString;
    bool _MultiString;
    string _MultiDelimiter;
    bool _Brackets;
    bool _Quotes;
    bool _Apostrophes;
    bool _Ready;
    bool _UpdImm;
    bool _Dirty;
    /// <summary>
    /// Guards CheckMatching against re-entry while it restores text.
    /// </summary>
    bool _changing;
    /// <summary>
    /// Last text that matched the pattern, with the selection to restore when a later change is
    /// rejected.
    /// </summary>
    string _oldText;
    int _oldStart;
    int _oldLength;

    GSysString.GInputPatternType _type;
    Regex _regExpr;

    static GDsgExtTextBox()
    {
      InitStatic();
    }

    public GDsgExtTextBox(GXmlElement xml)
    {
      bool ok = false;
      try
      {
        InitInst();
        ExecStateFromXmlDoc(xml);
        ok = true;
      }  
     finally
      {
        if (!ok) Dispose(true);
      }
    }

    public GDsgExtTextBox()
    {
      bool ok = false;
      try
      {
        InitInst();
        ok = true;
      }  
     finally
      {
        if (!ok) Dispose(true);
      }
    }

    public override bool Dirty
    {
      get { return _Dirty || GetModified(); }
    }

    public virtual GSysString.GInputPatternType InputPatternType
    { 
      get { return _type; } 
      set
      { 
        if ( _type != value ) 
        {
          _type = value; 
          UpdateRegEx();
        }
      }
    }

    #region User Interface
    /// <summary>
    /// With a NumberFormat, RealPrecision is set to -10 on the bound format object itself before
    /// formatting, so the setting stays on that object; without one, double.ToString uses the
    /// current culture.
    /// </summary>
    public string Format(double v)
    {
      string s;
      if (NumFmt != null)
      {
        NumFmt.RealPrecision = -10;
        s = NumFmt.FormatR8(v, true);
      }
      else s = v.ToString();
      return s;
    }

    public override bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff)
    {
      SelectThisControl();
      return base.DropDataHere(ea, dds, eff);
    }

    public override bool SetValue(double v, string s, string t)
    {
      bool ok = true;
      // When bound, a non-null s is saved as text and v is ignored; otherwise v is written as a
      // value. Only a successful write marks the control dirty and modified.
      if (Bound)
      {
        if (s != null) ok = SaveString(s);
        else ok = DscObj.ValueToAnyFld(Dsc, NumFmt, v);
        if (ok)
        {
          _Dirty = true;
          SetModified(true);
        }
      }
      else if (_XpoNameResolution)
      {
        // Unbound with XPO resolution, the text shown comes from looking s up; if the lookup
        // returns null, the text stays as it was.
        _XpoNameResolutionString = s;  // remember the next (mutable) name for display purposes
        GSysString gs = Module1.GetDbsManager().LoadGSysStr(s);
        if (gs != null) SendText(gs.Value);
      }
      else SendText(s);
      return ok;
    }
    public override void ClearControlData() { Text = ""; }
    public override void Reload() { }
    #endregion
    #region State Exchange with XmlDoc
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

    public void SetModified([MarshalAs(UnmanagedType.U1)] bool y)
    {
      if (InvokeRequired) Invoke(new SimpleBoolDlg(ExecSetModified), y); else ExecSetModified(y);
    }

    #endregion

    public override bool PreProcessMessage(ref Message m)
    {
      // The module's Enter-key filter sees the message first; when it handles the message, the
      // base text box never does.
      bool f = Module1.FilterEnterKey(ref m);
      if (!f)
        f = base.PreProcessMessage(ref m);
      return f;
    }

    #region Bound Member Interface

    public override void UseBindInfo(GXmlElement bixml)
    {
      // A null element keeps the current options; missing attributes fall back to the defaults
      // given here, such as a comma delimiter and immediate updates on.
      if (bixml != null)
      {
        _MultiString = bixml.GetBoolAttr("MultiString", false);
        _MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", ",");
        _Brackets = bixml.GetBoolAttr("Brackets", true);
        _Quotes = bixml.GetBoolAttr("Quotes", false);
        _Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
        _UpdImm = bixml.GetBoolAttr("UpdImm", true);
      }
      LoadBoundData();
      _Ready = true;
    }

    public override bool SaveBoundData()
    {
      // Nothing is saved for an unchanged, disabled or read-only box or in either name-resolution
      // mode, and that case reports success.
      if ( Dirty && Enabled && !ReadOnly && !_NameResolution && !_XpoNameResolution )
      {
        int fldtype = DscObj.i4FldType(Dsc);
        string s = Text;
        int pos = BindInfo.Position;
        // With multi-string and a positive Position, the stored string is reloaded and split with
        // the same delimiter and quoting options. The item at Position is replaced by Text and the
        // list is joined again, so the other items keep their stored form.
        if (_MultiString && pos > 0)
        {
          GSysString oldVal = LoadString();
          GSysStringSplit gs = new GSysStringSplit(_MultiDelimiter, _Brackets, _Quotes, _Apostrophes);
          gs.Split(oldVal);
          gs.ReplaceAtn(pos, Text);
          s = gs.ToString();
        }
        else
        {
          var gsString = new GSysString(Text);
          // Field types 6 and 7 keep the text exactly as typed. Every other type is trimmed: an
          // all-blank text is cleared, otherwise brackets, apostrophes and quotes are applied in
          // that order as enabled.
          switch (fldtype)
          {
            case 7:
            case 6:
              break;
            default:
              {
                var clean = gsString.TrimSpaLen();
                if (clean == 0)
                  gsString.ClearChars();
                else if (clean > 0)
                {
                  if (_Brackets) gsString.AddBracketsIfN();
                  if (_Apostrophes) gsString.AddApos();
                  if (_Quotes) gsString.AddQuotes();
                }
              }
              break;
          }
          s = gsString.Value;
        }
        var ok = SaveString(s);
        SetModified(false);
        return ok;
      }
      return true;
    }

    public override void LoadBoundData()
    {
      // Skipped while the box has focus, so a load never replaces text the user is editing.
      if (Bound && !GetFocused())
      {
        string s = GetBoundedString();
        if (_NameResolution)                              //no direct use of s anymore because of vos-management
        {
          // With name resolution, the bound string is looked up and only a found entry's value is
          // shown.
          GSysString vs = Module1.GetDbsManager().LoadGSysStr(s);
          if (vs != null) SendText(vs.Value);
        }
        else SendText(s);
      }
    }

    protected override void OnEnter(EventArgs ea)
    {
      SelectThisControl();
      base.OnEnter(ea);
    }

    protected override void OnMouseDown(MouseEventArgs ea)
    {
      SelectThisControl();
      base.OnMouseDown(ea);
    }

    protected override void OnHelpRequested(HelpEventArgs ea)
    {
      ShowHelpForControl();
      base.OnHelpRequested(ea);
    }

    protected override void OnLeave(EventArgs ea)
    {
      MustUpdate();
      base.OnLeave(ea);
    }

    protected override void OnKeyDown(KeyEventArgs ea)
    {
      // The selection is saved before the key changes it, so CheckMatching can restore it if the
      // new text is rejected.
      _oldStart = SelectionStart;
      _oldLength = SelectionLength;
      if(ea.KeyCode == Keys.Execute) DialogPage.HandleKeyDown(ea);
      base.OnKeyDown(ea);
    }                                 

    protected override void OnKeyPress(KeyPressEventArgs ea)    
    {                                 
      if (!ea.Handled)
      {
        // Every character, including control characters such as Backspace, is tested alone against
        // the same pattern as the whole text; a failing character is swallowed.
        string s = new string(ea.KeyChar, 1);
        Match m = _regExpr.Match(s);
        ea.Handled = !m.Success;
      }
      base.OnKeyPress(ea);
    }

    protected override void OnTextChanged(EventArgs ea) 
    { 
      // A difference from the last accepted text marks the box dirty and, with UpdImm, asks the
      // page to update at once; the text is then validated.
      if (String.Compare(_oldText, Text) != 0) 
      { 
        _Dirty = true; 
        if (_UpdImm) MustUpdate(); 
      } 
      CheckMatching(); 
    } 

    #endregion
    #region private members
    void InitInst()
    {
      AllowDrop = true;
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
      UpdateRegEx();
    }

    void UpdateRegEx()
    {
      // PATTERNS is indexed by the enum's numeric value, so its order must follow
      // GInputPatternType.
      var s = GSysString.PATTERNS[(int)_type];
      _regExpr = new Regex(s);
    }

    bool CheckMatching()
    {
      bool r = true;
      if (!_changing)
      {
        _changing = true;
        string s = Text;
        Match m = _regExpr.Match(s);
        // A failing text is replaced by the last accepted one and its selection; a matching text
        // becomes the new fallback.
        if (!m.Success)
        {
          r = false;
          SendText(_oldText);
          SelectionStart = _oldStart;
          SelectionLength = _oldLength;
        }
        else
        {
          _oldText = s;
          _oldStart = SelectionStart;
          _oldLength = SelectionLength;
        }
        _changing = false;
      }
      return r;
    }

    void SendText(string s)
    {
      // The old text is trimmed before comparing, so for a text of "abc " and an s of "abc",
      // SetText is skipped. The second comparison, also against the trimmed old text, decides
      // dirtiness.
      string oldasc = Text.Trim();
      if (String.Compare(oldasc, s) != 0) SetText(s);
      if (String.Compare(oldasc, Text) != 0) { _Dirty = true; if (_UpdImm) MustUpdate(); }
    }
    #endregion
    #region Invoke-catching
    /// <summary>
    /// The bound field as text; empty when it cannot be read.
    /// </summary>
    private string GetBoundedString() { GSysString s = LoadString(); return s == null ? "" : s.Value; }

    // Focused and Modified read on the UI thread.
    private bool GetFocused() { return (bool)(InvokeRequired ? Invoke(new ObjectSimpleDlg(ExecGetFocused)) : ExecGetFocused()); }
    private bool GetModified() { return (bool)(InvokeRequired ? Invoke(new ObjectSimpleDlg(ExecGetModified)) : ExecGetModified()); }

    object ExecGetFocused() { return Focused; }
    object ExecGetModified() { return Modified; }
    void ExecSetModified([MarshalAs(UnmanagedType.U1)] bool b) 
    { 
      Modified = b; 
    }
    #endregion
    #region class initialization
    static void InitStatic()
    {
      _Props = new GXmlEnumProps();
      _Props.Props = Enum.GetNames(typeof(IdProp));
    }
    #endregion
  }
}
