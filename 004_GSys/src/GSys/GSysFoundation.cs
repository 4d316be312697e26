/*
 * Shared enums, delegates and interfaces for the GSys controls. The delegates give Invoke typed
 * signatures; for instance, XmlFormattedEditControl marshals state loading through SimpleGXmlEDlg
 * and GXmlEFormatDlg. IBindable is the contract for data-bound controls, such as
 * BindableXmlEditControl, and IGSysControl is the one that SysControlBase3 fulfils by delegating
 * to its GSysControl. Booleans across these contracts are marked to marshal as one-byte values.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CyveRio;
using GSys;


// Sound objects identifier

public enum SoundId
   {
   SIdAsterisk    =0,
   SIdBeep        =1,
   SIdExclamation =2,
   SIdHand        =3,
   SIdQuestion    =4
   }

/// <summary>
/// NotInIdx is 0, so a default-initialized value means "not in any container".
/// </summary>
public enum ContainerIndex
{
NotInIdx              =0
,PPXplorerWIdx         =1
,MainWIdx              =2
,DBXplorerWIdx         =3
,LeftWIdx              =4
,RightWIdx             =5
,PropsWIdx             =6
,DialogWIdx            =7
,ModalDialogWIdx       =8
}


public enum MenuItemActionBy
   {
   ByUnknown=0
  ,ByOnClick=1
  ,ByOnSelect=2
  ,ByOnButtonClick=3
  ,ByOnKeyPress=4
  ,ByOnKeyDown=5
  }

/// <summary>
/// The values are distinct bits and can be combined; for example Green|Red is 5, and None (0) means
/// no light.
/// </summary>
[Flags]
public enum TrafficLight
   {
   None   =0
  ,Green  =1
  ,Yellow =2
  ,Red    =4
  }

internal delegate void GXmlEFormatDlg(GXmlElement xmle, NumberFormat fmt);
internal delegate int I4SimpleDlg();
internal delegate object StringObjectDlg(string s);
internal delegate object ObjectSimpleDlg();
internal delegate GSysString ReturnGSysStringDlg(GSysString s);
/// <summary>
/// The bool argument is marshalled as a single byte, matching the U1 convention used for booleans
/// throughout.
/// </summary>
internal delegate void SimpleBoolDlg([MarshalAs(UnmanagedType.U1)] bool b);
internal delegate void SimpleGSysStringDlg(GSysString s);
internal delegate void SimpleGXmlEDlg(GXmlElement xmle);
internal delegate void SimpleI4Dlg(int v);
internal delegate void SimpleStringDlg(string s);
internal delegate void SimpleStringIntDlg(string s, int i);


namespace GSys
   {
/// <summary>
/// AcCodeUnknown is -1, so it sorts below the enable and disable codes, which run from 0 to 3.
/// </summary>
public enum ActionCode
   {
   AcCodeUnknown  =-1,
   AcCodeDsb      =0,
   AcCodeEnb      =1,
   AcCodeEnbCheck =2,
   AcCodeDsbCheck =3
   }

public delegate void ExecCmdEventHandler(object sender, ExecCmdEventArgs ea);

public interface IActionId
   {
   ActionId ActionId {get; set;}
   }

/// <summary>
/// BindableXmlEditControl implements this contract. Bound is true only when BindInfo and DscObj are
/// both set. UseBindInfo with a non-null element leads to LoadBoundData, and Dirty tells callers
/// whether SaveBoundData has anything to store.
/// </summary>
public interface IBindable
   {
   GSysString XpoName {get;}
   string XpoNameS {get;}
   GSysDialogPage DialogPage {get;}
   int StateDsc {get;}
   bool Dirty {[return:MarshalAs(UnmanagedType.U1)] get;}
   bool Ready {[return:MarshalAs(UnmanagedType.U1)] get;}
   bool Bound {[return:MarshalAs(UnmanagedType.U1)] get;}
   GXmlBindInfo BindInfo {get; set;}
   GSysDscData DscObj {get; set;}
   bool UpdImm {[return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set;}
   /// <summary>
   /// Implementations write results through the pointers, so every pointer passed must be valid for
   /// writing.
   /// </summary>
   unsafe string GetValue(bool* ok, bool* b, double* v, int* i);
   [return:MarshalAs(UnmanagedType.U1)]
   bool SetValue(double v, string s, string t);
   void ClearControlData();
   void UseBindInfo(GXmlElement bixml);
   [return:MarshalAs(UnmanagedType.U1)]
   bool SaveBoundData();
   void LoadBoundData();
   void Reload();
   void SetAppearance(string a);
   }

public interface IButtonContainer
   {
   void ChildButtonClicked(IActionId but);
   void ChildButtonDoubleClicked(IActionId but);
   }

public interface IClickable
   {
   void ChildClicked(object obj, uint at);
   }

public interface IDragDropDestination
   {
   [return:MarshalAs(UnmanagedType.U1)]
   bool DropDataHere(DragEventArgs ea, IDragDropSource dds, uint eff);
   [return:MarshalAs(UnmanagedType.U1)]
   bool DragDropDataValid(DragEventArgs ea, IDragDropSource dds);
   bool IsDragDropDestination {[return:MarshalAs(UnmanagedType.U1)] get;}
   }

public interface IDragDropSource
   {
   bool IsDragDropSource {[return:MarshalAs(UnmanagedType.U1)] get;}
   Type TypeOfItems {get;}
   int ItemsToDrop {get;}
   object FirstItemToDrop {get;}
   /// <summary>
   /// The indexer takes an unsigned position among the items offered for dropping.
   /// </summary>
   object this[uint n] {get;}
   }

public interface IFindReplace
   {
   string StringToFind {get;}
   void FindNext(string what);
   void Replace(string what, string by);
   void ReplaceAll(string what, string by);
   }

public interface IFloatHeaderClient
   {
   string GetPanelText(PanelName panel);
   ActionCode GetPanelStatus(PanelName panel);
   }

/// <summary>
/// SysControlBase3 supplies these members by forwarding to GSysCtrl, except FindParentSysControl,
/// which uses a static GSysControl lookup.
/// </summary>
public interface IGSysControl: ISysMainWindow
   {
   GSysControl GSysCtrl {get; set;}
   Control BaseCtrl {get;}
   bool CanInclude {[return:MarshalAs(UnmanagedType.U1)] get;}
   string HelpUrl {get;}
   string HelpKwd {get;}
   [return:MarshalAs(UnmanagedType.U1)]
   bool ShowHelpForControl();
   IGSysControl FindParentSysControl(Control inctr);
   string FindHelpFileUrl();
   string FindHelpKwd();
   }

public interface IHandleEvents
   {
   void HandleKeyDown(KeyEventArgs ea);
   }

public interface IHasPId
   {
   int PageId {get; set;}
   int TabOrder {get; set;}
   bool EventsEnabled {[return:MarshalAs(UnmanagedType.U1)] get; [param:MarshalAs(UnmanagedType.U1)] set;}
   string P1Text {get; set;}
   string P10Text {get; set;}
   string P11Text {get; set;}
   void UpdContainerHeader();
   void OnPageSelected();
   void OnPageDeselected();
   [return:MarshalAs(UnmanagedType.U1)]
   bool ClosePage();
   void BeforeDeletePage();
   }

public interface IIconLoader
   {
   Bitmap LoadBitmapFromResource(string name, int w, int h);
   Icon LoadIconFromResource(string name);
   }
}
