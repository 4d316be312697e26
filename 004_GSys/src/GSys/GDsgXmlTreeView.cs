/*
 * Tree-view counterpart of GDsgXmlEditControl with the same binding flow. Bind info triggers
 * LoadBoundData, which maps the bound string through the "XmlObjList" list in the bind info to an
 * XML object name. That object is loaded from the database manager under "TreeView" and becomes
 * SourceXml. XML state is restored base first, then design data, and saved in the reverse order.
 * GetValue reports the current selection, while saving bound data is a no-op that succeeds.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using CyveRio;
using GSys;

namespace GSys
   {
   public class GDsgXmlTreeView: BindableTreeViewBase
   {
      private static GXmlEnumProps _Props;

      static GDsgXmlTreeView()
      {
         InitStatic();
      }

/// <summary>
///    Construye un Control nuevo GDsgXmlTreeView a partir de un XmlElement.
/// </summary>

      public GDsgXmlTreeView(GXmlElement  xml)

      {
      // The partly built control is disposed if restoring from XML throws.
      bool success=false;
      try
          {
          ExecStateFromXmlDoc(xml);
          success=true;
          }
       finally { if(!success) base.Dispose(true); }
      }

      public GDsgXmlTreeView()
      {
      }

      /// <summary>
      /// Always reports unsaved changes.
      /// </summary>
      public override bool Dirty
       {[return:MarshalAs(UnmanagedType.U1)] get {return true;}
       }
      protected bool _TextDirty;

      // IBindable

      public override unsafe string GetValue(bool* ok, bool* b, double* v, int* i)
      {
      *v=0;
      *i=SelectedIndex();
      return SelectedText();
      }

      [return:MarshalAs(UnmanagedType.U1)]
      public override bool SetValue(double v, string s, string t)
      {
      // Only the string argument is applied, as the control's Text.
      this.Text=s;
      return true;
      }

      public override void  ClearControlData() 
      {
      }

      public override void  Reload()
      {
      }

      /// <summary>
      /// Mirror of ExecStateToXmlDoc: control state, then the design data.
      /// </summary>
      protected override void ExecStateFromXmlDoc(GXmlElement inxml)
      {
          base.ExecStateFromXmlDoc(inxml);
          DsgData.StateFromXmlDoc(inxml);
      }
      protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
      {
      // The order is the mirror of ExecStateFromXmlDoc: design data first, then base state.
      DsgData.StateToXmlDoc(inxml, fmt);
      base.ExecStateToXmlDoc(inxml,fmt);
      }

      public override void UseBindInfo(GXmlElement bixml) 
      {
      // Any non-null element starts a reload; its contents are not inspected here.
      if(bixml!=null) LoadBoundData();
      }

      [return:MarshalAs(UnmanagedType.U1)]
      public override bool SaveBoundData() 
      {  
      return true;
      }

      public override void LoadBoundData() 
      {
       // Nothing loads unless BindInfo and DscObj are set and Dsc is nonzero.
       if (Bound && Dsc!=0)
       {
       GXmlElement listx=null;
        GSysString jk=LoadString();
        GSysString name=GetNameFromList(jk,"XmlObjList","XmlObj");
        if (name!=null)
         {
         listx=Module1.GetDbsManager().GetXml(name.Value,"TreeView");
         // The current SourceXml is kept when the name or the XML lookup comes back empty.
         if (listx!=null) base.SourceXml=listx.XmlEle;
         }
       }
      }


      protected override  void OnClick(EventArgs ea) 
      {
         // The owning page is made the focus page before the base handler raises Click.
         if (DialogPage != null)
            DialogPage.AssertIsFocusPage(true);
         base.OnClick(ea);

      }

      protected override  void OnLeave(EventArgs ea)
      {
      // Leaving the control asks the dialog page to update.
      MustUpdate();
      base.OnLeave (ea);
      }

      /// <summary>
      /// Order of resolution: a matching Key item's value first, then the trimmed dscs, then the
      /// list's own itemnam attribute when dscs is null or empty. For example, when dscs is empty
      /// and the list carries XmlObj="X", the result is "X".
      /// </summary>
      protected GSysString GetNameFromList(GSysString dscs, string listnam, string itemnam)
      {
      GSysString name=null;
      GXmlElement childchild;
      if(dscs!=null)
         {
         dscs.NewLen(dscs.TrimCharLen(32));
         if(dscs.Value.Length>0) name=dscs;
         }
      GXmlElement list=FindInBindInfo(listnam);
      if(list!=null)
         {
         GSysString qdsnam=list.GetSAttr("QdsName");
         // When QdsName is set, the bind-info list is replaced by the same-named list parsed from
         // a stored system string; if that parse yields nothing, list is null.
         if(qdsnam.LenNot0())
            {
            GXmlElement listele=GXmlElement.TopFromString(Module1.GetDbsManager().LoadSysStr(qdsnam.Value));
            GXmlElement listelelist=null;
            if(listele!=null) listelelist=listele.FindNamedXmlEle(listnam);
            list=listelelist;
            }
         if(list!=null)
            {
            if(dscs!=null)
               if(dscs.Value.Length>0)
                  {
                  childchild=list.FindNamedXmlEleAttr(itemnam,"Key",dscs.Value);
                   if(childchild!=null) name=childchild.GetValueAttr();
                  }
            // Reached with name still null only when dscs gave nothing or the matched item's value
            // was null.
            if(name==null) name=list.GetSAttr(itemnam);
            }
         }
      return name;
      }

      private static void InitStatic()
      {
      _Props=new GXmlEnumProps();
      _Props.Props=Enum.GetNames(typeof(IdProp));
      }


      /// <summary>
      /// PIdTreeViewMode is index 0 in _Props.Props.
      /// </summary>
      private enum IdProp
      {
PIdTreeViewMode=0
      }

// GDsgXmlTreeView
      }
   }
