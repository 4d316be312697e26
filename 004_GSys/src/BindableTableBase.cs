/*
 * Provides the binding layer for table controls on top of GBaseTable: it holds the design data,
 * the bind info and a data-source object, and exposes them through the IBindable members. The
 * design data is created in the constructor, and GSysCtrl, StateDsc, XpoName and DsgName all read
 * through it. Bound turns true once both BindInfo and DscObj have been assigned. Subclasses must
 * supply UseBindInfo, SaveBoundData and LoadBoundData. The value accessors here return inert
 * defaults until a subclass overrides them.
 */
#pragma warning disable CS0108
using System.Windows.Forms;
using System.Reflection;
using CyveRio.DsgControls;
using GSys;

/// <summary>
/// Names Item as the default member, which reflection and late-bound callers use as the indexer
/// name.
/// </summary>
[System.Reflection.DefaultMember ("Item")]
public abstract class BindableTableBase : GBaseTable, IBindable
	{

	#region fields

	/// <summary>
	/// Created once in InitInst and not replaced in this class; every design-data property forwards
	/// to it, so it must exist before any of them is read.
	/// </summary>
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	/// <summary>
	/// The data-source object. Bound needs both this and BindInfo to be non-null.
	/// </summary>
	private GSysDscData	_DscObj;
	private bool _Ready = false;
	/// <summary>
	/// Both flags start false. Subclasses such as GDsgTable switch UpdImm to true in their own
	/// initializers.
	/// </summary>
	private bool _UpdImm = false;

	#endregion

	#region abstract instance methods

	public abstract void UseBindInfo (GXmlElement bixml);
	public abstract bool SaveBoundData ();
	public abstract void LoadBoundData ();

	#endregion

	#region constructor & initializers

	public BindableTableBase ()
	{
		// If InitInst throws, Dispose(true) releases the partly built control before the exception
		// is rethrown to the caller.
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

	#endregion

	#region instance properties & methods

	// IBindable

	public override GSysControl GSysCtrl
		{
		// The shared control object lives in the design data rather than in a field of this class.
		get { return _DsgData.GSysCtrl; }
		set { _DsgData.GSysCtrl = value; }
		}

	public virtual bool Dirty
			{
			// Always reports clean, and the setter discards the value; subclasses that track
			// changes override both accessors.
			get { return false; }
			set { }
			}

	public virtual bool Bound
			{
			// For example, with BindInfo set and DscObj still null, Bound is false and subclasses
			// skip loading.
			get { return (BindInfo != null &&
							DscObj != null); }
			}

	public virtual GSysDialogPage DialogPage
			{
			get
				{
				// An IBindable parent is asked in turn, so nested bindable containers pass the
				// question up until one has a dialog page as its parent. A parent that is neither
				// IBindable nor a page gives null.
				IBindable p = Parent as IBindable;

				return p != null ?
						p.DialogPage :
						Parent as GSysDialogPage;
				}
			}

	public virtual int Dsc
		{
		get
			{
			int n = 0;

			// Without bind info the descriptor is 0.
			if (BindInfo != null)
				n = BindInfo.Dsc;

			return n;
			}
		}

	public virtual int StateDsc
			{
			get { return DsgData.StateDsc; }
			}

	public virtual NumberFormat NumFmt
			{
			get
				{
				NumberFormat nf = null;

				// Without bind info the format is null.
				if (BindInfo != null)
					nf = BindInfo.NumFmt;

				return nf;
				}
			}

	public virtual GXmlElement BindInfoGXmlE
			{
			// Requires BindInfo to be set, because there is no null check.
			get { return BindInfo.GXmlEle; }
			}

	public virtual GXmlDsgData DsgData
		{
		get { return _DsgData; }
		}

	public virtual GSysString XpoName
		{
		get { return DsgData._XpoName; }
		}

	public virtual string XpoNameS
		{
		get { return XpoName.Value; }
		}

	public virtual GSysString DsgName
		{
		get { return DsgData.DsgName; }
		set { DsgData.DsgName = value; }
		}

	public virtual string DsgNameS
		{
		get { return DsgName.Value; }
		// The setter writes the string form on the design data, while the getter reads Value from
		// DsgName.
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

	// others ..

	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
	/// <summary>
	/// Defaults: ok and b are false, v and i are zero, and the text is null. GDsgTable overrides
	/// this to report the current cell.
	/// </summary>
	public virtual string GetValue(out bool ok,
									out bool b,
									out double v,
									out int i
									)
			{
			ok = false;
			b = false;
			v = 0.0;
			i = 0;

			return null;
			}

	public virtual bool SetValue (double v,
								string	s,
								string	t
								)
			{
			// The base version accepts nothing and reports false.
			return false;
			}

	public virtual void ClearControlData ()
			{
			}

	public virtual void Reload ()
			{
			}

	public virtual void SetAppearance (string a)
			{
			}

	public virtual GXmlElement FindInBindInfo
									(string s)
			{
			// Requires BindInfo to be set before the named element is searched for.
			return BindInfo.FindNamedXmlEle (s);
			}

	/// <summary>
	/// Returns true when the control's page was not the focus page, in which case the control is
	/// selected and its page is made the focus page. Returns false when the page already had focus.
	/// A dialog page must be reachable.
	/// </summary>
	public bool SelectThisControl ()
		{
		bool not;

		GSysDialogPage dp = DialogPage;

		if ((not = dp.IsNotTheFocusPage))		// deliberate '='
			{
			Select ();
			dp.MakeFocusPage ();
			}

		return not;
		}

	public void MustUpdate ()
		{
		GSysDialogPage dp = DialogPage;

		// Does nothing when the control has no dialog page.
		if (dp != null)
			dp.MustUpdate ();
		}

	#endregion

	#region private initializers

	/// <summary>
	/// Runs from the constructor, so the design data exists, owned by this control and marked as a
	/// leaf, before any property forwards to it.
	/// </summary>
	private void InitInst ()
		{
		_DsgData = new GXmlDsgData (this);
		DsgData.IsLeaf = true;
		_BindInfo = null;
		_DscObj = null;

		_Ready  = false;
		_UpdImm = false;
		}

	#endregion

	}

#pragma warning restore CS0108
