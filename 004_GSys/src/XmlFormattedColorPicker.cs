using CyveRio.DsgControls;
using System.Windows.Forms;
using GSys;

	//It base class that supplies abstract call defs for self formatting guis
	public abstract class XmlFormattedColorPicker : ColorPicker, IXmlFormatted
	{
		//constructor
		public XmlFormattedColorPicker()
		{
		}//XmlFormattedColorPicker::ctor


		/*
			InvExecStateFromXmlDoc,
			InvExecStateToXmlDoc  are functions that delegate calls
			that are issued from the user interface/design thread to the thread
			that runs an instance.
			The assumption is that InvExecX(Fm)XmlDoc are instance-specific
			When invoked they should execute in the instance thread, after all
			unhandled user events are done.

			Invoke is a blocking functioncall. The calling thread waits for
			the effect call to return.
		*/
		public	virtual void 	StateFromXmlDoc(GXmlElement  inxml)
		{
			// Off the UI thread the call is marshalled with a blocking Invoke, so the XML is
			// applied on the thread that owns the control before this returns.
			if(InvokeRequired)
			{
				// The array order must match the delegate's parameter list.
				object[]  parm = new object[1];
				parm[0] = inxml;
				Invoke(new SimpleGXmlEDlg(this.InvExecStateFromXmlDoc), parm);
			}//from foreign thread
			else
				ExecStateFromXmlDoc(inxml);
		}//StateFromXmlDoc

		public virtual void 	StateToXmlDoc(GXmlElement  inxml, NumberFormat  fmt)
		{
			if(InvokeRequired)
			{
				// Element first, then format, as the delegate expects.
				object[]  parm = new object[2];
				parm[0] = inxml;
				parm[1] = fmt;
				Invoke(new GXmlEFormatDlg(this.InvExecStateToXmlDoc), parm);
			}//from foreign thread
			else
				ExecStateToXmlDoc(inxml, fmt);
		}//StateToXmlDoc

		//ExecStateFromXmlDoc  must be overloaded.
		protected abstract   void ExecStateFromXmlDoc(GXmlElement  inxml);

		//ExecStateToXmlDoc  must be overloaded.
		protected abstract   void ExecStateToXmlDoc(GXmlElement  inxml, NumberFormat  fmt);

		//InvExecStateFromXmlDoc - Delegates in-thread-only call to there.
		protected  void  InvExecStateFromXmlDoc(GXmlElement  inxml)
		{
			this.ExecStateFromXmlDoc(inxml);
		}//InvExecStateFromXmlDoc

		protected void	InvExecStateToXmlDoc(GXmlElement  inxml, NumberFormat  fmt)
		{
			this.ExecStateToXmlDoc(inxml, fmt);
		}//StateToXmlDoc
	}//abstract XmlFormattedColorPicker
