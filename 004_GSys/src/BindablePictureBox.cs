/*
 * Puts the same binding skeleton on a picture box base: the constructor creates design data and
 * leaves BindInfo and DscObj empty until they are attached, and Bound requires both. LoadString
 * and LoadNameId read the field numbered by Dsc from DscObj with the binding's number format, one
 * through ToString and one through ToNameId. Both return null when unbound or when Dsc is 0.
 * DialogPage climbs IBindable parents to the owning GSysDialogPage, and subclasses supply the
 * abstract bind, load and save steps.
 */
#pragma warning disable 1591

using System.Windows.Forms;
using GSys;




///<remarks>Base class for controls bound to data sources (that run in dialog boxes).</remarks>
public abstract class BindablePictureBox:
	GBasePictureBox2,
	IBindable
{
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	private GSysDscData _DscObj;
	private bool _Ready;
	private bool _UpdImm;


	public BindablePictureBox():
		base()
	{
		// If InitInst throws, f1Trans is still false, so the finally disposes the partly built
		// control before the exception propagates.
		bool f1Trans=false;

		try
		{
			InitInst();
			f1Trans=true;
		}
		finally
		{ if(!f1Trans) { Dispose(true); } }

	} // BindablePictureBox

	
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
	/// Nested bindable controls defer to their parent's answer; a parent that is neither IBindable
	/// nor a GSysDialogPage yields null.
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
	/// A value of 0 means unbound here, and both load methods skip the read for it.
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
	/// Has no null check on BindInfo, unlike Dsc and NumFmt, so binding info must be set first.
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
	/// The pointer overload forwards into the managed one, so subclasses override only the
	/// out-parameter version.
	/// </summary>
	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
	public virtual string GetValue(out bool ok,out bool b,out double v,out int i)
	{ ok=false; b=false; v=0.0d; i=0; return(null); }
	public virtual bool SetValue(double v,string s,string t) { return(false); }

	public virtual void ClearControlData() {}
	public virtual void Reload() {}

	public virtual void SetAppearance(string a) {}

	/// <summary>
	/// Requires BindInfo to be set, because it is dereferenced without a check.
	/// </summary>
	public virtual GXmlElement FindInBindInfo(string s)
	{ return(BindInfo.FindNamedXmlEle(s)); }

	
	/// <summary>
	/// Both BindInfo and DscObj start null, so Bound stays false until both are assigned.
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


	public GSysString LoadString()
	{
		int dsc;
		GSysString s;

		dsc=Dsc; s=null;
		// Bound guarantees DscObj is non-null before it is used here.
		if(Bound && dsc!=0)
		{ s=DscObj.ToString(dsc,NumFmt); }

		return(s);

	} // LoadString


	/// <summary>
	/// Has the same guards as LoadString but asks DscObj for the name-id form of the field instead
	/// of its display text.
	/// </summary>
	public GSysString LoadNameId()
	{
		int dsc;
		GSysString s;

		dsc=Dsc; s=null;
		if(Bound && dsc!=0)
		{ s=DscObj.ToNameId(dsc,NumFmt); }

		return(s);

	} // LoadNameId


} // BindablePictureBox
