/*
 * Abstract base for XML edit controls that bind to a data source. It keeps design data (whose
 * GSysControl backs GSysCtrl), bind info and a descriptor object, and reports Bound only when both
 * of the last two are set. LoadString reads the bound value as text through DscObj, using the bind
 * info's Dsc and number format. MustUpdate forwards to the owning dialog page. Subclasses supply
 * UseBindInfo, SaveBoundData and LoadBoundData.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GSys;

  public abstract class BindableXmlEditControl: GBaseXmlEditControl, IBindable
  {
   private GXmlDsgData _DsgData;
   private GXmlBindInfo _BindInfo;
   private GSysDscData _DscObj;
   private bool _Ready;
   private bool _UpdImm;

      public abstract void UseBindInfo(GXmlElement bixml);
      [return:MarshalAs(UnmanagedType.U1)]
      public abstract bool SaveBoundData();
      public abstract void LoadBoundData();

      /// <summary>
      /// If InitInst throws, base.Dispose(true) releases the partly built control before the
      /// exception propagates.
      /// </summary>
      public BindableXmlEditControl()
      {
      bool success=false;
      try
          {
          InitInst();
          success=true;
          }
       finally { if(!success) base.Dispose(true); }
      }

      /// <summary>
      /// The GSysControl lives in _DsgData, so this accessor works only after InitInst has created
      /// it.
      /// </summary>
      public override GSysControl GSysCtrl {get {return _DsgData.GSysCtrl;} set {_DsgData.GSysCtrl=value;}}

      public virtual bool          Dirty        {[return:MarshalAs(UnmanagedType.U1)]get {return false;}}
      public virtual bool          Bound        {[return:MarshalAs(UnmanagedType.U1)]get {return (BindInfo!=null && DscObj!=null);}}

      /// <summary>
      /// Walks up through IBindable parents until a parent is not IBindable, then returns that
      /// parent as a GSysDialogPage, or null if it is not one.
      /// </summary>
      public virtual GSysDialogPage DialogPage     {get { return Parent is IBindable?((IBindable)Parent).DialogPage:Parent as GSysDialogPage;}}

      /// <summary>
      /// Yields 0 when there is no bind info; LoadString and LoadBoundData treat 0 as nothing to
      /// load.
      /// </summary>
      public virtual int      Dsc                  {get {int dsc=0;if(BindInfo!=null) dsc=BindInfo.Dsc;return dsc;}}
      public virtual int       StateDsc            {get {return DsgData.StateDsc;}}
      public virtual NumberFormat NumFmt    {get {NumberFormat nf=null; if(BindInfo!=null) nf=BindInfo.NumFmt;  return nf;}}

      /// <summary>
      /// BindInfo must be set here; unlike Dsc and NumFmt there is no null check.
      /// </summary>
      public virtual GXmlElement  BindInfoGXmlE {get {return BindInfo.GXmlEle;}}

      public virtual GXmlDsgData   DsgData      {get {return _DsgData;}}
      public virtual GSysString    XpoName      {get {return DsgData._XpoName;}}
      public virtual string        XpoNameS     {get {return XpoName.Value;}}
      public virtual GSysString    DsgName      {get {return DsgData.DsgName;} set {DsgData.DsgName=value;}}
      public virtual string        DsgNameS     {get {return DsgName.Value;} set {DsgData.DsgNameS=value;}}

      public virtual GXmlBindInfo  BindInfo     {get {return _BindInfo;} set {_BindInfo=value;}}
      public virtual bool          Ready        {[return:MarshalAs(UnmanagedType.U1)]get {return _Ready;} [param:MarshalAs(UnmanagedType.U1)]set {_Ready=value;}}
      public virtual bool          UpdImm       {[return:MarshalAs(UnmanagedType.U1)]get {return _UpdImm;} [param:MarshalAs(UnmanagedType.U1)]set {_UpdImm=value;}}
      public virtual GSysDscData   DscObj       {get {return _DscObj;} set {_DscObj=value;}}

      public virtual unsafe string GetValue(bool *ok, bool *b, double *v, int *i) {return null;}

      [return:MarshalAs(UnmanagedType.U1)]
      public virtual bool SetValue(double v, string s, string t) {return false;}

      public virtual void ClearControlData() {}
      public virtual void Reload() {}

      public virtual void SetAppearance(string a) {}

      /// <summary>
      /// Same precondition as BindInfoGXmlE: BindInfo must be non-null.
      /// </summary>
      public virtual GXmlElement FindInBindInfo(string s){return BindInfo.FindNamedXmlEle(s);}

      private void InitInst()
      {
      _DsgData=new GXmlDsgData(this);
      _DsgData.IsLeaf=true;
      _BindInfo=null;
      _DscObj=null;
      _Ready=false;
      _UpdImm=false;
      }

      public GSysString LoadString()
      {
      GSysString s=null;
      int dsc=Dsc;
      // Returns null unless the control is bound and has a nonzero descriptor.
      if(Bound && dsc!=0) s=DscObj.ToString(dsc,NumFmt);
      return s;
      }

      public void MustUpdate()
      {
      GSysDialogPage page=DialogPage;
      // Without a dialog page the request is dropped.
      if(page!=null) page.MustUpdate();
      }

  // BindableXmlEditControl
  }
