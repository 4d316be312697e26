/*
 * Value bar that can be bound to a data field. Binding info gives the field number and number
 * format, a GSysDscData object gives the data, and LoadString turns the bound field into display
 * text. Each instance owns a GXmlDsgData, created in the constructor, that stores the GSysControl
 * used by the inherited forwarding members. The dialog page is found through the parent chain and
 * receives focus and update requests.
 */
using System.Windows.Forms;
using CyveRio.DsgControls;
using GSys;

public abstract class BindableValueBar : GBaseValueBar, IBindable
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
		// Both the binding description and the data object are needed. Either one alone leaves
		// LoadString returning null.
		get {return BindInfo != null && DscObj != null;}
	}
	
	public virtual GSysDialogPage DialogPage
	{
		get
		{
			// A bindable parent is asked for its own page in turn, so nesting depth does not
			// matter. The first non-bindable parent ends the search.
			IBindable xp = Parent as IBindable;
			if (xp == null)
				return Parent as GSysDialogPage;
			else
				return xp.DialogPage;
		}
	}
	
	public virtual int Dsc
	{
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
	
	public BindableValueBar()
	{
		// If creation fails, the partly built control is disposed before the exception is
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
		_DsgData = new GXmlDsgData(this);
		_DsgData.IsLeaf = true;
		
		_BindInfo = null;
		_DscObj = null;
		
		_Ready = false;
		_UpdImm = false;
	}
	
	/// <summary>
	/// By default this returns null and leaves the four out-values untouched. Subclasses that
	/// report a value override it.
	/// </summary>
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
		// Example: with binding info whose field number is 5 and a data object set, the result is
		// DscObj.ToString(5, NumFmt). With no data object it is null.
		if (Bound && d != 0)
			s = DscObj.ToString(d, NumFmt);
		return s;
	}
	
	public virtual GXmlElement FindInBindInfo(string s)
	{
		return BindInfo.FindNamedXmlEle(s);
	}
	
	public bool SelectThisControl()
	{
		bool v;
		GSysDialogPage p = DialogPage;
		// The control must sit under a dialog page, because p is read here without a null test.
		// MustUpdate, by contrast, does nothing when there is no page.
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
