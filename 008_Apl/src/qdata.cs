/*
 * Delegate types: OSGIDlg and OSSIDlg pass an int by reference and SimpleBooleanDlg a bool, so
 * callees can change the caller's value.
 */
using GSys;

internal delegate object OSGIDlg(string s, GSysString gs, ref int i);
internal delegate object OSGOODlg(string s, GSysString gs, object i, object to);
internal delegate object OSSIDlg(string s, string gs, ref int i);
internal delegate void SimpleBooleanDlg(ref bool y);
internal delegate void SimpleDlg();
