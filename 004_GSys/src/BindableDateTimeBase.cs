/*
 * Supplies the binding plumbing shared by date-time boxes: design data, bind info and a data
 * object that values are read from and written to. The constructor creates the design data first,
 * since GSysCtrl, DsgName, XpoName and StateDsc all read through it. A control counts as bound
 * only when both BindInfo and DscObj are set. When bound, LoadString and SaveString move text
 * through DscObj using the field number and number format from BindInfo. Subclasses supply
 * UseBindInfo, SaveBoundData and LoadBoundData, and may override the empty or false defaults for
 * SetValue, GetValue, Reload and ClearControlData.
 */
using System.Windows.Forms;
using GSys;

public abstract class BindableDateTimeBase : GBaseDateTimeBox, IBindable
{
private GXmlDsgData     _DsgData;
private GXmlBindInfo    _BindInfo;
private GSysDscData     _DscObj;
private bool            _Ready;
private bool            _UpdImm;


public abstract void UseBindInfo(GXmlElement bixml);
public abstract bool SaveBoundData();
public abstract void LoadBoundData();


public BindableDateTimeBase()
	{
	bool            bb;

	bb  = false;
	try
		{
		// If InitInst throws, bb stays false and the finally block disposes the half-built control
		// before the exception leaves the constructor.
		InitInst();
		bb  = true;
		}
	finally
		{
		if(!bb)
			Dispose(true);
		}
	}


public override GSysControl GSysCtrl
	{
	get
		{
		return(_DsgData.GSysCtrl);
		}
		set
		{
		_DsgData.GSysCtrl = value;
		}
	}


public virtual bool Dirty
	{
	get
		{return(false);}
	}


public virtual bool Bound
	{
	get
		{
		return((BindInfo != null) && (DscObj != null));
		}
	}


public virtual GSysDialogPage DialogPage
	{
	get
		{
		IBindable           ibl;

		ibl = Parent as IBindable;
		// Recurses up through bindable parents; the first parent that is not IBindable is returned
		// only if it is a GSysDialogPage, otherwise null.
		return((ibl != null) ? ibl.DialogPage : Parent as GSysDialogPage);
		}
	}


public virtual int Dsc
	{
	get
		{
		int           v;

		v   = 0;
		if(BindInfo != null)
			v   = BindInfo.Dsc;
		return(v);
		}
	}


public virtual int StateDsc
	{
	get
		{
		return(DsgData.StateDsc);
		}
	}


public virtual NumberFormat NumFmt
	{
	get
		{
		NumberFormat      fmt;

		fmt = null;
		if(BindInfo != null)
			fmt = BindInfo.NumFmt;
		return(fmt);
		}
	}


public virtual GXmlElement BindInfoGXmlE
	{
	get
		{
		// Needs BindInfo to be set before it is read; the same holds for FindInBindInfo.
		return(BindInfo.GXmlEle);
		}
	}


public virtual GXmlDsgData DsgData
	{
	get
		{return(_DsgData);}
	}


public virtual GSysString XpoName
	{
	get
		{return(DsgData._XpoName);}
	}


public virtual string XpoNameS
	{
	get
		{return(XpoName.Value);}
	}


public virtual GSysString DsgName
	{
	get
		{return(DsgData.DsgName);}
		set
		{DsgData.DsgName  = value;}
	}


public virtual string DsgNameS
	{
	get
		{return(DsgName.Value);}
		set
		{DsgData.DsgNameS = value;}
	}


public virtual GXmlBindInfo BindInfo
	{
	get
		{return(_BindInfo);}
		set
		{_BindInfo  = value;}
	}


public virtual bool Ready
	{
	get
		{return(_Ready);}

		set
		{_Ready = value;}
	}


public virtual bool UpdImm
	{
	get
		{
		return(_UpdImm);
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
		return(_DscObj);
		}
		set
		{
		_DscObj = value;
		}
	}


public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
	{
	return(null);
	}


public virtual bool SetValue(double v, string s, string t)
	{
	return(false);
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
	return(BindInfo.FindNamedXmlEle(s));
	}


public bool SelectThisControl()
	{
	bool                pgsel;
	GSysDialogPage      pg;

	pg      = DialogPage;
	// Needs a dialog page; the control is selected and its page made the focus page only when the
	// page is not already the focus page, and the return value says whether that happened.
	pgsel   = pg.IsNotTheFocusPage;
	if(pgsel)
		{
		Select();
		pg.MakeFocusPage();
		}
	return(pgsel);
	}

private void InitInst()
	{
	GXmlDsgData      xdsg;

	_DsgData            = xdsg  = new GXmlDsgData(this);
	xdsg.IsLeaf         = true;
	_BindInfo           = null;
	_DscObj             = null;
	_Ready              = false;
	_UpdImm             = false;
	}

public GSysString LoadString()
	{
	int                 dsc;
	GSysString          s;

	dsc     = Dsc;
	s       = null;
	// Null comes back both when unbound and when the field number is 0, which callers treat as
	// nothing to show.
	if(Bound)
		{
		if(dsc != 0)
			s  = DscObj.ToString(dsc, NumFmt);
		}
	return(s);
	}


public bool SaveString(string s)
	{
	int                 dsc;
	bool                saved;

	dsc     = Dsc;
	saved   = false;
	if((dsc != 0) && DscObj.SaveDataEnabled)
		saved   = DscObj.StringOk(dsc, s) && DscObj.StringToAnyFld(dsc, NumFmt, s);
	return(saved);
	}

public void MustUpdate()
	{
	GSysDialogPage      dlg;

	dlg = DialogPage;
	if(dlg != null)
		dlg.MustUpdate();
	}

} // End of BindableDateTimeBase Class
