//---------------------------------------------------------------------
using System.Windows.Forms;

namespace GSys
{		//---------------------------------------------------------------------
	/// <summary>
	/// Runs a control's IXmlFormatted state load and save through Control.Invoke, so they can be
	/// called from any thread. Invoke blocks until the control's thread has run the method.
	/// </summary>
	public class XmlFormatter
	{
		Control 			_ctr;
		IXmlFormatted		_fmt;
		//---------------------------------------------------------------------
		//------
		public XmlFormatter(Control ctr)
		{
			_ctr = ctr;
			// Null when the control does not implement IXmlFormatted; the Inv methods call through
			// _fmt.
			_fmt = ctr as IXmlFormatted;
		}
		//------
		//------
		public void CallSetState(GSysString inxmlstr)
		{
		object[] args = new object[1];
			args[0] = inxmlstr;
				_ctr.Invoke(new SimpleGSysStringDlg(InvSetState), args);
		}
		//------------
		public void InvSetState(GSysString inxmlstr)
		{
		GXmlElement	inxml;
			// A null or empty string leaves the state untouched, and so does text that
			// TopFromString turns into null.
			if (inxmlstr == null || inxmlstr.Value.Length == 0)
				inxml = null;
			else
				inxml = GXmlElement.TopFromString(inxmlstr.Value);
			if (inxml != null)
			{
				_fmt.StateFromXmlDoc(inxml);
			}
		}
		//------
		//------
//-------------------------------------------------------
		public GSysString CallFmtState(GSysString inxmlstr)
		{
		object[] args = new object[1];
			args[0] = inxmlstr;
		GSysString res;
				// A return value that is not a GSysString becomes null through the as cast.
				res = _ctr.Invoke(new ReturnGSysStringDlg(InvFmtState), args) as GSysString;
			return res;
		}
		//------------
		public GSysString InvFmtState(GSysString inxmlstr)
		{
		GXmlDocument xmldoc;
		GXmlElement	inxml;
		GSysString	res = null;
			if (inxmlstr != null)
			{
				xmldoc = new GXmlDocument();
				xmldoc.LoadFromString(inxmlstr.Value);
				// Invalid XML gives null. Valid XML comes back re-serialized after the control has
				// written its state into the document element using the default number format.
				if (xmldoc.Valid)
				{
					inxml = new GXmlElement(xmldoc.DocumentElement);
					if (inxml != null)
					{
					NumberFormat nf = Module1.GetFormatters().GetDefFormat();
						_fmt.StateToXmlDoc(inxml, nf);
					}
					res = new GSysString(xmldoc.SaveToString(false, 16));
				}
			}
			return res;
		}
	}
}
