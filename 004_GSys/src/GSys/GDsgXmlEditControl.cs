/*
 * Concrete bindable XML edit control. Building it from an element restores base state and then
 * design data, and saving writes them in the reverse order. When bind info arrives, LoadBoundData
 * reads the bound string and maps it to an XML object name through a list in the bind info. It
 * then loads that object from the database manager and shows it as SourceXml. Dirty is always true
 * and SaveBoundData writes nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;


using CyveRio;
using GSys;

namespace GSys
   {
  public class GDsgXmlEditControl: BindableXmlEditControl
  {
      private enum IdProp
         {PIdTreeViewMode=0}

      private static GXmlEnumProps _Props;
      protected bool _TextDirty;

      static GDsgXmlEditControl() {InitStatic();}

/// <summary>
///    Construye un Control nuevo GDsgXmlEditControl a partir de un XmlElement.
/// </summary>

      public GDsgXmlEditControl(GXmlElement  xml)

      {
      // A failure while reading the XML disposes the partly built control before the exception
      // propagates.
      bool success=false;
      try
          {
          ExecStateFromXmlDoc(xml);
          success=true;
          }
       finally { if(!success) base.Dispose(true); }
      }

      public GDsgXmlEditControl()
      {
      }

      public  override bool Dirty
       {[return:MarshalAs(UnmanagedType.U1)] get {return true;}
       }


      /// <summary>
      /// Callers must pass valid pointers. Only *v and *i are written, both 0, and *ok and *b are
      /// left as they were.
      /// </summary>
      unsafe public override string GetValue(bool* ok, bool* b, double* v, int* i)
      {
      *v=0;
      *i=0;
      return "";
      }

      [return:MarshalAs(UnmanagedType.U1)]
      public override bool SetValue(double v, string s, string t)
      {
      // Only s is used; v and t are ignored.
      Text=s;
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
      // Design data is written before the base state, the reverse of ExecStateFromXmlDoc.
      DsgData.StateToXmlDoc(inxml,fmt);
      base.ExecStateToXmlDoc(inxml,fmt);
      }

      public override void UseBindInfo(GXmlElement bixml) 
      {
      // The element itself is not read; a non-null value only triggers a reload.
      if(bixml!=null) LoadBoundData();
      }

      [return:MarshalAs(UnmanagedType.U1)]
      public override bool SaveBoundData() 
      {  
      return true;
      }

      public override void LoadBoundData() 
      {
       // The same guard as LoadString, so jk is non-null only when a descriptor value exists.
       if (Bound && Dsc!=0)
       {
       GXmlElement listx=null;
        GSysString jk=LoadString();
        GSysString name=GetNameFromList(jk,"XmlObjList","XmlObj");
        if (name!=null)
         {
         listx=Module1.GetDbsManager().GetXml(name.Value,"TreeView");
         // SourceXml stays unchanged if no name is resolved or the database manager has no such
         // XML.
         if (listx!=null) base.SourceXml=listx.XmlEle;
         }
       }
      }


      protected override  void OnClick(EventArgs ea) 
      {
         // This marks the page as the focus page before the base click handling runs.
         if (DialogPage != null)
            DialogPage.AssertIsFocusPage(true);
         base.OnClick(ea);

      }

      protected override  void OnLeave(EventArgs ea)
      {
      // Asks the dialog page to refresh before the leave event is raised.
      MustUpdate();
      base.OnLeave (ea);
      }

      /// <summary>
      /// Resolves a name from the bound string. Take dscs "A" and a list holding an XmlObj item
      /// with Key="A": that item's value attribute is returned. With no matching item, "A" itself
      /// is returned. With a null or empty dscs, the list's XmlObj attribute is returned. With no
      /// list at all, the trimmed dscs or null is returned.
      /// </summary>
      protected GSysString GetNameFromList(GSysString dscs, string listnam, string itemnam)
      {
      GSysString name=null;
      GXmlElement childchild;
      if(dscs!=null)
         {
         // dscs is trimmed by resetting its length to TrimCharLen(32); the caller's object is
         // passed in directly.
         dscs.NewLen(dscs.TrimCharLen(32));
         if(dscs.Value.Length>0) name=dscs;
         }
      GXmlElement list=FindInBindInfo(listnam);
      if(list!=null)
         {
         GSysString qdsnam=list.GetSAttr("QdsName");
         // A QdsName attribute swaps in a list of the same name, parsed from a system string. If
         // that parse fails, list becomes null and the trimmed dscs is returned.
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
            // This fallback runs only when name is still null: dscs was null or empty, or the
            // matched item gave no value.
            if(name==null) name=list.GetSAttr(itemnam);
            }
         }
      return name;
      }

      /// <summary>
      /// Only property names are registered here; this class declares no attributes.
      /// </summary>
      private static void InitStatic()
      {
      _Props=new GXmlEnumProps();
      _Props.Props=Enum.GetNames(typeof(IdProp));
      }

// GDsgXmlEditControl
      }
   }
