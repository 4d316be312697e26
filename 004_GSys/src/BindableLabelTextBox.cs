/*
 * Label text box that can be bound to a data field. A GXmlBindInfo gives the field number and
 * number format, and a GSysDscData object gives the data, so LoadString reads the field as text
 * and SaveString writes text back. Each instance owns a GXmlDsgData that also stores the
 * GSysControl used by the inherited forwarding members. The dialog page is found through the
 * parent chain and receives focus and update requests.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

public abstract class BindableLabelTextBox : GBaseLabelTextBox, IBindable
{
	GXmlDsgData _DsgData;
	
	GXmlBindInfo _BindInfo;
	
	GSysDscData _DscObj;
	
	bool _Ready;
	
	bool _UpdImm;
	
	public abstract void UseBindInfo(GXmlElement bixml);
	
	public abstract bool SaveBoundData();
	
	public abstract void LoadBoundData();
	
	public override GSysControl GSysCtrl
	{
		get {return _DsgData.GSysCtrl;}
		set {_DsgData.GSysCtrl = value;}
	}
	
	public virtual bool Dirty
	{
		get {return false;}
	}
	
	public virtual bool Bound
	{
		get {return BindInfo != null && DscObj != null;}
	}
	
	public virtual GSysDialogPage DialogPage
	{
		get
		{
			// Walks up through IBindable parents until it reaches one that is not IBindable. That
			// parent is returned if it is a GSysDialogPage; otherwise the result is null.
			IBindable xp = Parent as IBindable;
			if (xp == null)
				return Parent as GSysDialogPage;
			else
				return xp.DialogPage;
		}
	}
	
	public virtual int Dsc
	{
		// Zero stands for no field. It is returned when no binding info is set, and LoadString and
		// SaveString do nothing for it.
		get {int d = 0; if (BindInfo != null) d = BindInfo.Dsc; return d;}
	}
	
	public virtual int StateDsc
	{
		get {return DsgData.StateDsc;}
	}
	
	public virtual NumberFormat NumFmt
	{
		get {NumberFormat nf = null; if (BindInfo != null) nf = BindInfo.NumFmt; return nf;}
	}
	
	public virtual GXmlElement BindInfoGXmlE
	{
		get {return BindInfo.GXmlEle;}
	}
	
	public virtual GXmlDsgData DsgData
	{
		get {return _DsgData;}
	}
	
	public virtual GSysString XpoName
	{
		get {return DsgData._XpoName;}
	}
	
	public virtual string XpoNameS
	{
		get {return XpoName.Value;}
	}
	
	public virtual GSysString DsgName
	{
		get {return DsgData.DsgName;}
		set {DsgData.DsgName = value;}
	}
	
	public virtual string DsgNameS
	{
		get {return DsgName.Value;}
		set {DsgData.DsgNameS = value;}
	}
	
	public virtual GXmlBindInfo BindInfo
	{
		get {return _BindInfo;}
		set {_BindInfo = value;}
	}
	
	public virtual bool Ready
	{
		get {return _Ready;}
		set {_Ready = value;}
	}
	
	public virtual bool UpdImm
	{
		get {return _UpdImm;}
		set {_UpdImm = value;}
	}
	
	public virtual GSysDscData DscObj
	{
		get {return _DscObj;}
		set {_DscObj = value;}
	}
	
	public BindableLabelTextBox()
	{
		// If InitInst throws, the partly built control is disposed before the exception is
		// rethrown.
		try
		{
			InitInst();
		}
		catch
		{
			Dispose();
			throw;
		}
	}
	
	void InitInst()
	{
		// _DsgData is created first because GSysCtrl, DsgData and the name properties all read
		// through it.
		_DsgData = new GXmlDsgData(this);
		_DsgData.IsLeaf = true;
		
		_BindInfo = null;
		_DscObj = null;
		
		_Ready = false;
		_UpdImm = false;
	}
	
	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
	{
		return null;
	}
	
	public virtual unsafe bool SetValue(double v, string s, string t)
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
	
	public GSysString LoadString()
	{
		int d = Dsc;
		GSysString s = null;
		// The result is null when the control is unbound or the field number is zero, so callers
		// must handle a null string.
		if (Bound && d != 0)
			s = DscObj.ToString(d, NumFmt);
		return s;
	}
	
	public bool SaveString(string s)
	{
		int d = Dsc;
		if (d != 0 && DscObj.SaveDataEnabled)
		{
			// StringToAnyFld is reached only after StringOk accepts the text, because && stops at
			// the first false. Any rejected step returns false.
			if (DscObj.StringOk(d, s) && DscObj.StringToAnyFld(d, NumFmt, s))
				return true;
		}
		return false;
	}
	
	public virtual GXmlElement FindInBindInfo(string s)
	{
		return BindInfo.FindNamedXmlEle(s);
	}
	
	public bool SelectThisControl()
	{
		bool v;
		GSysDialogPage p = DialogPage;
		// Returns true only when the page was not already the focus page. In that case the control
		// takes focus and its page becomes the focus page.
		v = p.IsNotTheFocusPage;
		if (v)
		{
			Select();
			p.MakeFocusPage();
		}
		return v;
	}
	
	public void MustUpdate()
	{
		GSysDialogPage p = DialogPage;
		if (p != null)
			p.MustUpdate();
	}
}
