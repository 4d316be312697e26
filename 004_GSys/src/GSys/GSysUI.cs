/*
 * Runs the main window on its own STA thread named "MainWindow" and forwards UI requests to it.
 * The constructor starts the thread, which creates the window through CreateMainWindow, stores it
 * in MainWindow, signals _StartEv and enters Application.Run. The constructor waits for that
 * signal and then for the window's creation before returning.
 */
using System.Threading;
using System.Windows.Forms;

namespace GSys {
    public abstract class GSysUI {
	private Thread _Thread;
	private GEvent _StartEv;
	protected abstract GSysMainWindow CreateMainWindow();

	public GSysUI() {
	    _StartEv = new GEvent();
	    _Thread = new Thread(new ThreadStart(PhaseThread));
	    // WinForms needs a single-threaded apartment on the thread that runs its message loop.
	    _Thread.SetApartmentState(ApartmentState.STA);
	    _Thread.Name = "MainWindow";
	    _Thread.Start();
	    _StartEv.Wait();
	    MainWindow.WaitForCreated();
	}
	/// <summary>
	/// The base version returns null and drops sets. A subclass must override it with storage, or
	/// the constructor's WaitForCreated call dereferences null.
	/// </summary>
	protected virtual GSysMainWindow MainWindow {
	    get {return null;}
	    set {}
	}
	public bool UIMinimized {
	    get {return MainWindow.Minimized;}
	}
	public void CloseMainWindow() {
	    MainWindow.CloseMainWindow();
	}
	public void ResetCancelClose() {
	    MainWindow.ResetCancelClose();
	}
	public void ShowInStatusStrip(string s) {
	    MainWindow.ShowInStatusStrip(s);
	}
	public virtual void StateFromXmlDoc(GXmlElement inxml) {
	    ((XmlFormattedForm)MainWindow).StateFromXmlDoc(inxml);
	}
	public void StateFromXmlString(GSysString inxmls) {
	    MainWindow.StateFromXmlString(inxmls);
	}
	public GSysString StateToXmlString(GSysString inxmls) {
	    return MainWindow.StateToXmlString(inxmls);
	}
	public void DeletePage(int pid) {
	    MainWindow.DeletePage(pid);
	}
	public virtual void MakeTopPage(int pid) {
	    MainWindow.MakeTopPage(pid);
	}
	public virtual void MakeFocusPage(int pid) {
	    MainWindow.MakeFocusPage(pid);
	}
	public void ContinueLayout() {
	    MainWindow.ContinueLayout();
	}
	public void StopLayout() {
	    MainWindow.StopLayout();
	}
	public bool ControlFound(int pid) {
	    return MainWindow.ControlFound(pid);
	}
	public int ContnrNameOk(GSysString cntrnam) {
	    return MainWindow.ContnrNameOk(cntrnam);
	}
	public void WaitForFormClose() {
	    MainWindow.WaitForFormClose();
	}
	public IWin32Window Win32FocusWnd() {
	    return MainWindow;
	}
	public void SwitchToThis() {
	    // Re-runs itself on the window's thread when called from another one, since the form may
	    // only be shown and activated there.
	    if (MainWindow.InvokeRequired) {
		MainWindow.Invoke(new MethodInvoker(SwitchToThis));
		return;
	    }
	    MainWindow.Visible = true;
	    MainWindow.Activate();
	}
	protected object[] CreateDldObj(GSysString cntnr, string label, string xmls) {
	    return new object[] {cntnr, label, xmls};
	}
	protected object[] CreateDldObj(GSysString cntnr, string label, GSysString xmls) {
	    return new object[] {cntnr, label, xmls};
	}

	/// <summary>
	/// Runs before the derived class's constructor body, because the base constructor is blocked
	/// waiting for _StartEv. Application.Run returns when the window closes.
	/// </summary>
	private void PhaseThread() {
	    MainWindow = CreateMainWindow();
	    _StartEv.Set();
	    Application.Run(MainWindow);
	}
    }
}
