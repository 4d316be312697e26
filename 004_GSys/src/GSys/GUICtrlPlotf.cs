/*
 * Two parallel stacks of Windows Forms controls for a dialog design system, one built on
 * ValueTrackBar and one on SlcTable, are layered here. Each stack has the same layers: XML state
 * I/O marshalled onto the UI thread, help and action members forwarded to a GSysControl, a static
 * table of property names, and data binding through GXmlDsgData, GXmlBindInfo and GSysDscData. The
 * concrete GDsgValueTrackBar takes its settings and value from a bound field in UseBindInfo and
 * LoadBoundData. It asks its dialog page to update while the user works, and SaveBoundData writes
 * the value back as a number or as formatted text. The bound shared state is the descriptor Dsc
 * from BindInfo and the data object DscObj.
 */
using System;
using GSys;
using CyveRio.DsgControls;
using System.Windows.Forms;
using CyveRio;

/// <summary>
/// Adds thread marshalling to XML state load and save, so callers on worker threads can use the
/// public methods and subclasses need only implement the Exec methods.
/// </summary>
public abstract class XmlFormattedTrackBar : ValueTrackBar, IXmlFormatted 
{
    /// <summary>
    /// Implementations run on the control's UI thread; the public wrappers below guarantee that.
    /// </summary>
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

    public XmlFormattedTrackBar() : base() { }
    /// <summary>
    /// Control.Invoke is synchronous, so a caller on another thread blocks until the load finishes
    /// on the UI thread.
    /// </summary>
    public virtual void StateFromXmlDoc(GXmlElement inxml) 
    {
        if (this.InvokeRequired)
            this.Invoke(new SimpleGXmlEDlg(this.InvExecStateFromXmlDoc), inxml);
        else ExecStateFromXmlDoc(inxml);
    }// StateFromXmlDoc(inxml)

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) 
    {
        if (this.InvokeRequired)
            this.Invoke(new GXmlEFormatDlg(this.InvExecStateToXmlDoc), inxml, fmt);
        else ExecStateToXmlDoc(inxml, fmt);
    }// StateToXmlDoc(inxml, fmt)
    /// <summary>
    /// Serves as the delegate target for Invoke and forwards to the overridden ExecStateFromXmlDoc,
    /// so the subclass's implementation runs.
    /// </summary>
    protected void InvExecStateFromXmlDoc(GXmlElement inxml) 
    {
        ExecStateFromXmlDoc(inxml);
    }
    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) 
    {
        ExecStateToXmlDoc(inxml, fmt);
    }

}//XmlFormattedTrackBar

/// <summary>
/// Holds an ActionId and display text, and implements IGSysControl by forwarding every help and
/// window query to the GSysControl that subclasses supply through GSysCtrl.
/// </summary>
public abstract class ActionTrackBar : XmlFormattedTrackBar, IActionId, IGSysControl
{
    private ActionId _ActionId;
    private string _TextToShow;

    public ActionTrackBar() :base() { }
    /// <summary>
    /// ModifierKeys uses the WinForms Keys bit layout, where Shift is bit 16, Control bit 17 and
    /// Alt bit 18. Shifting right by 0x12 and masking with 1 therefore isolates Alt, and the next
    /// two properties isolate Control and Shift the same way.
    /// </summary>
    public static bool AltDown { get { return (((int)ModifierKeys >> 0x12) & 0x1) != 0; } }
    public static bool CtrlDown { get { return (((int)ModifierKeys >> 0x11) & 0x1) != 0; } }
    public static bool ShiftDown { get { return (((int)ModifierKeys >> 0x10) & 0x1) != 0; } }
    /// <summary>
    /// True only when no modifier key at all is held.
    /// </summary>
    public static bool NoModifiers { get { return (((int)ModifierKeys) == (int)Keys.None); } }

    public virtual ActionId ActionId 
    {
        get { return _ActionId; }
        set { _ActionId = value; }
    }//ActionId

    public string TextToShow 
    {
        get { return _TextToShow; }
        set { _TextToShow = value; }
    }//TextToShow
    #region IGSysControl Members
    public abstract GSysControl GSysCtrl { get; set; }

    public virtual bool CanInclude { get { return false; } }

    /// <summary>
    /// These members dereference GSysCtrl, so they require it to be non-null; in the bindable
    /// subclasses it comes from _DsgData.
    /// </summary>
    public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }

    public virtual Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }

    public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }

    public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }

    public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }

    /// <summary>
    /// The lookup is done by the static GSysControl.FindParentSysControl on inctr, so the result
    /// depends on inctr rather than on this instance.
    /// </summary>
    public virtual IGSysControl FindParentSysControl(System.Windows.Forms.Control inctr) 
    {
        GSysControl c = GSysCtrl;
        return GSysControl.FindParentSysControl(inctr);
    }// FindParentSysControl(inctr)

    public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }

    public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }

    #endregion// IGSysControl Members

    /// <summary>
    /// Tells the linked GSysControl that the window exists; this runs when the control is first
    /// created, so GSysCtrl must already be set by then.
    /// </summary>
    protected override void OnCreateControl() 
    {
        GSysCtrl.SetCreated();
    }// OnCreateControl()
    protected virtual void ExecSetText(string s) { Text = s; }
}// ActionTrackBar

namespace GSys 
{
    /// <summary>Some basic methods for the gsys ValueTrackBar control or its subclasses</summary>
    public abstract class GBaseValueTrackBar : ActionTrackBar
    {
        /// <summary>
        /// Runs once per type, before first use, and fills this class's own _Props table; the
        /// derived GDsgValueTrackBar has a separate table of the same name.
        /// </summary>
        static GBaseValueTrackBar() { InitStatic(); }
        public GBaseValueTrackBar() : base() { }

        /// <summary>
        /// Both XML directions go through GSysCtrl, so the control's persisted state is whatever
        /// GSysControl reads and writes.
        /// </summary>
        protected override void ExecStateFromXmlDoc(GXmlElement inxml) { GSysCtrl.StateFromXmlDoc(inxml); }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { GSysCtrl.StateToXmlDoc(inxml, fmt); }

        private enum IdProp // do not change the declaration order
        {
            PIdDummy,
        } //IdProp

        private static GXmlEnumProps _Props = null;
        /// <summary>
        /// Enum.GetNames returns names ordered by value, which with implicit numbering is
        /// declaration order. Index i in Props therefore names the IdProp member whose value is i.
        /// </summary>
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }//InitStatic()
    }//GBaseValueTrackBar
}//GSys

#region Regular DsgCtrl
/// <summary>This is a regular GDialogControl</summary>
public abstract class BindableTrackBar : GBaseValueTrackBar, IBindable
{ 
    /// <summary>
    /// Created in InitInst during construction and never replaced; GSysCtrl, DsgName, XpoName and
    /// StateDsc all read through it.
    /// </summary>
    private GXmlDsgData _DsgData;
    private GXmlBindInfo _BindInfo;
    private GSysDscData _DscObj;
    private bool _Ready;
    private bool _UpdImm;
    public abstract void UseBindInfo(GXmlElement bixml);
    public abstract bool SaveBoundData();
    public abstract void LoadBoundData();

    /// <summary>
    /// If InitInst throws, dispose stays false and the finally block disposes the half-built
    /// control before the exception propagates.
    /// </summary>
    public BindableTrackBar() 
        : base()
    {
        bool dispose = false;
        try 
        {
            InitInst();
            dispose = true;
        }
        finally { if (!dispose) Dispose(true); }

    }// constructor
    #region IGSysControl Members
    /// <summary>
    /// Storage lives in _DsgData, which exists once the base constructor has run, so derived
    /// constructors and later code can use GSysCtrl.
    /// </summary>
    public override GSysControl GSysCtrl { 
        get 
        {
            return _DsgData.GSysCtrl;
        }
        set
        {
            _DsgData.GSysCtrl = value;
        }
    }//GSysCtrl
    
    #endregion

    public virtual bool Dirty { get { return false; } }
    /// <summary>
    /// Binding needs both the binding description and the data object; either one alone does not
    /// count as bound.
    /// </summary>
    public virtual bool Bound { get { return (BindInfo != null && DscObj != null) ? true : false; } }
    /// <summary>
    /// Walks up through nested IBindable parents recursively until it reaches a parent that is not
    /// bindable. That parent is returned if it is a GSysDialogPage, otherwise null.
    /// </summary>
    public virtual GSysDialogPage DialogPage 
    { 
        get 
        {
            IBindable b = Parent as IBindable;
            return (b == null) ? Parent as GSysDialogPage : b.DialogPage;
        }
    }//DialogPage
    /// <summary>
    /// Returns 0 when there is no BindInfo; LoadString and SaveString treat 0 as having no field to
    /// read or write.
    /// </summary>
    public virtual int Dsc 
    {
        get
        {
            int d = 0;
            if (BindInfo != null) d = BindInfo.Dsc;
            return d;
        }
    }//Dsc
    public virtual int StateDsc { get { return DsgData.StateDsc; } }
    /// <summary>
    /// Null without BindInfo; Format then falls back to .NET numeric formatting.
    /// </summary>
    public virtual NumberFormat NumFmt 
    {
        get 
        { 
            NumberFormat F = null;
            if (BindInfo != null) F = BindInfo.NumFmt;
            return F;
        }
    }//NumFmt
    /// <summary>
    /// Requires BindInfo to be set; FindInBindInfo below has the same precondition.
    /// </summary>
    public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }
    public virtual GXmlDsgData DsgData { get { return _DsgData; } }
    public virtual GSysString XpoName { get { return DsgData._XpoName; } }
    public virtual string XpoNameS { get { return XpoName.Value; } }
    public virtual GSysString DsgName
    {
        get {return DsgData.DsgName;}
        set { DsgData.DsgName = value; }
    }//DsgName
    public virtual string DsgNameS
    {
        get { return DsgName.Value; }
        set { DsgData.DsgNameS = value; }
    }//DsgNameS
    public virtual GXmlBindInfo BindInfo
    {
        get { return _BindInfo; }
        set { _BindInfo = value; }
    }//BindInfo

    public virtual bool Ready
    {
        get {return _Ready;}
        set { _Ready = value; }
    }//Ready

    public virtual bool UpdImm
    {
        get { return _UpdImm; }
        set { _UpdImm = value; }
    }//UpdImm

    public virtual GSysDscData DscObj
    {
        get { return _DscObj; }
        set { _DscObj = value; }
    }//DscObj
    
    /// <summary>
    /// The base track bar reports nothing and returns null; pointer parameters let unsafe callers
    /// receive the outputs.
    /// </summary>
    public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return null; }
    public virtual bool SetValue(double v, string s, string t) { return false; }
    public virtual void ClearControlData(){}
    public virtual void Reload() { }
    public virtual void SetAppearance(string a) { }

    public virtual GXmlElement FindInBindInfo(string s) { return BindInfo.FindNamedXmlEle(s); }

    /// <summary>
    /// Returns true only when the owning page was not the focus page. In that case the control is
    /// selected and its page becomes the focus page; otherwise nothing changes.
    /// </summary>
    public bool SelectThisControl()
    {
        bool b = false;
        GSysDialogPage P = DialogPage;
        if (b = P.IsNotTheFocusPage)
        {
            Select();
            P.MakeFocusPage();
        }
        return b;
    }//SelectThisControl()

    /// <summary>
    /// Quietly does nothing when the control has no dialog page above it.
    /// </summary>
    public void MustUpdate() 
    { 
        GSysDialogPage P = DialogPage; 
        if (P != null) P.MustUpdate(); 
    }//MustUpdate()

    /// <summary>
    /// Starts unbound and with immediate update off; GDsgValueTrackBar's own InitInst runs
    /// afterwards and switches UpdImm on.
    /// </summary>
    private void InitInst()
    {
        _DsgData = new GXmlDsgData(this);
        _DsgData.IsLeaf = true;
        _BindInfo = null;
        _DscObj = null;
        _Ready = false;
        _UpdImm = false;
    }//InitInst()
    /// <summary>
    /// Yields null unless bound with a nonzero descriptor; otherwise DscObj formats field Dsc with
    /// NumFmt.
    /// </summary>
    public GSysString LoadString()
    {
        GSysString s;
        int i = Dsc;
        s = null;
        if (Bound && i != 0)
            s = DscObj.ToString(i, NumFmt);
        return s;
    }//LoadString()

    /// <summary>
    /// Returns false for descriptor 0 or when DscObj has saving disabled. Because of the
    /// short-circuit &amp;&amp;, StringToAnyFld is called only after StringOk accepts s.
    /// </summary>
    public bool SaveString(string s)
    {
        int d = Dsc;
        bool r = false;
        if (d != 0 && DscObj.SaveDataEnabled)
            r = (DscObj.StringOk(d, s)
                && DscObj.StringToAnyFld(d, NumFmt, s)) ? true : false;
        return r;
    }//SaveString(string s)

}//BindableTrackBar
#endregion// Regular DsgCtrl

namespace GSys 
{
    /// <summary>A GDialogControl for displaying a ValueTrackBar</summary>
    public partial class GDsgValueTrackBar : BindableTrackBar
    {
        static GDsgValueTrackBar() { InitStatic(); }
        /// <summary>
        /// The base constructors run first, setting up _DsgData, so GSysCtrl and DsgData are usable
        /// when the XML is applied here. The XML is read directly on the constructing thread, not
        /// through the Invoke wrapper.
        /// </summary>
        public GDsgValueTrackBar(GXmlElement xml)
        {
            bool dispose = false;
            try
            {
                InitInst();
                ExecStateFromXmlDoc(xml);
                dispose = true;
            }
            finally { if (!dispose) Dispose(true); }
        }
        /// <summary>
        /// Any failure in InitInst disposes the control before rethrowing, as in the base class.
        /// </summary>
        public GDsgValueTrackBar() : base()
        {
            bool dispose = false;
            try
            {
                InitInst();
                dispose = true;
            }
            finally { if (!dispose) Dispose(true); }
        }
        #region CfgDsgCtrlFields
        /// <summary>
        /// Text-format settings read from the bind info by UseBindInfo; SaveBoundData uses them
        /// when the field is stored as text.
        /// </summary>
        protected bool _Dirty;
        protected bool _MultiString;
        protected string _MultiDelimiter;
        protected bool _Brackets;
        protected bool _Quotes;
        protected bool _Apostrophes;
        #endregion// CfgDsgCtrlFields
        /// <summary>
        /// Any attached data object makes the control count as dirty, so SaveBoundData writes
        /// whenever DscObj is set and the control is enabled.
        /// </summary>
        public override bool Dirty { get { return (DscObj != null) ? true : false; } }
        public override bool SetValue(double v, string s, string t) 
        {
            bool bound = Bound;
            return true;
        }
        /// <summary>
        /// Expects exactly four comma-separated invariant-culture numbers: minimum, maximum, tick
        /// frequency, increment. For example, "0,100,10,0.5" sets Minimum 0, Maximum 100,
        /// TickFrequency 10 and Increment 0.5. A part that fails to parse leaves its property
        /// unchanged, and any other part count changes nothing.
        /// </summary>
        public override void SetAppearance(string a)
        {
            if (a != null && a.Length > 0) 
            {
                string[] ss = a.Split(new string[] { "," }, StringSplitOptions.None);
                double t;
                if (ss.Length == 4) 
                {
                    if (Double.TryParse(ss[0], System.Globalization.NumberStyles.Number, 
                        System.Globalization.CultureInfo.InvariantCulture, out t))
                        Minimum = t;
                    if (Double.TryParse(ss[1], System.Globalization.NumberStyles.Number,
                        System.Globalization.CultureInfo.InvariantCulture, out t))
                        Maximum = t;
                    if (Double.TryParse(ss[2], System.Globalization.NumberStyles.Number,
                        System.Globalization.CultureInfo.InvariantCulture, out t))
                        TickFrequency = t;
                    if (Double.TryParse(ss[3], System.Globalization.NumberStyles.Number,
                        System.Globalization.CultureInfo.InvariantCulture, out t))
                        Increment = t;
                }
            }//if
        }//SetAppearance(a)

        #region XML Content
        /// <summary>
        /// Mirror of ExecStateToXmlDoc: control state, then the design data.
        /// </summary>
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            base.ExecStateFromXmlDoc(inxml);
            DsgData.StateFromXmlDoc(inxml);
        }
        /// <summary>
        /// The design data is written before GSysCtrl's state, the reverse of the load order, so
        /// both directions nest the same way.
        /// </summary>
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) 
        {
            DsgData.StateToXmlDoc(inxml, fmt);
            base.ExecStateToXmlDoc(inxml, fmt);
        }//ExecStateToXmlDoc
        #region TextContent
        /// <summary>
        /// A null bixml keeps the earlier text settings but still reloads the value. Missing
        /// attributes default to off, a comma delimiter and UpdImm on.
        /// </summary>
        public override void UseBindInfo(GXmlElement bixml)
        {
            if (bixml != null)
            {
                _MultiString = bixml.GetBoolAttr("MultiString", false);
                _MultiDelimiter = bixml.GetDelimiter("MultiDelimiter", ",");
                _Brackets = bixml.GetBoolAttr("Brackets", false);
                _Quotes = bixml.GetBoolAttr("Quotes", false);
                _Apostrophes = bixml.GetBoolAttr("Apostrophes", false);
                UpdImm = bixml.GetBoolAttr("UpdImm", true);
            }
            // Runs on every call, so attaching new bind info immediately refreshes the slider from
            // the bound field.
            LoadBoundData();
        }//UseBindInfo(bixml)

        /// <summary>
        /// Mirror of SaveBoundData: the bound field's value.
        /// </summary>
        public override unsafe void LoadBoundData()
        {
            double v;
            // The address of the local v receives the field value; Value changes only if the
            // control is bound and AnyFldToValue reports success.
            if (Bound && DscObj.AnyFldToValue(Dsc, &v))
                Value = v;
        }

        /// <summary>
        /// Returns true when nothing needed saving, that is, when the control is not dirty or is
        /// disabled. Otherwise it returns the outcome of the field write.
        /// </summary>
        public override bool SaveBoundData() 
        {
            GSysString S;
            GSysStringSplit L;
            bool b = true;
            if (Dirty && Enabled)
            {
                double d = Value;
                string sd;
                int i;
                // Field types 6 and 7 take the double directly through ValueToAnyFld; every other
                // type is written as text through SaveString.
                int t = DscObj.i4FldType(Dsc);
                if (t == 6 || t == 7)
                    b = DscObj.ValueToAnyFld(Dsc, NumFmt, d);
                else
                {
                    i = BindInfo.Position;
                    // Position i greater than 0 marks this control as one element of a delimited
                    // list stored in a single field. The current field text is split with the same
                    // delimiter and quoting options, element i is replaced with the formatted
                    // value, and the list is rejoined.
                    if (_MultiString && i > 0)
                    { // a member of a multistring set
                        GSysString s = LoadString();
                        L = new GSysStringSplit(_MultiDelimiter, _Brackets, _Quotes, _Apostrophes);
                        L.Split(s);
                        L.ReplaceAtn(i, Format(d));
                        sd = L.ToString();
                    }
                    else 
                    {
                        // The single-value path: if trimming leaves no characters the text is
                        // cleared. Otherwise the wrappers are added in the order brackets,
                        // apostrophes, quotes, so the quotes end up outermost when all three are
                        // enabled.
                        S = new GSysString(Format(d));
                        uint n = S.TrimSpaLen();
                        if (n == 0)
                            S.ClearChars();
                        else if (n > 0)
                        {
                            if (_Brackets)
                                S.AddBrackets();
                            if (_Apostrophes)
                                S.AddApos();
                            if (_Quotes)
                                S.AddQuotes();
                        }
                        sd = S.Value;
                    }// single string
                    // Text from either path goes through SaveString, which applies StringOk
                    // validation and the SaveDataEnabled check.
                    b = SaveString(sd);
                }
            }
            return b;
        }//SaveBoundData()

        #endregion// TextContent
        #endregion// XML Content

        #region DlgEvents
        /// <summary>
        /// Selection and page focus happen before base.OnEnter raises the Enter event.
        /// </summary>
        protected override void OnEnter(EventArgs ea) 
        { 
            SelectThisControl();
            base.OnEnter(ea);
        }//OnEnter(EventArgs ea)
        /// <summary>
        /// Handled reflects whether GSysCtrl showed help, and is set before base handling so the
        /// base sees it.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs ea) 
        {
            ea.Handled = ShowHelpForControl(); 
            base.OnHelpRequested(ea); 
        }
        /// <summary>
        /// Leaving always asks the page to update, so changes are published by this point even when
        /// UpdImm is off.
        /// </summary>
        protected override void OnLeave(EventArgs ea) 
        {
            MustUpdate();
            base.OnLeave(ea); 
        }
        /// <summary>
        /// With UpdImm on, every value change, including one caused by LoadBoundData, asks the page
        /// to update; with it off, updates wait for OnLeave.
        /// </summary>
        protected override void OnValueChanged(double v) 
        {
            if (UpdImm) 
                MustUpdate();
            base.OnValueChanged(v);
        }// OnValueChanged(v)
        #region UserInteraction
        /// <summary>
        /// Returns Focused boxed as an object.
        /// </summary>
        private object ExecGetFocused() 
        {
            return Focused;
        } // ExecGetFocused()
        #endregion// UserInteraction
        #endregion// DlgEvents

        #region internalMethods
        /// <summary>
        /// Runs after BindableTrackBar's InitInst has set UpdImm false, so this control starts with
        /// immediate updates on until UseBindInfo reads an UpdImm attribute.
        /// </summary>
        private void InitInst()
        {
            UpdImm = true;
        }//InitInst()

        /// <summary>
        /// Assigning an equal value is skipped, so no page update is requested when nothing
        /// changed.
        /// </summary>
        private void SetVal(double v) 
        {
            if (Value != v)
            {
                Value = v;
                if (UpdImm) MustUpdate();
            }
        }//SetVal(v)

        /// <summary>
        /// With a bound NumberFormat, DecimalPlaces becomes its RealPrecision and NumberFormat does
        /// the formatting.
        /// </summary>
        private string Format(double v)
        {
            string S;
            if (NumFmt != null)
            {
                NumFmt.RealPrecision = DecimalPlaces;
                S = NumFmt.FormatR8(v, true);
            }
            else if (DecimalPlaces != -10)
            {
                // Fixed-point formatting in the current culture: with DecimalPlaces 2, 3.14159
                // becomes "3.14" where the culture uses a period separator.
                S = String.Format("{0:F" + DecimalPlaces.ToString() + "}", v);
            }
            else
            {
                S = String.Format("{0}", v);
            }
            return S;
        }//Format(v)

        #region GXmlEnumProps 

        /// <summary>
        /// Values run 0 to 20 without gaps, so an index into Props maps directly to one of these
        /// names.
        /// </summary>
        private enum IdProp // do not change the declaration order
        {
            PIdBorderStyle = 0,
            PIdBorderColor,
            PIdDecimalPlaces,
            PIdDrawValue,
            PIdMinimum,
            PIdMaximum,
            PIdIndentHeight,
            PIdIndentWidth,
            PIdIncrement,
            PIdOrientation,
            PIdReadOnly,
            PIdValue,
            PIdTickFrequency,
            PIdTickLength,
            PIdTickStyle,
            PIdTextTickStyle,
            PIdTickColor,
            PIdTrackerColor,
            PIdTrackerSize,
            PIdTrackLineHeight,
            PIdTrackLineColor,
        } //enum Idprop

        private static GXmlEnumProps _Props = null;
        /// <summary>
        /// Fills this class's own table, which is separate from the identically named table in
        /// GBaseValueTrackBar.
        /// </summary>
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
        } // InitStatic()
        #endregion // GXmlEnumProps
        #endregion //internalMethods
    }//GDsgValueTrackBar
}//GSys

#region MultiTextCtrl
/// <summary>
/// Same UI-thread marshalling as XmlFormattedTrackBar, applied to the SlcTable base.
/// </summary>
public abstract class XmlFormattedTable : SlcTable, IXmlFormatted 
{
    protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);
    protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

    public XmlFormattedTable() : base() { }
    public virtual void StateFromXmlDoc(GXmlElement inxml) 
    {
        if (this.InvokeRequired)
            this.Invoke(new SimpleGXmlEDlg(this.InvExecStateFromXmlDoc), inxml);
        else ExecStateFromXmlDoc(inxml);
    }// StateFromXmlDoc(inxml)

    public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt) 
    {
        if (this.InvokeRequired)
            this.Invoke(new GXmlEFormatDlg(this.InvExecStateToXmlDoc), inxml, fmt);
        else ExecStateToXmlDoc(inxml, fmt);
    }// StateToXmlDoc(inxml, fmt)
    protected void InvExecStateFromXmlDoc(GXmlElement inxml) 
    {
        ExecStateFromXmlDoc(inxml);
    }
    protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) 
    {
        ExecStateToXmlDoc(inxml, fmt);
    }

}//XmlFormattedTable

/// <summary>
/// Same forwarding of IGSysControl members to GSysCtrl as ActionTrackBar, on the table base.
/// </summary>
public abstract class ActionTable : XmlFormattedTable, IActionId, IGSysControl 
{
    private ActionId _ActionId;
    private string _TextToShow;

    public ActionTable() :base() { }
    public static bool AltDown { get { return (((int)ModifierKeys >> 0x12) & 0x1) != 0; } }
    public static bool CtrlDown { get { return (((int)ModifierKeys >> 0x11) & 0x1) != 0; } }
    public static bool ShiftDown { get { return (((int)ModifierKeys >> 0x10) & 0x1) != 0; } }
    public static bool NoModifiers { get { return (((int)ModifierKeys) == (int)Keys.None); } }

    public virtual ActionId ActionId 
    {
        get { return _ActionId; }
        set { _ActionId = value; }
    }//ActionId

    public string TextToShow 
    {
        get { return _TextToShow; }
        set { _TextToShow = value; }
    }//TextToShow
    #region IGSysControl Members
    public abstract GSysControl GSysCtrl { get; set; }

    public virtual bool CanInclude { get { return false; } }

    public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }

    public virtual Control BaseCtrl { get { return GSysCtrl.BaseCtrl; } }

    public virtual string HelpUrl { get { return GSysCtrl.HelpUrl; } }

    public virtual string HelpKwd { get { return GSysCtrl.HelpKwd; } }

    public virtual bool ShowHelpForControl() { return GSysCtrl.ShowHelpForControl(); }

    public virtual IGSysControl FindParentSysControl(System.Windows.Forms.Control inctr) 
    {
        GSysControl c = GSysCtrl;
        return GSysControl.FindParentSysControl(inctr);
    }// FindParentSysControl(inctr)

    public virtual string FindHelpFileUrl() { return GSysCtrl.FindHelpFileUrl(); }

    public virtual string FindHelpKwd() { return GSysCtrl.FindHelpKwd(); }

    #endregion// IGSysControl Members

    protected override void OnCreateControl() 
    {
        GSysCtrl.SetCreated();
    }// OnCreateControl()
    /// <summary>
    /// Text is set through a Panel-typed reference to this control.
    /// </summary>
    protected virtual void ExecSetText(string s) { ((Panel)this).Text = s; }
}// ActionTable

namespace GSys 
{
    /// <summary>Some basic methods for the gsys SlcTable control or its subclasses</summary>
    public abstract class GBaseSlcTable : ActionTable
    {
        /// <summary>
        /// Builds both the property and the attribute name tables once per type.
        /// </summary>
        static GBaseSlcTable() { InitStatic(); }
        public GBaseSlcTable() : base() { }

        /// <summary>
        /// Mirror of ExecStateToXmlDoc: the shared control state is read.
        /// </summary>
        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            GSysCtrl.StateFromXmlDoc(inxml);
        }
        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt) { GSysCtrl.StateToXmlDoc(inxml, fmt); }

        /// <summary>
        /// Attribute names are kept in their own list, separate from the property names, and
        /// indexed by value in the same way.
        /// </summary>
        private enum IdAttr // do not change the declaration order
        {
            AIdRows,
            AIdCols,
        } //IdAttr

        private enum IdProp // do not change the declaration order
        {
            PIdText = 0,
            PIdPadding = 1,
        } //IdProp

        private static GXmlEnumProps _Props = null;
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            _Props.Props = Enum.GetNames(typeof(IdProp));
            _Props.Attrs = Enum.GetNames(typeof(IdAttr));
        }//InitStatic()
    }//GBaseSlcTable
}//GSys

/// <summary>
/// Same binding state and rules as BindableTrackBar. Its GetValue routes pointer outputs through an
/// out-parameter overload, and it has no LoadString.
/// </summary>
public abstract class BindableTable : GBaseSlcTable, IBindable
{ 
    private GXmlDsgData _DsgData;
    private GXmlBindInfo _BindInfo;
    private GSysDscData _DscObj;
    private bool _Ready;
    private bool _UpdImm;
    public abstract void UseBindInfo(GXmlElement bixml);
    public abstract bool SaveBoundData();
    public abstract void LoadBoundData();

    public BindableTable() : base()
    {
        bool dispose = false;
        try 
        {
            InitInst();
            dispose = true;
        }
        finally { if (!dispose) Dispose(true); }

    }// constructor
    #region IGSysControl Members
    public override GSysControl GSysCtrl { 
        get 
        {
            return _DsgData.GSysCtrl;
        }
        set
        {
            _DsgData.GSysCtrl = value;
        }
    }//GSysCtrl
    
    #endregion

    public virtual bool Dirty { get { return false; } }
    public virtual bool Bound { get { return (BindInfo != null && DscObj != null) ? true : false; } }
    public virtual GSysDialogPage DialogPage 
    { 
        get 
        {
            IBindable b = Parent as IBindable;
            return (b == null) ? Parent as GSysDialogPage : b.DialogPage;
        }
    }//DialogPage
    public virtual int Dsc 
    {
        get
        {
            int d = 0;
            if (BindInfo != null) d = BindInfo.Dsc;
            return d;
        }
    }//Dsc
    public virtual int StateDsc { get { return DsgData.StateDsc; } }
    public virtual NumberFormat NumFmt 
    {
        get 
        { 
            NumberFormat F = null;
            if (BindInfo != null) F = BindInfo.NumFmt;
            return F;
        }
    }//NumFmt
    public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }
    public virtual GXmlDsgData DsgData { get { return _DsgData; } }
    public virtual GSysString XpoName { get { return DsgData._XpoName; } }
    public virtual string XpoNameS { get { return XpoName.Value; } }
    public virtual GSysString DsgName
    {
        get {return DsgData.DsgName;}
        set { DsgData.DsgName = value; }
    }//DsgName
    public virtual string DsgNameS
    {
        get { return DsgName.Value; }
        set { DsgData.DsgNameS = value; }
    }//DsgNameS
    public virtual GXmlBindInfo BindInfo
    {
        get { return _BindInfo; }
        set { _BindInfo = value; }
    }//BindInfo

    public virtual bool Ready
    {
        get {return _Ready;}
        set { _Ready = value; }
    }//Ready

    public virtual bool UpdImm
    {
        get { return _UpdImm; }
        set { _UpdImm = value; }
    }//UpdImm

    public virtual GSysDscData DscObj
    {
        get { return _DscObj; }
        set { _DscObj = value; }
    }//DscObj
    
    /// <summary>
    /// Dereferences each pointer as the out target, so an override of the out overload also serves
    /// pointer callers.
    /// </summary>
    public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
    /// <summary>
    /// Default result: no value, with every output reset to false, 0.0 or 0 and a null string
    /// returned.
    /// </summary>
    public virtual string GetValue(out bool ok, out bool b, out double v, out int i) { ok = false; b = false; v = 0.0; i = 0; return null; }
    public virtual bool SetValue(double v, string s, string t) { return false; }
    public virtual void ClearControlData(){}
    public virtual void Reload() { }
    public virtual void SetAppearance(string a) { }

    public virtual GXmlElement FindInBindInfo(string s) { return BindInfo.FindNamedXmlEle(s); }

    public bool SelectThisControl()
    {
        bool b = false;
        GSysDialogPage P = DialogPage;
        if (b = P.IsNotTheFocusPage)
        {
            Select();
            P.MakeFocusPage();
        }
        return b;
    }//SelectThisControl()

    public void MustUpdate() 
    { 
        GSysDialogPage P = DialogPage; 
        if (P != null) P.MustUpdate(); 
    }//MustUpdate()

    /// <summary>
    /// Same starting state as BindableTrackBar: a leaf design-data object, unbound, not ready,
    /// immediate update off.
    /// </summary>
    private void InitInst()
    {
        _DsgData = new GXmlDsgData(this);
        _DsgData.IsLeaf = true;
        _BindInfo = null;
        _DscObj = null;
        _Ready = false;
        _UpdImm = false;
    }//InitInst()

    /// <summary>
    /// Same rules as BindableTrackBar.SaveString: descriptor 0 or disabled saving returns false,
    /// and the write happens only after StringOk passes.
    /// </summary>
    public bool SaveString(string s)
    {
        int d = Dsc;
        bool r = false;
        if (d != 0 && DscObj.SaveDataEnabled)
            r = (DscObj.StringOk(d, s)
                && DscObj.StringToAnyFld(d, NumFmt, s)) ? true : false;
        return r;
    }//SaveString(string s)

}// BindableTable 
#endregion// MultiTextCtrl
