/*
 * Supplies the binding layer shared by data-bound check boxes. Each instance owns a GXmlDsgData
 * created at construction, and the control counts as Bound once it also holds a GXmlBindInfo and a
 * GSysDscData. Derived classes implement UseBindInfo, LoadBoundData and SaveBoundData on top of
 * the helpers here. LoadString and SaveString move text between the control and the data field
 * numbered by Dsc, while FindInBindInfo and CheckBoolNode read named child elements of the bind
 * info XML. DialogPage finds the owning page, so that selection and update requests can be routed
 * to it.
 */
using System.Windows.Forms;
using GSys;


public abstract class BindableCheckBoxBase : GBaseCheckBox, IBindable
{
   /// <summary>
   /// Assigned only in InitInst, so DsgData and the GSysCtrl accessors can rely on it after
   /// construction.
   /// </summary>
   private GXmlDsgData _DsgData;
   private GXmlBindInfo _BindInfo;
   private GSysDscData _DscObj;
   private bool _Ready, _UpdImm;
   public abstract void UseBindInfo(GXmlElement bixml);
   public abstract bool SaveBoundData();
   public abstract void LoadBoundData();

   public BindableCheckBoxBase()
      : base()
   {
      // If InitInst throws, the base control is disposed before the exception is rethrown.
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
   /// <summary>
   /// Forwards to the GXmlDsgData owned by this control.
   /// </summary>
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
   /// Needs both a bind info and a data object; holding only one of them still counts as unbound.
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
   /// Climbs through parents that are themselves IBindable, so a control nested in bindable
   /// containers still reaches its page. The first parent that is not bindable is returned if it is
   /// a GSysDialogPage, and null otherwise.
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
   /// Zero means there is no bind info; LoadString and SaveString treat a zero Dsc as nothing to
   /// transfer.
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
   /// Reads through BindInfo directly, so it is only meaningful once a bind info has been assigned.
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
   /// Pointer overload that forwards to the ref/out version, so overriding that version also serves
   /// callers that pass pointers.
   /// </summary>
   public virtual unsafe string GetValue(bool* ok, bool* b, double* v, int* i) { return GetValue(ref *ok, out *b, out *v, out *i); }
   /// <summary>
   /// When not overridden, all outputs are zeroed, ok is left as passed in, and null is returned.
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

   public virtual GXmlElement FindInBindInfo(string s)
   {
      return this.BindInfo.FindNamedXmlEle(s);
   }


   /// <summary>
   /// Two-level lookup: finds the element named s1, then its child named s2, and returns that
   /// child's inner text. It returns false with res null when either level is missing.
   /// </summary>
   public bool FindInBindInfo(string s1, string s2, out GSysString res)
   {
      bool ok = false;
      res = null;
      GXmlElement xml, xe = this.FindInBindInfo(s1);
      if (xe != null)
      {
         xml = xe.FindNamedXmlEle(s2);
         if (xml != null)
         {
            res = new GSysString(xml.InText);
            ok = true;
         }
      }
      return ok;
   }
   /// <summary>
   /// yes stays false when the node is absent; the result is true only when the node exists and
   /// EvaluateBoolXpr reports success.
   /// </summary>
   public bool CheckBoolNode(string node, GSysString s, out bool yes)
   {
      GXmlElement xe = FindInBindInfo(node);
      yes = false;
      return xe != null && xe.EvaluateBoolXpr(s, out yes);
   }



   /// <summary>
   /// Acts only when the owning page is not the focus page: it selects this control and makes that
   /// page the focus page. The return value tells the caller whether focus was moved.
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
   /// Null when the control is unbound or Dsc is 0; otherwise the field text, formatted with
   /// NumFmt.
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
   /// Writes only when Dsc is nonzero and the data object allows saving. StringToAnyFld is not
   /// called when StringOk rejects the text.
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
   public void MustUpdate()
   {
      GSysDialogPage d = this.DialogPage;
      if (d != null) d.MustUpdate();
   }
   /// <summary>
   /// IsEnabled takes priority, and IsDisabled is tried only when that lookup fails, with its
   /// result inverted. Example: with no IsEnabled node, an IsDisabled expression yielding true
   /// gives yes = false and a return of true.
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
   /// Same fallback scheme as CheckIsEnabled, with IsChecked tried first and IsUnchecked inverted.
   /// </summary>
   public bool CheckIsChecked(GSysString s, out bool yes)
   {
      bool ok;
      ok = CheckBoolNode("IsChecked", s, out yes);
      if (!ok)
      {
         ok = CheckBoolNode("IsUnchecked", s, out yes);
         if (ok) yes = !yes;
      }
      return ok;
   }


   /// <summary>
   /// Marks the design data as a leaf and starts with no binding, so Bound is false and Ready and
   /// UpdImm are off until they are set.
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
