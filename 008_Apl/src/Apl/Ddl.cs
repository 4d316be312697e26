/*
 * Declares the application layer's shared signatures: internal delegate types outside any
 * namespace, public event-handler delegates, interfaces for quick buttons, property dialog hosts
 * and printable objects, and enums for change codes and measurement, visualization and projection
 * modes. It holds no behavior; other code implements these interfaces and raises events through
 * these handlers.
 */
using System;
using System.Windows.Forms;
using GSys;

 internal delegate object ObjectSimpleDlg();
 internal delegate void SimpleBoolDlg (bool b);
 internal delegate void SimpleGSysStringDlg (GSys.GSysString s);
 internal delegate GSys.GSysString ReturnGSysStringDlg (GSys.GSysString s);
 internal delegate void StringBoolDlg (GSys.GSysString s, bool b);
 /// <summary>
 /// Delegates typed with ValueType take their argument boxed, so one signature can carry an int or
 /// a pointer-sized value.
 /// </summary>
 internal delegate  void SimpleInt32Dlg  (ValueType v);
 internal delegate  object ObjectIntPtrDlg  (ValueType ip);
 internal delegate  object ObjectIPIPDlg (ValueType ip1, ValueType ip2);

namespace Apl
{
public delegate void ActiveObjChangedEventHandler (object s, ActiveObjChangedEventArgs ea);
public delegate void LSEActiveLineChangedEventHandler( object sender, LSEActiveLineChangedEventArgs ea );
public delegate void LSEStmChangedEventHandler( object sender, LSEStmChangedEventArgs ea );
public delegate void VisualizeEleEventHandler (object sender, VisualizeEleEventArgs ea);
public delegate void StartIpEventHandler (object s, StartIpEventArgs ea);
public delegate void UnsolMsgFromDMEEventHandler (object s, UnsolMsgFromDMEEventArgs ea);
public delegate void DeamonMsgFromDMEEventHandler (object s, DeamonMsgFromDMEEventArgs ea);
public delegate void DBsObjChangedEventHandler (object s, DBsObjChangedEventArgs ea);
public delegate void DBsObjDoubleClickedEventHandler (object s, DBsObjDoubleClickedEventArgs ea);
public delegate void ExecutePendingOperationsEventHandler (object s, EventArgs ea);

public interface IQButton : IXmlFormatted
{
 ActionId ActionId {get;}
 int TopPos {set;}
 int LeftPos {set;}
 string ShowInHeader {set;}
 void SetWdtHgt( int w, int h );
 int Row {set;get;}
 int Column {set;get;}
 GQButtonSelectNode Node {set;get;}
 IQButton Clone();
}

public interface IPropertyDialogHost
{
 void SavePropertyData();
 void HandlePropertyPageClose();
}

public interface IPrintable
{
 /// <summary>
 /// The line position is passed as a raw int pointer, so callers need an unsafe context and must
 /// keep that int in place for the whole call.
 /// </summary>
 unsafe string NextLineToPrint (int* line, bool all);
}

public enum CCId
{
 Same = 0,
 NewCollection = 1,
 CollectionChanged = 2,
 /// <summary>
 /// Members from Cleared on are numbered implicitly: Cleared is 3, Leaving 4, and so on up to
 /// DeselectLine at 13.
 /// </summary>
 Cleared,
 Leaving,
 Abandoned,
 ActiveLineChanged,
 LineContentChanged,
 SelectionChanged,
 Recalculate,
 Recalculated,
 BitmapAvailable,
 SelectLine,
 DeselectLine
}

public enum UnsolMeasMode
{
 Add = 0,
 /// <summary>
 /// Ersetzung des alten IST-Pnt-Datensatzes (VLage, Pnt, IdPnt, Elm) durch den neuen
 /// </summary>
 AddOrReplace = 1,
 Replace = 2,
 Substitute = 3
}
public enum VisuMode
{
 /// <summary>
 /// VisuMode has no zero member, so default(VisuMode) is the unnamed value 0; PtsProjModes below
 /// likewise starts at 1.
 /// </summary>
 PntDir = 1,
 DevFromAct = 2,
 DevFromNom = 3,
 DevFromShp = 4
}

public enum PtsProjModes
{
 PtsProjOff = 1,
 PtsProjToActEle = 2,
 PtsProjToNomEle = 3,
 PtsProjToActShape = 4,
 PtsProjToNomShape = 5
}
}
