/*
 * Declares internal delegate types. Five of the six pass an int or bool by ref, so the called
 * method can write a value back to the caller.
 */
using System.Windows.Forms;


internal delegate object OSGIDlg (string s, GSys.GSysString gs, ref int i);

internal delegate void SimpleBooleanDlg (ref bool y);

internal delegate void SimpleDlg ();

internal delegate void SimpleInt32Dlg (ref int v);

internal delegate object OSSIDlg (string s, string gs, ref int i);

internal delegate void SCIDlg (string s, Control c, ref int idx);
