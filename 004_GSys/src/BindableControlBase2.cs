/*
 * Adds data binding to the menu text box. Each instance creates its own GXmlDsgData, marked as a
 * leaf, which also stores the GSysCtrl that the base class uses. Bind info and a descriptor data
 * object are assigned later. A control is Bound only once both BindInfo and DscObj are set.
 * LoadString and SaveString then read and write the field numbered BindInfo.Dsc through DscObj,
 * using the bind info's number format. Subclasses build UseBindInfo, LoadBoundData and
 * SaveBoundData on these helpers.
 */
using System.Windows.Forms;
using CyveRio;
using GSys;

public abstract class BindableControlBase2 : GSys.GBaseMenuTextBox, IBindable
{
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	private GSysDscData _DscObj;
	private bool _Ready;
	private bool _UpdImm;

	/// <summary>
	/// Kept in the design data rather than in a field, so it works only after InitInst has created
	/// _DsgData.
	/// </summary>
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
	public BindableControlBase2()
		: base()
	{
		// If setup fails, the partly built control is disposed before the exception is rethrown.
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
	public virtual bool Dirty { get { return false; } }
	public virtual bool Bound
	{
		get
		{
			return ((BindInfo != null) && (DscObj != null));
		}
	}
	public virtual GSysDialogPage DialogPage
	{
		get
		{
			IBindable ib;
			GSysDialogPage dlgp;

			// A bindable parent answers recursively; otherwise the direct parent is used if it is
			// a dialog page, else the result is null.
			ib = Parent as IBindable;
			if (ib == null)
				dlgp = Parent as GSysDialogPage;
			else
				dlgp = ib.DialogPage;
			return dlgp;
		}
	}
	public virtual int Dsc
	{
		get
		{
			// Zero means no bound field; LoadString and SaveString do nothing for it.
			int i = 0;
			if (BindInfo != null)
				i = BindInfo.Dsc;
			return i;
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
			NumberFormat numf;
			numf = null;
			if (BindInfo != null)
				numf = BindInfo.NumFmt;
			return numf;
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
            return;
        }
    }
	public virtual bool Ready
	{
		get
		{
			return _Ready;
		}
		set
		{
			_Ready = value;
		}
	}
	public virtual bool UpdImm
	{
		get
		{
			return _UpdImm;
		}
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
	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
	{
		return null;
	}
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
	public abstract void UseBindInfo(GXmlElement bixml);
	public abstract bool SaveBoundData();
	public abstract void LoadBoundData();
	#endregion

	public virtual void SetAppearance(string a)
	{
	}

	public virtual GXmlElement FindInBindInfo(string s)
	{
		GXmlElement qui;

		qui = BindInfo.FindNamedXmlEle(s);
		return qui;
	}
	public bool SelectThisControl()
	{
		GSysDialogPage dlgp;
		bool done;

		// The control is selected and its page promoted only when that page is not already the
		// focus page; the return value tells whether that happened.
		dlgp = DialogPage;
		done = dlgp.IsNotTheFocusPage;
		if (done)
		{
			Select();
			dlgp.MakeFocusPage();
		}
		return done;
	}

	#region IGSys Membres
	public void MustUpdate()
	{
		GSysDialogPage DlgPg = DialogPage;

		if (DlgPg != null)
			DlgPg.MustUpdate();
	}
	#endregion

	void InitInst()
	{
		GXmlDsgData dd;

		dd = new GXmlDsgData(this);
		dd.IsLeaf = true;
		_DsgData = dd;
		_BindInfo = null;
		_DscObj = null;
		_Ready = false;
		_UpdImm = false;
	}

	public GSysString LoadString()
	{
		int r;
		GSysString qds;

		r = Dsc;
		qds = null;

		// Example: with Dsc 5 and DscObj set, field 5 is formatted with NumFmt; with Dsc 0 or no
		// DscObj, the result is null.
		if ((Bound) && (r != 0))
		{
			qds = DscObj.ToString(r, NumFmt);
		}
		return qds;
	}
	public bool SaveString(string s)
	{
		int r;
		bool ok;

		r = Dsc;
		ok = false;
		// The save needs a nonzero field, saving enabled on DscObj, acceptance by StringOk and a
		// successful StringToAnyFld; any failing step gives false.
		if ((r != 0) && (DscObj.SaveDataEnabled))
			if ((DscObj.StringOk(r, s) && (DscObj.StringToAnyFld(r, NumFmt, s))))
				ok = true;
		return ok;
	}
}
