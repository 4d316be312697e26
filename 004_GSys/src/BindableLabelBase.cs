/*
 * Abstract label base that ties a Windows Forms label to bound data through three pieces of state:
 * design data, bind info and a data object. The design data is created and marked as a leaf when
 * the label is constructed, and several properties forward to it. Bound is true only when both
 * bind info and the data object are set. LoadString combines Bound, Dsc and NumFmt into a
 * formatted string, or null when there is nothing to load. Subclasses supply UseBindInfo,
 * LoadBoundData and SaveBoundData; the value and reload members here are empty defaults.
 */
#pragma warning disable 28

using System;
using System.Windows.Forms;
using GSys;

public abstract class BindableLabelBase : GBaseLabel, IBindable
{
	private GXmlDsgData _DsgData;  // XML-Xpo conversion
	private GXmlBindInfo _BindInfo;  // from XML-definition
	/// <summary>
	/// Data object that LoadString reads from; together with _BindInfo it decides Bound.
	/// </summary>
	private GSysDscData _DscObj;

	private bool _Ready;  // ready in dialog
	private bool _UpdImm;  // update immediately
	
	public abstract void UseBindInfo(GXmlElement bixml);
	
	public abstract bool SaveBoundData();
	
	public abstract void LoadBoundData();
	
	public BindableLabelBase()
	{
		InitInst();
	}
	
	public override GSysControl GSysCtrl
	{
		// _DsgData is created by InitInst in the constructor, so this forwarding never runs before
		// it exists.
		get { return _DsgData.GSysCtrl; }
		set { _DsgData.GSysCtrl = value; }
	}
	
	public virtual bool Dirty
	{
		get { return false; }
	}
	
	public virtual bool Bound
	{
		get
		{
			return(BindInfo != null && DscObj != null);
		}
	}
	
	public virtual GSysDialogPage DialogPage
	{
		get
		{
			// Climbs through IBindable parents until the first parent that is not bindable. That
			// parent is returned only if it is a GSysDialogPage. Example: label in a bindable
			// panel on a page gives the panel's DialogPage, which is the page.
			IBindable pb = Parent as IBindable;
			return(pb == null) ? Parent as GSysDialogPage : pb.DialogPage;
		}
	}

	/// <summary>
	/// Const
	/// </summary>
	public virtual int Dsc
	{
		get
		{
			int dsc = 0;
			// Without bind info Dsc is 0, which LoadString treats as nothing to load.
			if (BindInfo != null) {
				dsc = BindInfo.Dsc;
			}
			return(dsc);
		}
	}

	/// <summary>
	/// Var
	/// </summary>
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
			NumberFormat fmt = null;
			if (BindInfo != null) {
				fmt = BindInfo.NumFmt;
			}
			return(fmt);
		}
	}
	
	public virtual GXmlElement BindInfoGXmlE
	{
		get
		{
			// Requires BindInfo to be set; unlike Dsc and NumFmt there is no null check.
			return(BindInfo.GXmlEle);
		}
	}
	
	public virtual GXmlDsgData DsgData
	{
		get
		{
			return(_DsgData);
		}
	}
	
	public virtual GSysString XpoName
	{
		get
		{
			return(DsgData._XpoName);
		}
	}
	
	public virtual String XpoNameS
	{
		get
		{
			return(XpoName.Value);
		}
	}
	
	public virtual GSysString DsgName
	{
		get
		{
			return(DsgData.DsgName);
		}
		set
		{
			DsgData.DsgName = value;
		}
	}
	
	public virtual String DsgNameS
	{
		get
		{
			return(DsgName.Value);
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
			return(_BindInfo);
		}
		set
		{
			_BindInfo = value;
		}
	}
	
	public virtual Boolean Ready
	{
		get
		{
			return(_Ready);
		}
		set
		{
			_Ready = value;
		}
	}

    /// <summary>
    /// action on each Value change
    /// </summary>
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
	
	/// <summary>
	/// The default returns null and writes nothing through the pointers.
	/// </summary>
	public virtual unsafe String GetValue(bool* ok, bool* b,
	   double* v, int* i)
	{
		return(null);
	}
	
	public virtual Boolean SetValue(double v, String s, String t)
	{
		return(false);
	}
	
	public virtual void ClearControlData()
	{
	}
	
	public virtual void Reload()
	{
	}
	
	public virtual void SetAppearance(String a)
	{
	}
	
	public virtual GXmlElement FindInBindInfo(String s)
	{
		return(BindInfo.FindNamedXmlEle(s));
	}
	
	private void InitInst()
	{
		// The design data gets this label as its owner and is marked as a leaf.
		GXmlDsgData dd = new GXmlDsgData(this); _DsgData = dd;
		dd.IsLeaf = true;
		_BindInfo = null;
		_DscObj = null;
		_Ready = false;
		_UpdImm = false;
	}

	public GSysString LoadString()
	{
		int dsc = Dsc;
		GSysString s = null;
		// Example: bound with Dsc 5 gives DscObj.ToString(5, NumFmt); unbound, or Dsc 0, returns
		// null.
		if(Bound && dsc != 0) {
			s = DscObj.ToString(dsc, NumFmt);
		}
		return(s);
	}
	
	/// <summary>
	/// Declared with new, so a call through a base-class reference runs the base MustUpdate, not
	/// this one. Without a dialog page nothing happens.
	/// </summary>
	public new void MustUpdate()
	{
		GSysDialogPage pg = DialogPage;
		if(pg != null) {
			pg.MustUpdate();
		}
	}
}
