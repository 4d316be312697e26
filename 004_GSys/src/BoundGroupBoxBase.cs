/*
 * Adds data binding to a group box: BindInfo supplies a field code (Dsc) and a number format,
 * DscObj holds the data, and Bound is true only when both are set. Derived classes supply
 * UseBindInfo, LoadBoundData and SaveBoundData, and the virtual value members return empty
 * defaults until overridden. Design state lives in a GXmlDsgData built in the constructor, and
 * GSysCtrl reads through it, so that object must exist before any XML state is applied. Edits are
 * reported upward through DialogPage to the enclosing page's MustUpdate.
 */
using System.Windows.Forms;


using GSys;

using CyveRio;


/* 
   TorreVia_DsgGroupBox_BoundGroupBoxBase.cs
*/

public abstract class BoundGroupBoxBase : GBaseGroupBox, IBindable
{
	private GXmlDsgData _DsgData;
	private GXmlBindInfo _BindInfo;
	private GSysDscData _DscObj;
	private bool _Ready;
	private bool _UpdImm;

	public BoundGroupBoxBase ()
	{
		// If InitInst throws, ok stays false and the finally block disposes the half-built control
		// before the exception leaves the constructor.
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

	public abstract void UseBindInfo (GXmlElement bixml);

	public abstract bool SaveBoundData ();

	public abstract void LoadBoundData ();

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
			// Climbs through bindable parents until it reaches the first one that is not bindable,
			// which is returned only if it is a GSysDialogPage, otherwise null; for a bar in a
			// group box on a page the chain runs bar, group box, page.
			return (po == null) ? Parent as GSysDialogPage : po.DialogPage;
		}
	}

	public virtual int Dsc
	{
	   get
		{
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
			// Needs BindInfo to be set, whereas Dsc and NumFmt fall back to 0 and null when it is
			// missing.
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

	/// <summary>
	/// Passes each pointer on as the matching out argument, so callers hand in the addresses of
	/// their own variables.
	/// </summary>
	public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(out *ok, out *b, out *v, out *i); }
	public virtual string GetValue (out bool ok, out bool b, out double v, out int i)
	{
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
	   return BindInfo.FindNamedXmlEle (s);
	}

	private void InitInst ()
	{
		_DsgData = new GXmlDsgData (this) { IsLeaf = true };
	   _BindInfo = null;
		_DscObj = null;
		_Ready = false;
		_UpdImm = false;
	}

	public bool CheckBoolNode (string node, GSysString s, out bool yes)
	{
		bool ok;
	   yes = false;

	   GXmlElement nel = FindInBindInfo (node);

	  	ok = ((nel != null) && nel.EvaluateBoolXpr (s, out yes));
	   return ok;
	}

	public GSysString LoadString ()
	{
		int d = Dsc;
		GSysString s = null;

		// A Dsc of 0 means no field is bound, so the result stays null, just as it does when
		// BindInfo or DscObj is missing.
		if (Bound && d != 0)
		{
			s = DscObj.ToString (d, NumFmt);
		}

	   return s;
	}

	public void MustUpdate ()
	{
	   GSysDialogPage dp = DialogPage;

		if (dp != null)
		{
			dp.MustUpdate ();
		}
	}

	public bool CheckIsEnabled (GSysString s, out bool yes)
	{
		yes = true;

		// IsEnabled is tried first, and only if that node is missing or fails to evaluate is
		// IsDisabled tried, with its answer inverted, so IsDisabled true gives yes false; with
		// neither node present, yes ends false and the method returns false.
		bool checkifen = CheckBoolNode ("IsEnabled", s, out yes);
	   if (! checkifen)
	   {
			checkifen = CheckBoolNode ("IsDisabled", s, out yes);
			if (checkifen)
			{
				yes = ! yes;
			}
	   }

	   return checkifen;
	}
}
