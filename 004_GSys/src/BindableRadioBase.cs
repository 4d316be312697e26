/*
 * Adds data binding to the radio button. Each instance owns a GXmlDsgData, created in the
 * constructor and marked as a leaf, which also stores the GSysControl that GSysCtrl returns.
 * Binding takes effect only once both BindInfo and DscObj are set. Values then pass as strings
 * through LoadString and SaveString, keyed by the field number Dsc. Subclasses supply UseBindInfo,
 * LoadBoundData and SaveBoundData, and can read enabled and checked state from named bool nodes in
 * the binding XML.
 */
using System;
using System.Windows.Forms;
using CyveRio;
using GSys;

public abstract class BindableRadioBase : GBaseRadioButton, IBindable
{
   private GXmlDsgData _DsgData;

   private GXmlBindInfo _BindInfo;
   private GSysDscData _DscObj;
   private bool _Ready;
   private bool _UpdImm;

   public BindableRadioBase()
   {
      InitInst();
   }

   public virtual bool Dirty { get { return false; } }
   /// <summary>
   /// If either the binding description or the data object is null, the control counts as unbound.
   /// </summary>
   public virtual bool Bound { get { return
      BindInfo==null || DscObj==null ? false : true; } }
   /// <summary>
   /// Walks up through bindable parents. The first parent that is not bindable decides the result,
   /// which is null if that parent is not a GSysDialogPage.
   /// </summary>
   public virtual GSysDialogPage DialogPage { get { 
      IBindable b=Parent as IBindable;
      return b==null ? Parent as GSysDialogPage : b.DialogPage; } }

   /// <summary>
   /// Without binding info the field number is 0, and LoadString and SaveString then do nothing.
   /// </summary>
   public virtual int Dsc { get { int n=0; if (BindInfo!=null)  n=BindInfo.Dsc; return n; } }
   public virtual int StateDsc { get { return DsgData.StateDsc; } }
   public virtual NumberFormat NumFmt { get { NumberFormat n=null; if (BindInfo!=null)  n=BindInfo.NumFmt; return n; } }

   public virtual GXmlElement BindInfoGXmlE { get { return BindInfo.GXmlEle; } }

   public virtual GXmlDsgData DsgData { get {return _DsgData;} }
   public virtual GSysString XpoName {get{return DsgData._XpoName;}}
   public virtual String XpoNameS {get{return XpoName.Value;}}
   public virtual GSysString DsgName {get{return DsgData.DsgName;} set{DsgData.DsgName=value;}}
   public virtual String DsgNameS {get{return DsgName.Value;} set{DsgData.DsgNameS=value;}}

   public virtual GXmlBindInfo BindInfo {get{return _BindInfo;} set{_BindInfo=value;}}
   public virtual bool Ready {get{return _Ready;} set{_Ready=value;}}
   public virtual bool UpdImm {get{return _UpdImm;} set{_UpdImm=value;}}
   public virtual GSysDscData DscObj {get{return _DscObj;} set{_DscObj=value;}}

   public virtual unsafe String GetValue(bool* ok, bool* b, double* v,
      int* i) {return null;}
   public virtual bool SetValue(double v, String s, String t) {return false;}

   public virtual void ClearControlData() {}
   public virtual void Reload() {}
   public virtual void SetAppearance(String a) {}

   /// <summary>
   /// Stored in the design data, which InitInst creates in the constructor, so it can be used from
   /// then on.
   /// </summary>
   public override GSysControl GSysCtrl {get{return _DsgData.GSysCtrl;}
      set{_DsgData.GSysCtrl=value;}}

   public virtual GXmlElement FindInBindInfo(String s)
   {
      return BindInfo.FindNamedXmlEle(s);
   }

   public bool SelectThisControl()
   {
      bool r=false;
      GSysDialogPage p=DialogPage;
      // The assignment in the condition records the result and also decides whether focus moves:
      // it moves only when the page was not already the focus page.
      if (r=p.IsNotTheFocusPage)
      {
	 Select();
	 p.MakeFocusPage();
      }
      return r;
   }

   public abstract void UseBindInfo(GXmlElement bixml);

   public abstract bool SaveBoundData();
   public abstract void LoadBoundData();

   private void InitInst()
   {
      GXmlDsgData d=new GXmlDsgData(this);
      _DsgData=d;
      d.IsLeaf=true;
      _BindInfo=null;
      _DscObj=null;
      _Ready=false;
      _UpdImm=false;
   }

   /// <summary>
   /// Returns true only when the node exists and its expression evaluates; if the node is missing,
   /// *yes is left unchanged.
   /// </summary>
   public unsafe bool CheckBoolNode(String node,
      GSysString s, bool* yes)
   {
      bool r=false;
      GXmlElement x;
      x=FindInBindInfo(node);
      if (x!=null && x.EvaluateBoolXpr(s, yes))  r=true;
      return r;
   }

   public GSysString LoadString()
   {
      int k=Dsc;
      GSysString r=null;
      // Returns null when unbound or when the field number is 0; otherwise DscObj formats the
      // field with NumFmt.
      if (Bound && k!=0)
      {
	 r=DscObj.ToString(k, NumFmt);
      }
      return r;
   }

   public bool SaveString(String s)
   {
      int k=Dsc;
      bool r=false;
      // Unlike LoadString, this does not test Bound, so DscObj must be set whenever Dsc is
      // non-zero. The text must pass StringOk before it is written.
      if (k!=0 && DscObj.SaveDataEnabled)
      {
	 if (DscObj.StringOk(k, s) &&
	    DscObj.StringToAnyFld(k, NumFmt, s))  r=true;
      }
      return r;
   }

   public void MustUpdate()
   {
      GSysDialogPage d=DialogPage;
      if (d!=null)
      {
	 d.MustUpdate();
      }
   }

   public unsafe bool CheckIsEnabled(GSysString s, bool* yes)
   {
      // IsEnabled takes precedence. IsDisabled is tried only when IsEnabled is missing or does not
      // evaluate, and its value is inverted: IsDisabled evaluating to true gives *yes false and
      // returns true.
      bool b=CheckBoolNode("IsEnabled", s, yes);
      if (!b)
      {
	 b=CheckBoolNode("IsDisabled", s, yes);
	 if (b)
	 {
	    bool k= !*yes;
	    *yes=k;
	 }
      }
      return b;
   }

   public unsafe bool CheckIsChecked(GSysString s, bool* yes)
   {
      // Same precedence as CheckIsEnabled: IsUnchecked is used only without a usable IsChecked,
      // and its result is inverted.
      bool b=CheckBoolNode("IsChecked", s, yes);
      if (!b)
      {
	 b=CheckBoolNode("IsUnchecked", s, yes);
	 if (b)
	 {
	    bool k= !*yes;
	    *yes=k;
	 }
      }
      return b;
   }

}
