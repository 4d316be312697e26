/*
 * Adds data binding to the picture control, and GDsgPictureBox uses it to show a picture chosen by
 * a bound value. Binding needs both BindInfo and DscObj. The bound value is read as a string or a
 * name id, passed through GetNameFromList to a picture name, loaded by the database manager and
 * given to SetPicToImg. The last name loaded is remembered, so the same picture is fetched only
 * once unless LoadAlways is set. XML state passes through both the picture-box layer and DsgData.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Xml;

using Svg;

using GSys;

public abstract class BindableControlBase
    : GBasePictureBox, IBindable
{
    public abstract void UseBindInfo(GXmlElement bixml);
    public abstract bool SaveBoundData();
    public abstract void LoadBoundData();

    public BindableControlBase()
    {
        bool ok = false;

        try
        {
            // Runs after the GBasePictureBox constructor, so _DsgData is created only once that
            // base part is finished.
            InitInst();
            ok = true;
        }
        finally
        {
            if (!ok)
                base.Dispose(true);
        }
    }
    
    public override GSysControl GSysCtrl
    {
        // Control state lives in the design data object, not in this control.
        get { return _DsgData.GSysCtrl; }
        set { _DsgData.GSysCtrl = value; }
    }
    
    public virtual bool Dirty { get { return false; } }
    public virtual bool Bound
    {
        get { return (BindInfo != null && DscObj != null); }
    }
    
    public virtual GSysDialogPage DialogPage
    {
        // Climbs through IBindable parents until it reaches one that is not IBindable; that parent
        // is returned when it is a GSysDialogPage, otherwise null.
        get
        {
            IBindable bnd = Parent as IBindable;

            if (bnd == null)
                return Parent as GSysDialogPage;

            return bnd.DialogPage;
        }
    }
    
    public virtual int Dsc
    {
        get
        {
            // Zero means no data source; LoadString and LoadNameId return null in that case.
            int d = 0;

            if (BindInfo != null)
                d = BindInfo.Dsc;

            return d;
        }
    }

    public virtual int StateDsc { get { return DsgData.StateDsc; } }

    public virtual NumberFormat NumFmt
    {
        get
        {
            NumberFormat fmt = null;
            
            if (BindInfo != null)
                fmt = BindInfo.NumFmt;

            return fmt;
        }
    }
    
    /// <summary>
    /// BindInfo must already be set here and in FindInBindInfo, because both use it without a null
    /// check.
    /// </summary>
    public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }
    public virtual GXmlDsgData DsgData { get { return _DsgData; } }
    public virtual GSysString XpoName { get { return DsgData._XpoName; } }
    public virtual string XpoNameS { get { return XpoName.Value; } }

    public virtual GSysString DsgName
    {
        get { return DsgData.DsgName; }
        set { DsgData.DsgName = value; }
    }
    
    public virtual string DsgNameS
    {
        get { return DsgName.Value; }
        set { DsgData.DsgNameS = value; }
    }
    
    public virtual GXmlBindInfo BindInfo
    {
        get { return _BindInfo; }
        set { _BindInfo = value; }
    }
    
    public virtual bool Ready
    {
        get { return _Ready; }
        set { _Ready = value; }
    }

    public virtual bool UpdImm
    {
        get { return _UpdImm; }
        set { _UpdImm = value; }
    }

    public virtual GSysDscData DscObj
    {
        get { return _DscObj; }
        set { _DscObj = value; }
    }

    public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
    { return null; }
    
    public virtual bool SetValue(double v, string s, string t)
    { return false; }
    
    public virtual void ClearControlData()
    {}

    public virtual void Reload()
    {}
    
    public virtual void SetAppearance(string a)
    {}

    public virtual GXmlElement FindInBindInfo(string s)
    {
        return BindInfo.FindNamedXmlEle(s);
    }

    private void InitInst()
    {
        GXmlDsgData gdd = new GXmlDsgData(this);

        _DsgData = gdd;
        gdd.IsLeaf = true;
        _BindInfo = null;
        _DscObj = null;
        _Ready = _UpdImm = false;
    }

    /// <summary>
    /// Gives null unless the control is bound and Dsc is non-zero; otherwise DscObj formats the
    /// value with the bound number format.
    /// </summary>
    public GSysString LoadString()
    {
        GSysString rtn;
        int nd = Dsc;

        rtn = null;
        if (Bound && nd != 0)
            rtn = DscObj.ToString(nd, NumFmt);

        return rtn;
    }
    
    public GSysString LoadNameId()
    {
        GSysString rtn;
        int nd = Dsc;

        rtn = null;
        if (Bound && nd != 0)
            rtn = DscObj.ToNameId(nd, NumFmt);

        return rtn;
    }
    
    private GXmlDsgData _DsgData;
    private GXmlBindInfo _BindInfo;
    private GSysDscData _DscObj;
    private bool _Ready;
    private bool _UpdImm;
}

namespace GSys
{
    public class GDsgPictureBox : BindableControlBase
    {
        private static GXmlEnumProps _Props;

        static GDsgPictureBox()
        {
            InitStatic();
        }
        
        /// <summary>
        /// Base constructors run before the XML is read; if reading fails, the control is disposed
        /// and the exception propagates.
        /// </summary>
        public GDsgPictureBox(GXmlElement xml)
            : base()
        {
            bool ok = false;

            try
            {
                ExecStateFromXmlDoc(xml);
                ok = true;
            }
            finally
            {
                if (!ok)
                    base.Dispose(true);
            }
        }

        public GDsgPictureBox()
            : base()
        {
        }
        
        public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
        { return null; }

        public override bool SetValue(double v, string s, string t)
        { return false; }

        public override void ClearControlData()
        { }

        public override void Reload()
        { }

        protected override void ExecStateFromXmlDoc(GXmlElement inxml)
        {
            GXmlElement gxe;
            uint n;
            int cnt;

            // The picture-box state is read first, then the LoadAlways flag, and DsgData reads the
            // same element last.
            base.ExecStateFromXmlDoc(inxml);
            
            cnt = (inxml != null) ? inxml.Childs : 0;
            for (n = 1; n <= cnt; n++)
            {
                XmlElement xe = inxml.NthXmlEle(n);

                gxe = null;
                if (xe != null)
                        gxe = new GXmlElement(xe);

                switch (_Props.GetXmlProp(gxe))
                {
                    case (int)(IdProp.PIdLoadAlways):
                        _LoadAlways = gxe.ParseInTxtTrue();
                        break;
                } //end switch
            }

            DsgData.StateFromXmlDoc(inxml);
        }

        protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
        {
            // Design data is written before the picture-box properties.
            DsgData.StateToXmlDoc(inxml, fmt);
            base.ExecStateToXmlDoc(inxml, fmt);
        }

        public override void UseBindInfo(GXmlElement bixml)
        {
            LoadBoundData();
        }

        public override bool SaveBoundData()
        {
            return true;
        }

        /// <summary>
        /// Does nothing when unbound or when the resolved name is empty, so the previous picture
        /// stays. A picture is fetched only when its name differs from _LastPicName or LoadAlways
        /// is set.
        /// </summary>
        public override void LoadBoundData()
        {
            if (Bound)
            {
                GSysString gso;
                object pic;
                bool ok;
                GSysString rtn;

                if (NameId)
                    rtn = LoadNameId();
                else
                    rtn = LoadString();
                
                gso = GetNameFromList(rtn, "PictList", "Picture");
                ok = (gso != null && gso.Value.Length > 0);

                if (ok)
                {
                    if (!GSysString.AreEqual(_LastPicName, gso) || _LoadAlways)
                    {
                        pic = Module1.GetDbsManager().GetPicture(gso);
                        if (pic != null)
                        {
                            if (SetPicToImg(pic))
                                _LastPicName = gso;
                        }
                        else
                        {
                            // The picture is cleared and the remembered name dropped, so the next
                            // load tries again.
                            _Image = null;
                            _LastPicName = null;
                            Invalidate();
                        }
                    }
                }
            }
        }
        
        protected override void OnClick(EventArgs ea)
        {
            // The page is marked as the focus page before normal click handling runs.
            if (DialogPage != null)
                DialogPage.AssertIsFocusPage(true);
            base.OnClick(ea);
        }
        
        protected override void OnMouseDown(MouseEventArgs ea)
        {
            // Every mouse-down is offered to the page's HandleMiddleButtonDown before the base
            // handler runs.
            if (DialogPage != null)
                DialogPage.HandleMiddleButtonDown(ea);
            base.OnMouseDown(ea);
        }

        /// <summary>
        /// Trims dscs in place; if it is non-empty it is the default result. When the bind info has
        /// a listnam element, any QdsName attribute swaps it for the list of that name parsed from
        /// a loaded system string. The result is then the value of the itemnam child whose Key
        /// equals dscs, or else the list's own itemnam attribute. So the raw value is used directly
        /// only when no list is found.
        /// </summary>
        protected GSysString GetNameFromList(GSysString dscs, string listnam, string itemnam)
        {
            GSysString rtn = null;

            GXmlElement gxe1, gxe3;
            bool ok;
            GXmlElement gxe5;
            GSysString gso;

            if (dscs != null)
            {
                uint cnt = dscs.TrimCharLen(32);

                dscs.NewLen(cnt);

                ok = (dscs.Value.Length > 0);
            }
            else
                ok = false;

            if (ok)
                rtn = dscs;

            gxe1 = FindInBindInfo(listnam);
            if (gxe1 != null)
            {
                gso = gxe1.GetSAttr("QdsName");

                if (gso.LenNot0())
                {
                    gxe5 = GXmlElement.TopFromString(Module1.GetDbsManager().LoadSysStr(gso.Value));
                    
                    GXmlElement bar = null;
                    if (gxe5 != null)
                        bar = gxe5.FindNamedXmlEle(listnam);

                    // If the loaded string has no such list, gxe1 becomes null and the trimmed
                    // value is kept.
                    gxe1 = bar;
                }

                if (gxe1 != null)
                {
                    if (dscs != null && dscs.Value.Length > 0)
                        ok = true;
                    else
                        ok = false;

                    if (ok)
                    {
                        gxe3 = gxe1.FindNamedXmlEleAttr(itemnam, "Key", dscs.Value);
                        rtn = (gxe3 != null) ? gxe3.GetValueAttr() : null;
                    }

                    if (rtn == null)
                        rtn = gxe1.GetSAttr(itemnam);
                }
            }

            return rtn;
        }
        
        private static void InitStatic()
        {
            _Props = new GXmlEnumProps();
            // Only child-element names are mapped; this class reads no attributes of its own.
            _Props.Props = Enum.GetNames(typeof(IdProp));
        }

        private GSysString _LastPicName;
        private bool _LoadAlways;

        private enum IdProp
        {
            PIdLoadAlways = 0,
        }
    }
}
