/*
 * Gives a web browser control the same binding state as the bindable SVG button. That state is a
 * design-data object created in the constructor, plus bind info and a data source object that stay
 * null until assigned. Bound needs both of these, and Dsc and NumFmt read from the bind info with
 * fallbacks of 0 and null. LoadString turns the bound field into text, CheckIsEnabled resolves the
 * IsEnabled or IsDisabled bind nodes, and MustUpdate passes update requests to the enclosing
 * dialog page. There is no SaveString here. Subclasses supply UseBindInfo, LoadBoundData and
 * SaveBoundData.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GSys;

public abstract class BindableWebBrowserBase : GBaseWebBrowser, IBindable
{
    /// <summary>
    /// Assigned only in InitInst. GSysCtrl, StateDsc and the name properties dereference it.
    /// </summary>
    private GXmlDsgData _DsgData;

    private GXmlBindInfo _BindInfo;

    private GSysDscData _DscObj;

    private bool _Ready;

    private bool _UpdImm;

    public abstract void UseBindInfo(GXmlElement bixml);

    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool SaveBoundData();

    public abstract void LoadBoundData();

    public override GSysControl GSysCtrl
    {
        get
        {
            return _DsgData.GSysCtrl;
        }
        set
        {
            _DsgData.GSysCtrl = value;
        }
    }

    public virtual bool Dirty
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return false;
        }
    }

    public virtual bool Bound
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // Reference checks through object, so overloaded equality operators are not consulted.
            return (object)BindInfo != null && (object)DscObj != null;
        }
    }

    public virtual GSysDialogPage DialogPage
    {
        get
        {
            IBindable bindable = base.Parent as IBindable;
            // Nested bindable parents delegate upward until a dialog page or a non-bindable parent
            // is reached. A non-bindable parent that is not a page yields null.
            return (bindable == null) ? (base.Parent as GSysDialogPage) : bindable.DialogPage;
        }
    }

    public virtual int Dsc
    {
        get
        {
            // 0 stands for "no field bound". LoadString returns null for it.
            int dsc = 0;
            if ((object)BindInfo != null)
            {
                dsc = BindInfo.Dsc;
            }
            return dsc;
        }
    }

    public virtual int StateDsc
    {
        get
        {
            return DsgData.StateDsc;
        }
    }

    public virtual NumberFormat NumFmt
    {
        get
        {
            NumberFormat result = null;
            if ((object)BindInfo != null)
            {
                result = BindInfo.NumFmt;
            }
            return result;
        }
    }

    public virtual GXmlElement BindInfoGXmlE
    {
        get
        {
            return BindInfo.GXmlEle;
        }
    }

    public virtual GXmlDsgData DsgData
    {
        get
        {
            return _DsgData;
        }
    }

    public virtual GSysString XpoName
    {
        get
        {
            return DsgData._XpoName;
        }
    }

    public virtual string XpoNameS
    {
        get
        {
            return XpoName.Value;
        }
    }

    public virtual GSysString DsgName
    {
        get
        {
            return DsgData.DsgName;
        }
        set
        {
            DsgData.DsgName = value;
        }
    }

    public virtual string DsgNameS
    {
        get
        {
            return DsgName.Value;
        }
        set
        {
            DsgData.DsgNameS = value;
        }
    }

    public virtual GXmlBindInfo BindInfo
    {
        get
        {
            return _BindInfo;
        }
        set
        {
            _BindInfo = value;
        }
    }

    public virtual bool Ready
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _Ready;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _Ready = value;
        }
    }

    public virtual bool UpdImm
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _UpdImm;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            _UpdImm = value;
        }
    }

    public virtual GSysDscData DscObj
    {
        get
        {
            return _DscObj;
        }
        set
        {
            _DscObj = value;
        }
    }

    /// <summary>
    /// If InitInst throws, the control is disposed before the exception leaves the constructor.
    /// </summary>
    public BindableWebBrowserBase()
    {
        bool constructed = false;
        try
        {
            InitInst();
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

    /// <summary>
    /// The default reports nothing and leaves the pointed-to values unchanged.
    /// </summary>
    public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
    {
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool SetValue(double v, string s, string t)
    {
        return false;
    }

    public virtual void ClearControlData()
    {
    }

    public virtual void Reload()
    {
    }

    public virtual void SetAppearance(string a)
    {
    }

    public virtual GXmlElement FindInBindInfo(string s)
    {
        // Requires BindInfo to be assigned first.
        return BindInfo.FindNamedXmlEle(s);
    }

    private void InitInst()
    {
        // The design data is bound to this control as its owner. The remaining fields start
        // unbound and not ready.
        GXmlDsgData gXmlDsgData = new GXmlDsgData(this);
        _DsgData = gXmlDsgData;
        gXmlDsgData.IsLeaf = true;
        _BindInfo = null;
        _DscObj = null;
        _Ready = false;
        _UpdImm = false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CheckBoolNode(string node, GSysString s, bool* yes)
    {
        GXmlElement element = FindInBindInfo(node);
        // A missing node short-circuits to false and leaves *yes untouched.
        return element != null && element.EvaluateBoolXpr(s, yes);
    }

    public GSysString LoadString()
    {
        int dsc = Dsc;
        GSysString result = null;
        // Without both a data source and a nonzero Dsc, the result stays null.
        if (Bound && dsc != 0)
        {
            result = DscObj.ToString(dsc, NumFmt);
        }
        return result;
    }

    public void MustUpdate()
    {
        GSysDialogPage dialogPage = DialogPage;
        // Silently skipped when no dialog page is found.
        if (dialogPage != null)
        {
            dialogPage.MustUpdate();
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CheckIsEnabled(GSysString s, bool* yes)
    {
        // found is false both for a missing IsEnabled node and for a false evaluation result, so
        // either case leads to the fallback.
        bool found = CheckBoolNode("IsEnabled", s, yes);
        if (!found)
        {
            // The IsDisabled result is flipped so that *yes always means "enabled". A disabled
            // value of false becomes 1.
            found = CheckBoolNode("IsDisabled", s, yes);
            if (found)
            {
                *(sbyte*)yes = ((*(bool*)yes) ? ((sbyte)0) : ((sbyte)1));
            }
        }
        return found;
    }
}
