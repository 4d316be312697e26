using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace GSys
{
public unsafe abstract partial class GSysMainWindow
	{
	/// <summary>
	/// The page with id pid in any container, or null.
	/// </summary>
	public GSysTabPage FindTabPage(int pid)
		{
		uint n;
		return FindTabPage(pid,&n);
		}

	/// <summary>
	/// The container that holds page pid, or null.
	/// </summary>
	public GSysFloatContainer FindContainer(int pid)
		{
		uint n;
		GSysTabPage pg = FindTabPage(pid,&n);
		return (pg != null) ? View((int)n) : null;
		}

	public void DeleteTabPage(int pid)
		{
		DeletePage(pid);
		}

	/// <summary>
	/// Bit mask of the visible containers (bit n-1 for View(n)).
	/// </summary>
	public int GetVisibility()
		{
		if(this.InvokeRequired)
			return (int)this.Invoke(new ObjectSimpleDlg(this.InvGetVisibility));
		return ExecGetVisibility();
		}

	private object InvGetVisibility()
		{
		return ExecGetVisibility();
		}

	public DialogResult ShowMessageBox(string text,string caption,Enum mbb,Enum mbi,Enum dfb)
		{
		object dr;
		if(this.InvokeRequired)
			dr = this.Invoke(new ShowMessageBoxDlg(this.ExecShowMessageBox),
				new object[] {text,caption,mbb,mbi,dfb});
		else dr = ExecShowMessageBox(text,caption,mbb,mbi,dfb);
		return (DialogResult)dr;
		}

	public DialogResult ShowCommonDialog(CommonDialog dlg)
		{
		object dr;
		if(this.InvokeRequired)
			dr = this.Invoke(new ShowCommonDialogDlg(this.ExecShowCommonDialog),
				new object[] {dlg});
		else dr = ExecShowCommonDialog(dlg);
		return (DialogResult)dr;
		}

	/// <summary>
	/// Checks that the focus page still exists, else falls back to the primary focus page. With y
	/// the focus page also takes the input focus.
	/// </summary>
	protected void ExecVerifyFocusPage(bool y)
		{
		GSysTabPage pg = FindTabPage(FocusPageId);
		if(pg == null && PrimaryFocusPageId != 0)
			{
			pg = FindTabPage(PrimaryFocusPageId);
			if(pg != null)
				FocusPageId = pg.PageId;
			}
		if(y && pg != null && pg.IsInContainer)
			pg.FocusInOnPage();
		}

	protected void ExecMakeFocusPage(int pid)
		{
		GSysTabPage pg = FindTabPage(pid);
		if(pg != null) pg.MakeFocusPage();
		}

	protected void ExecMakeTopPage(int pid)
		{
		GSysTabPage pg = FindTabPage(pid);
		if(pg != null) pg.MakeTopPage();
		}

	/// <summary>
	/// The page is taken out of its container and disposed.
	/// </summary>
	protected void ExecDeletePage(int pid)
		{
		GSysFloatContainer cnt = FindContainer(pid);
		if(cnt != null)
			{
			GSysTabPage pg = cnt.FindTabPage(pid);
			cnt.BeforeDeleteTabPage(pg);
			pg.Dispose();
			}
		}

	/// <summary>
	/// The stored layout which (from RestoreLayout), checked against the rules of its kind, becomes
	/// the shown layout.
	/// </summary>
	protected void ExecRestoreStandardLayout(int which)
		{
		int bits = RestoreLayout(which);
		VerifyLayoutBits((LayoutsIdx)which,&bits);
		_ActiveStandardLayout = which;
		ExecShowNewLayout(bits);
		}

	protected void ExecApplyStartupLayout(GXmlElement xml)
		{
		ExecStateFromXmlDoc(xml);
		}

	/// <summary>
	/// Mirror of ExecStateToXmlDoc: the containers (size, Visible), the desktop bounds and the
	/// window state. The window shows normally from then on.
	/// </summary>
	protected override void ExecStateFromXmlDoc(GXmlElement inxml)
		{
		_SysCtrl.StateFromXmlDoc(inxml);
		int n = (inxml != null) ? inxml.Childs : 0;
		for(uint no = 1;no <= (uint)n;no++)
			{
			XmlElement xelem = inxml.NthXmlEle(no);
			if(xelem == null)
				continue;
			GXmlElement xml = new GXmlElement(xelem);
			int id = _Props.GetXmlProp(xml);
			if(id >= (int)IdProp.PIdPPXplorer && id <= (int)IdProp.PIdDialogW)
				{
				if(ViewExists(id + 1))
					View(id + 1).StateFromXmlDoc(xml);
				}
			else if(id == (int)IdProp.PIdDesktopBounds)
				{
				Rectangle r = new GRect(Bounds,xml).Rect;
				if(r.Width > 0 && r.Height > 0)
					{
					_DesktopBounds = r;
					DesktopBounds = r;
					}
				}
			else if(id == (int)IdProp.PIdWindowState)
				{
				int k;
				int.TryParse(xml.InText,out k);
				WindowState = (k == 2) ? FormWindowState.Maximized : FormWindowState.Normal;
				}
			}
		_CurrentViews = (uint)ExecGetVisibility();
		_init = true;
		}
	}
}
