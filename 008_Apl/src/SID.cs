/*
 * Declares internal delegate signatures by parameter and return types: ints, uints, doubles,
 * strings, bools, XML elements with a number format, and names. The ValueType parameters take
 * boxed values, so one signature can carry an int or a pointer-sized value.
 */
using System;
using OCAS;
using GSys;

 internal delegate void GXmlEFormatDlg (GXmlElement xmle, NumberFormat fmt);
 internal delegate void SimpleGXmlEDlg (GXmlElement xmle);

 internal delegate void SimpleI4I4Dlg (int v1, int v2);
 internal delegate void SimpleIPIPDlg (ValueType ip1, ValueType ip2);
 internal delegate void TwoBoolDlg (bool b1, bool b2);

 internal delegate void UseObjectDlg (Apl.GKQName gname, Apl.GKQName msknam);

 internal delegate void SimpleI4Dlg (int v);
 internal delegate int I4SimpleDlg ();
 internal delegate int I4SimpleI4Dlg (int i);
 /// <summary>
 /// UISimpleDlg and UISimpleI4Dlg match the int-returning pair above but return uint.
 /// </summary>
 internal delegate uint UISimpleDlg ();
 internal delegate uint UISimpleI4Dlg (int i);
 internal delegate void SimpleIntPtrDlg  (ValueType ip);
 internal delegate object OSDlg (string s );
 internal delegate object OSIDlg (string s, ValueType i );
 internal delegate void SimpleNameDlg (Apl.GKQName gname);
 internal delegate void SimpleNameBoolDlg (Apl.GKQName gname, ValueType gbo);
 internal delegate void SimpleUIDlg (uint v);
 internal delegate void SimpleR8Dlg (double v);
 internal delegate void SimpleStringDlg (string s);
 internal delegate void SimpleStringIntDlg (string s, int i);
