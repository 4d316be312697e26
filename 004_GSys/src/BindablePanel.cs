/*
 * Gives a panel the shared binding state a dialog control needs: design data created in the
 * constructor, plus binding info and a data-source object that are attached later. Bound becomes
 * true only once both BindInfo and DscObj are set. LoadString reads the field numbered by Dsc
 * through DscObj and returns null when unbound or when Dsc is 0. DialogPage climbs IBindable
 * parents to the owning GSysDialogPage, which MustUpdate notifies. Enable state comes from an
 * IsEnabled or IsDisabled node in the binding info, and subclasses supply the abstract bind, load
 * and save steps.
 */
#pragma warning disable 1591

using System.Windows.Forms;
using GSys;




///<remarks>Base class for controls bound to data sources (that run in dialog boxes).</remarks>
public abstract class BindablePanel:
	GBasePanel,
	IBindable
{
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	private GSysDscData _DscObj;
	private bool _Ready;
	private bool _UpdImm;


	public BindablePanel():
		base()
	{
		// f1Trans becomes true only after InitInst finishes, so if InitInst throws, the finally
		// disposes the half-built control before the exception leaves the constructor.
		bool f1Trans=false;

		try
		{
			InitInst();
			f1Trans=true;
		}
		finally
		{ if(!f1Trans) { Dispose(true); } }

	} // BindablePanel

	
	/// <summary>
	/// The control reference is kept in the design data rather than in a field here, so it depends
	/// on _DsgData having been created by InitInst.
	/// </summary>
	public override GSysControl GSysCtrl
	{
		get { return _DsgData.GSysCtrl; }
		set { _DsgData.GSysCtrl=value; }

	} // GSysCtrl


	public virtual bool Dirty
	{
		get { return false; }

	} // Dirty


	public virtual bool Bound
	{
		get
		{
			return(
				BindInfo!=null &&
				DscObj!=null);

		} // get

	} // Bound


	/// <summary>
	/// Recursive: an IBindable parent answers with its own DialogPage, so nested bindable panels
	/// all resolve to the same page; any other parent counts only if it is itself a GSysDialogPage,
	/// otherwise the result is null.
	/// </summary>
	public virtual GSysDialogPage DialogPage
	{
		get
		{
			IBindable obj;

			obj=this.Parent as IBindable;
			if(obj==null)
			{ return(this.Parent as GSysDialogPage); }
			else { return(obj.DialogPage); }

		} // get

	} // DialogPage

	/// <summary>
	/// Returns 0 when no binding info is attached, and LoadString treats 0 as nothing to load.
	/// </summary>
	public virtual int Dsc
	{
		get
		{
			int ret;

			ret=0;
			if(BindInfo!=null) { ret=BindInfo.Dsc; }
			return(ret);

		} // get

	} // Dsc


	public virtual int StateDsc
	{
		get { return DsgData.StateDsc; }

	} // StateDsc


	public virtual NumberFormat NumFmt
	{
		get
		{
			NumberFormat ret;

			ret=null;
			if(BindInfo!=null) { ret=BindInfo.NumFmt; }
			return(ret);

		} // get

	} // NumFmt


	/// <summary>
	/// Unlike Dsc and NumFmt, this getter has no null check on BindInfo, so it should be read only
	/// after binding info is set.
	/// </summary>
	public virtual GXmlElement BindInfoGXmlE
	{
		get { return BindInfo.GXmlEle; }

	} // BindInfoGXmlE


	public virtual GXmlDsgData DsgData
	{
		get { return _DsgData; }

	} // DsgData


	public virtual GSysString XpoName
	{
		get { return DsgData._XpoName; }

	} // XpoName


	public virtual string XpoNameS
	{
		get { return XpoName.Value; }

	} // XpoNameS


	public virtual GSysString DsgName
	{
		get { return DsgData.DsgName; }
		set { DsgData.DsgName=value; }

	} // DsgName


	public virtual string DsgNameS
	{
		get { return DsgName.Value; }
		set { DsgData.DsgNameS=value; }

	} // DsgNameS


	public virtual GXmlBindInfo BindInfo
	{
		get { return _BindInfo; }
		set { _BindInfo=value; }

	} // BindInfo


	public virtual bool Ready
	{
		get { return _Ready; }
		set { _Ready=value; }

	} // Ready


	public virtual bool UpdImm
	{
		get { return _UpdImm; }
		set { _UpdImm=value; }

	} // UpdImm


	public virtual GSysDscData DscObj
	{
		get { return _DscObj; }
		set { _DscObj=value; }

	} // DscObj


	public abstract void UseBindInfo(GXmlElement bixml);
	public abstract bool SaveBoundData();
	public abstract void LoadBoundData();

	/// <summary>
	/// Forwards the pointer targets as out arguments, so an override of the managed overload also
	/// answers pointer callers; the base version reports ok false and returns null.
	/// </summary>
	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
	public virtual string GetValue(out bool ok,out bool b,out double v,out int i)
	{ ok=false; b=false; v=0.0d; i=0; return(null); }
	public virtual bool SetValue(double v,string s,string t) { return(false); }

	public virtual void ClearControlData() {}
	public virtual void Reload() {}

	public virtual void SetAppearance(string a) {}

	/// <summary>
	/// Dereferences BindInfo directly, so binding info must be attached before any node lookup.
	/// </summary>
	public virtual GXmlElement FindInBindInfo(string s)
	{ return(BindInfo.FindNamedXmlEle(s)); }

	
	/// <summary>
	/// Binding starts empty and not ready; BindInfo and DscObj are assigned later through their
	/// setters, and that is what makes Bound true.
	/// </summary>
	private void InitInst()
	{
		_DsgData=new GXmlDsgData(this);
		DsgData.IsLeaf=true;
		_BindInfo=null;
		_DscObj=null;
		_Ready=false;
		_UpdImm=false;

	} // InitInst


	/// <summary>
	/// yes starts false and stays false when the node is missing; otherwise it and the return value
	/// come from EvaluateBoolXpr.
	/// </summary>
	public bool CheckBoolNode(string node,GSysString s,out bool yes)
	{
		bool ret;
		GXmlElement el;

		yes=false;
		el=FindInBindInfo(node);
		if(el!=null && el.EvaluateBoolXpr(s,out yes)) { ret=true; }
		else { ret=false; }

		return(ret);

	} // CheckBoolNode

	public GSysString LoadString()
	{
		int dsc;
		GSysString s;

		dsc=Dsc; s=null;
		if(Bound && dsc!=0)
		{ s=DscObj.ToString(dsc,NumFmt); }

		return(s);

	} // LoadString


	public void MustUpdate()
	{
		GSysDialogPage pg;

		pg=DialogPage;
		if(pg!=null) { pg.MustUpdate(); }

	} // MustUpdate


	/// <summary>
	/// IsEnabled wins; IsDisabled is tried only when IsEnabled is missing or fails, and its result
	/// is inverted, so IsDisabled evaluating true gives yes false with a return of true.
	/// </summary>
	public bool CheckIsEnabled(GSysString s,out bool yes)
	{
		bool ret;

		ret=CheckBoolNode("IsEnabled",s,out yes);
		if(!ret)
		{
			ret=CheckBoolNode("IsDisabled",s,out yes);
			if(ret) { yes=!yes; }
		}

		return(ret);

	} // CheckIsEnabled


} // BindablePanel
