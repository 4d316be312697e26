/*
 * Gives a track bar the same binding scaffold as the group box base: BindInfo supplies the field
 * code and format, DscObj the data, and Bound needs both. Design state sits in a GXmlDsgData
 * created in the constructor, and GSysCtrl reads through it. Derived classes implement loading and
 * saving, and the value members here return empty defaults.
 */
using System.Windows.Forms;


using GSys;

using CyveRio;


/*
   TorreVia_DsgTrackBar_BoundTrackBarBase.cs
*/

public abstract class BoundTrackBarBase : GBaseTrackBar, IBindable
{
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	private GSysDscData _DscObj;
	private bool _Ready;
	private bool _UpdImm;

	public abstract void UseBindInfo (GXmlElement bixml);

	public abstract bool SaveBoundData ();

	public abstract void LoadBoundData ();

	public BoundTrackBarBase ()
	{
		// Disposes the control if InitInst throws, so no partly built control outlives the failed
		// constructor.
		bool ok = false;
		try
		{
		   InitInst ();
			ok = true;
		}
		finally
		{
		   if (! ok)
			{
			   Dispose (true);
			}
		}
	}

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
	   get
		{
			return false;
		}
	}

	public virtual bool Bound
	{
	   get
		{
			return (BindInfo != null && DscObj != null);
		}
	}

	public virtual GSysDialogPage DialogPage
	{
	   get
		{
		   IBindable po = Parent as IBindable;
			// Follows bindable parents up to the first non-bindable one and returns it only when
			// it is a GSysDialogPage, otherwise null.
			return (po == null) ? Parent as GSysDialogPage : po.DialogPage;
		}
	}

	public virtual int Dsc
	{
	   get
		{
		   // 0 stands for no bound field whenever BindInfo is null.
		   int d = 0;

			if (BindInfo != null)
			{
			   d = BindInfo.Dsc;
			}

			return d;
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
		   NumberFormat nf = null;
			if (BindInfo != null)
			{
			   nf = BindInfo.NumFmt;
			}

			return nf;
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

	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
	public virtual string GetValue (out bool ok, out bool b, out double v, out int i)
	{
		// Default result: ok is false, the numeric outputs sit at their type minimum as no-value
		// markers, and the string is null.
		ok = false;
		b = false;
		v = double.MinValue;
		i = int.MinValue;

		return null;
	}

	public virtual bool SetValue (double v, string s, string t)
	{
		return false;
	}

	public virtual void ClearControlData ()
	{
	}

	public virtual void Reload ()
	{
	}

   public virtual void SetAppearance (string a)
   { }

	public virtual GXmlElement FindInBindInfo (string s)
	{
	   // Requires BindInfo to be set before the call.
	   return BindInfo.FindNamedXmlEle (s);
	}

	private void InitInst ()
	{
		// Design data is created with IsLeaf true, and BindInfo and DscObj start null, so Bound
		// stays false until both are assigned.
		_DsgData = new GXmlDsgData (this) { IsLeaf = true };
	   _BindInfo = null;
		_DscObj = null;
		_Ready = false;
		_UpdImm = false;
	}

	public void MustUpdate ()
	{
	   // Does nothing when the control has no dialog page above it.
	   GSysDialogPage dp = DialogPage;

		if (dp != null)
		{
			dp.MustUpdate ();
		}
	}
}
