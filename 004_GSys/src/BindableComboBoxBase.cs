/*
 * Gives data-bound combo boxes the same binding layer as the check box base. That layer is a
 * per-control GXmlDsgData, plus an optional bind info and data object that together make the
 * control Bound. Helpers move text to and from the field numbered by Dsc. Derived classes supply
 * UseBindInfo, LoadBoundData and SaveBoundData, and may override the value, reload and appearance
 * hooks, which do nothing here. Bind info queries go through FindInBindInfo and CheckBoolNode, and
 * page-level requests go through DialogPage.
 */
using System.Windows.Forms;
using GSys;


public abstract class BindableComboBoxBase : GBaseComboBox, IBindable
{
   /// <summary>
   /// Owned design data, created once in InitInst and not reassigned afterwards.
   /// </summary>
   private GXmlDsgData _DsgData;
   private GXmlBindInfo _BindInfo;
   private GSysDscData _DscObj;
   private bool _Ready, _UpdImm;
   public abstract void UseBindInfo(GXmlElement bixml);
   public abstract bool SaveBoundData();
   public abstract void LoadBoundData();

   /// <summary>
   /// A failure in InitInst disposes the base control before the exception propagates.
   /// </summary>
   public BindableComboBoxBase() : base()
   {
      try
      {
         InitInst();
      }
      catch
      {
         base.Dispose(true);
         throw;
      }      
   }
   public override GSysControl GSysCtrl
   {
      get { return _DsgData.GSysCtrl; }
      set { _DsgData.GSysCtrl = value; }
   }

   public virtual bool Dirty
   {
      get
      {
         return false;
      }
   }
   /// <summary>
   /// True only when both a bind info and a data object are set.
   /// </summary>
   public virtual bool Bound
   {
      get
      {
         if (BindInfo != null && DscObj != null)
            return true;
         else
            return false;
      }
   }


   /// <summary>
   /// Recurses through bindable parents; the first non-bindable parent is returned only if it is a
   /// GSysDialogPage.
   /// </summary>
   public virtual GSysDialogPage DialogPage
   {
      get
      {
         IBindable p = this.Parent as IBindable;
         if (p != null) return p.DialogPage;
         return this.Parent as GSysDialogPage;
      }
   }

   /// <summary>
   /// Zero stands for no bind info, and the string transfer helpers skip a zero Dsc.
   /// </summary>
   public virtual int Dsc
   {
      get
      {
         int ret = 0;
         if (BindInfo != null) ret = BindInfo.Dsc;
         return ret;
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
         NumberFormat nfmt = null;
         if (BindInfo != null)
            nfmt = BindInfo.NumFmt;
         return nfmt;
      }
   }

   /// <summary>
   /// Only meaningful after BindInfo has been assigned, since it is dereferenced directly.
   /// </summary>
   public virtual GXmlElement BindInfoGXmlE
   {
      get
      {
         return BindInfo.GXmlEle;
      }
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
   /// <summary>
   /// Forwards the pointed-to values to the ref/out overload.
   /// </summary>
   public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(ref *ok, out *b, out *v, out *i); }
   /// <summary>
   /// Default zeroes every output, leaves ok as given and returns null.
   /// </summary>
   public virtual string GetValue(ref bool ok, out bool b, out double v, out int i)
   {
      b = false; v = 0; i = 0;
      return null;
   }
   public virtual bool SetValue(double v, string s, string t)
   {
      return false;
   }

   public virtual void ClearControlData()
   { }
   public virtual void Reload()
   { }
   public virtual void SetAppearance(string a)
   { }

   /// <summary>
   /// Dereferences BindInfo, so this should be called only after a bind info has been assigned.
   /// </summary>
   public virtual GXmlElement FindInBindInfo(string s)
   {
      return this.BindInfo.FindNamedXmlEle(s);
   }


   /// <summary>
   /// yes is false whenever the node is missing or cannot be evaluated.
   /// </summary>
   public bool CheckBoolNode(string node, GSysString s, out bool yes)
   {
      GXmlElement xe = FindInBindInfo(node);
      yes = false;
      return xe != null && xe.EvaluateBoolXpr(s, out yes);
   }



   /// <summary>
   /// Returns true only when focus had to be moved to this control's page.
   /// </summary>
   public bool SelectThisControl()
   {
      bool cis;
      GSysDialogPage e = this.DialogPage;
      cis = e.IsNotTheFocusPage;
      if (cis)
      {
         this.Select();
         e.MakeFocusPage();
      }
      return cis;
   }
   /// <summary>
   /// Null when unbound or when Dsc is 0.
   /// </summary>
   public GSysString LoadString()
   {
      GSysString s;
      int n = this.Dsc;
      s = null;
      if (this.Bound)
      {
         if (n != 0)
            s = this.DscObj.ToString(n, this.NumFmt);
      }
      return s;
   }
   /// <summary>
   /// StringOk must accept the text before StringToAnyFld is called; a zero Dsc or disabled saving
   /// returns false.
   /// </summary>
   public bool SaveString(string s)
   {
      int n = this.Dsc;
      bool ok = false;
      if ((n != 0) && this.DscObj.SaveDataEnabled)
      {
         ok = this.DscObj.StringOk(n, s) && this.DscObj.StringToAnyFld(n, this.NumFmt, s);
      }
      return ok;
   }

   /// <summary>
   /// Without a dialog page, the request is dropped.
   /// </summary>
   public void MustUpdate()
   {
      GSysDialogPage d = this.DialogPage;
      if (d != null) d.MustUpdate();
   }

   /// <summary>
   /// Example: with no IsEnabled node and an IsDisabled expression yielding false, yes becomes
   /// true.
   /// </summary>
   public bool CheckIsEnabled(GSysString s, out bool yes)
   {
      bool ok;
      ok = CheckBoolNode("IsEnabled", s, out yes);
      if (!ok)
      {
         ok = CheckBoolNode("IsDisabled", s, out yes);
         if (ok) yes = !yes;
      }
      return ok;
   }

   /// <summary>
   /// Creates the leaf design data and leaves the binding empty and the flags off.
   /// </summary>
   private void InitInst()
   {
      GXmlDsgData gddata = new GXmlDsgData(this);

      _DsgData = gddata;
      gddata.IsLeaf = true;
      _BindInfo = null;
      _DscObj = null;
      _Ready = false;
      _UpdImm = false;
   }
}
