using System.Windows.Forms;
using System.Xml;
using GSys;

/// <summary>
/// Panel that loads and saves its state as XML
/// </summary>
public abstract class XmlFormattedPanel : Panel, IXmlFormatted
{
	public XmlFormattedPanel() : base() {}

	/// <summary>
	/// Loads state from XmlDocument 'doc' - derived class can
	/// call the base Panel class method
	/// </summary>
	public virtual void StateFromXmlDoc(GXmlElement inxml)
	{
		// Invoke runs the load on the UI thread and blocks the calling thread until it finishes.
		if(InvokeRequired) {
			Invoke(new SimpleGXmlEDlg(InvExecStateFromXmlDoc), 
				new object[] { inxml }); }
		else {
			ExecStateFromXmlDoc(inxml); } }
	
	/// <summary>
	/// Use by the IXmlFormatted interface
	/// </summary>
	public virtual void StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
		// Saving is marshalled the same way, since reading control state has to happen on the UI
		// thread.
		if(InvokeRequired) {
			Invoke(new GXmlEFormatDlg(InvExecStateToXmlDoc), 
				new object[] { inxml, fmt}); }
		else {
			ExecStateToXmlDoc(inxml,fmt); } }

	/// <summary>
	/// Derived classes put the real work here; it always runs on the UI thread.
	/// </summary>
	protected abstract void ExecStateFromXmlDoc(GXmlElement inxml);

	protected abstract void ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt);

	/// <summary>
	/// <para> Execute the Invoke methods </para>
	/// </summary>
	protected void InvExecStateFromXmlDoc(GXmlElement inxml)
	{
		ExecStateFromXmlDoc(inxml);
	}

	protected void InvExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
	{
		ExecStateToXmlDoc(inxml,fmt);
	}
}

/// <summary>
/// <para> Specifies the interface of a control that may specify and
/// possess an action id and also describe itself </para>
/// </summary>
public abstract class ActionControlBase : XmlFormattedPanel, IActionId, IGSysControl
{
	/// <summary>
	/// <para> Check if a modifier mask is/is not set </para>
	/// </summary>
	public static bool   AltDown { get {
		return Control.ModifierKeys.HasFlag(Keys.Alt); } }
	public static bool   CtrlDown { get {
		return Control.ModifierKeys.HasFlag(Keys.Control); } }
	public static bool   ShiftDown { get {
		return Control.ModifierKeys.HasFlag(Keys.Shift); } }
	public static bool   NoModifiers { get {
		return Control.ModifierKeys==Keys.None; } }
	
	public     abstract GSysControl GSysCtrl {get; set;}

	private ActionId _ActionId;
	private string _TextToShow;

	public ActionControlBase() : base() {}

	/// <summary>
	/// The action id of the control
	/// </summary>
	public virtual ActionId ActionId { 
		get { return _ActionId; }
		set { _ActionId=value; } }

	/// <summary>
	/// <para> Name to show </para>
	/// </summary>
	public string TextToShow { 
		get { return _TextToShow; }
		set { _TextToShow=value; } }

	/// <summary>
	/// <para> Passdown to containing panel </para>
	/// </summary>
	public virtual bool CanInclude { get { return false; } }

	/// <summary>
	/// <para> The control's main window - invariant </para>
	/// </summary>
	public virtual GSysMainWindow SysMainWnd { get { return GSysCtrl.SysMainWnd; } }
	
	/// <summary>
	/// <para> The base contol of thecontrol </para>
	/// </summary>
	public virtual Control BaseCtrl { get {
		return GSysCtrl.BaseCtrl; } }

	/// <summary>
	/// <para> Help - the url to use </para>
	/// </summary>
	public virtual string HelpUrl { get {
		return GSysCtrl.HelpUrl; } }
	
	/// <summary>
	/// <para> Help - the keyword to use </para>
	/// </summary>
	public virtual string HelpKwd { get {
		return GSysCtrl.HelpKwd; } }
	
	/// <summary>
	/// <para> Send a help event </para>
	/// </summary>
	public virtual bool ShowHelpForControl()
	{
		return GSysCtrl.ShowHelpForControl(); }

	/// <summary>
	/// <para> Find the embedding parent system control </para>
	/// </summary>
	public virtual IGSysControl FindParentSysControl(Control inctr)
	{
		GSysControl gsc=GSysCtrl;
		// gsc is not used; the lookup goes through the static GSysControl method with inctr.
		return GSysControl.FindParentSysControl(inctr);
	}

	/// <summary>
	/// <para> Find the url of the help file nearest the file;
	/// GSysControl's url is returned if this file does not
	/// specify its own help url </para>
	/// </summary>
	public virtual string FindHelpFileUrl()
	{
		return GSysCtrl.FindHelpFileUrl(); }

	/// <summary>
	/// <para> Find the keyword of the help file nearest the file;
	/// GSysControl's keyword is returned if this file does not
	/// specify its own keyword </para>
	/// </summary>
	public virtual string FindHelpKwd()
	{
		return GSysCtrl.FindHelpKwd(); }

	/// <summary>
	/// <para> Set this control to created on the created event </para>
	/// </summary>
	protected override void OnCreateControl()
	{
		// base.OnCreateControl is not called here.
		GSysCtrl.SetCreated();
	}

	/// <summary>
	/// <para> Execute the Invoke method </para>
	/// </summary>
	protected virtual void ExecSetText(string s)
	{
		base.Text=s;
	}
}
