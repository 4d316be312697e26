/*
 * A date-time box that shows one bound field as text and saves it back. Loading trims the stored
 * string and displays it. Saving writes the current text back only when the control is dirty,
 * enabled and writable, then clears the dirty and Modified flags. Text changes request a
 * dialog-page update while UpdImm is on, and leaving the control requests one when _AllowLeave is
 * set.
 */
using System;
using System.Windows.Forms;

namespace GSys
{
public class GDsgDateTimeBox : BindableDateTimeBase
{
private bool        _Dirty;

public GDsgDateTimeBox(GXmlElement xml) : base()
	{
	bool                bb;

	bb  = false;
	try
		{
		InitInst();
		// Runs after InitInst, so the XML state is applied on top of UpdImm already being on.
		ExecStateFromXmlDoc(xml);
		bb  = true;
		}
	finally
		{
		if(!bb)
			Dispose(true);
		}
	}


public GDsgDateTimeBox() : base()
	{
	bool                bb;

	bb  = false;
	try
		{
		InitInst();
		bb  = true;
		}
	finally
		{
		if(!bb)
			Dispose(true);
		}
	}


public override bool Dirty
	{
	// Any control with a data object counts as dirty, so SaveBoundData writes whenever DscObj is
	// set.
	get
		{return(DscObj != null);}
	}



public override bool SetValue(double v, string s, string t)
	{
	bool                ok;

	ok = true;
	// An unbound control or a null string leaves everything unchanged and reports success.
	if(Bound && (s != null))
		{
		ok      = SaveString(s);
		SetText(s);
		_Dirty  = false;
		Modified = false;
		}
	return(ok);
	}


public override void ClearControlData()
	{
	}


public override void Reload()
	{
	}


protected override void ExecStateFromXmlDoc(GXmlElement inxml)
	{
	base.ExecStateFromXmlDoc(inxml);
	// Control state is read before the design data; ExecStateToXmlDoc writes them in the opposite
	// order.
	DsgData.StateFromXmlDoc(inxml);
	}


protected override void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
	DsgData.StateToXmlDoc(inxml, fmt);
	base.ExecStateToXmlDoc(inxml, fmt);
	}


public override void UseBindInfo(GXmlElement bixml)
	{
	LoadBoundData();
	}


public override bool SaveBoundData()
	{
	bool                ok;

	ok  = true;
	if(Dirty && Enabled && !ReadOnly)
		{
		ok  = SaveString(Text);
		_Dirty  = false;
		Modified = false;
		}
	return(ok);
	}


public override void LoadBoundData()
	{
	uint                len;
	GSysString          s;

	if(Bound)
		{
		s   = LoadString();
		if(s != null)
			{
			// The string is shortened to the length TrimCharLen reports before its value is shown.
			len     = s.TrimCharLen(32);
			s.NewLen(len);
			SetText(s.Value);
			}
		}
	}


protected override void OnHelpRequested(HelpEventArgs ea)
	{
	ea.Handled  = ShowHelpForControl();
	base.OnHelpRequested(ea);
	}


protected override void OnLeave(EventArgs ea)
	{
	if(_AllowLeave)
		MustUpdate();
	base.OnLeave(ea);
	}


protected override void OnTextChanged(EventArgs ea)
	{
	if(UpdImm)
		MustUpdate();
	base.OnTextChanged(ea);
	}


protected override void OnMouseDown(MouseEventArgs ea)
	{
	SelectThisControl();
	base.OnMouseDown(ea);
	}


private void InitInst()
	{
	UpdImm              = true;
	}


private void SendText(string s)
	{
	string              txt;

	txt = Text.Trim();
	if(string.Compare(txt, s) != 0)
		SetText(s);
	if(string.Compare(txt, Text) != 0)
		{
		_Dirty  = true;
		if(UpdImm)
			MustUpdate();
		}
	}


} // End of GDsgDateTimeBox Class
} // End of namespace
