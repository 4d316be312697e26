using System;
using System.Globalization;
using System.Windows.Forms;
using DBs;
using GSys;

namespace Apl
{
  /// <summary>
  /// The missing half of the main window: the UI-thread parts of the page adders, the start and
  /// bug-report pages, and the kernel's input requests.
  /// </summary>
  public partial class GMW
  {
    protected object ExecAddGQCmdTreePage(string label, string xmls, ContainerIndex ci)
    {
      GQCmdTreePage page = new GQCmdTreePage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (Control)page, ci);
      page.WaitForCreated();
      return page;
    }
    protected object ExecAddGQEditButtonPage(string label, string xmls, ContainerIndex ci)
    {
      GQEditButtonPage page = new GQEditButtonPage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (Control)page, ci);
      page.WaitForCreated();
      return page;
    }
    protected object ExecAddGQToolCollectionView(string label, string xmls, ContainerIndex ci)
    {
      GQToolCollectionView page = new GQToolCollectionView(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (Control)page, ci);
      return page;
    }
    protected object ExecAddGQFeatureTreePage(string label, string xmls, ContainerIndex ci)
    {
      GQFeatureTreePage page = new GQFeatureTreePage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (Control)page, ci);
      return page;
    }
    protected object ExecAddGQEditTolBandPage(string label, string xmls, ContainerIndex ci)
    {
      GQEditTolBandPage page = new GQEditTolBandPage(GSys.GXmlElement.TopFromString(xmls));
      ExecAddToContainer(label, (Control)page, ci);
      page.WaitForCreated();
      return page;
    }
    /// <summary>
    /// The default pages besides the ones the start adds by name: the rich-text page.
    /// </summary>
    protected void ExecAddDefPages()
    {
      if (MainQRichTextBox == null)
      {
        GDef.GRichTextBox rtb = new GDef.GRichTextBox();
        ExecAddToContainer("RichText", (Control)rtb, ContainerIndex.MainWIdx);
        MainQRichTextBox = rtb;
      }
    }
    protected object ExecShowFileSelectDialogOnly()
    {
      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
      }
    }
    /// <summary>
    /// Dialog XML of a page kept by the DB manager under the page's name; null when there is none.
    /// </summary>
    static string PageXml(string name)
    {
      string xml = GSysDllStatic.Static.DBsMgr.LoadSysStringFromDBs(name);
      return string.IsNullOrEmpty(xml) ? null : xml;
    }
    protected void CreateStartPage()
    {
      GQStartPage page = new GQStartPage(PageXml("StartPage"));
      ExecAddToContainer("StartPage", (Control)page, ContainerIndex.DialogWIdx);
      // The page binds no kernel data: an empty dialog info attaches each button's own BindTo.
      page.UseDialogInfo("<DialogInfo/>");
      StartPage = page;
    }
    protected void CreateBugReportPage()
    {
      GQBugReportPage page = new GQBugReportPage(PageXml("BugReportPage"));
      ExecAddToContainer("BugReport", (Control)page, ContainerIndex.DialogWIdx);
      page.UseDialogInfo("<DialogInfo/>");
      BugReportPage = page;
    }
    unsafe HWND__* GetI4WndHandle()
    {
      return (HWND__*)(uint)GetI4Handle();
    }
    /// <summary>
    /// A device message nobody handled goes into the error log with its text (the message starts
    /// with its text as a KString) and is shown. The device thread does not wait for the log: the
    /// entry is made on the window's thread, where the log's pages have their windows.
    /// </summary>
    public unsafe void HandleUnsolErrorFromDME(UnsolMsgFromDMEEventArgs ea)
    {
      GQErrorLogItm eli = new GQErrorLogItm("DME", "", "Unsolicited message from the measuring device", new GString((KString*)ea._msg, false).Value);
      ea._handled = true;
      BeginInvoke(new MethodInvoker(() => { eli.ApnToLog(true); ShowLastError = true; }));
    }
    public unsafe bool ReqString(KString* s, KString* d, DBsU u, TypeId.QDaTy t, KString* n, int i)
    {
      bool rt = MainTextInputBox.ShowOk((int)u, (int)t, n, i, n, d);
      if (rt) MainTextInputBox.GetInputString(s);
      return rt;
    }
    /// <summary>
    /// Asks for a number with d preset; *v changes only when the answer is confirmed and is a number.
    /// </summary>
    public unsafe bool ReqR8Value(double* v, double d, DBsU u, TypeId.QDaTy t, KString* n, int i)
    {
      KString ds = default(KString);
      Module1.GToKString(d.ToString("R", CultureInfo.InvariantCulture), &ds);
      KString rs = default(KString);
      double r = 0.0;
      bool rt = ReqString(&rs, &ds, u, t, n, i)
             && double.TryParse(MainTextInputBox.IOText, NumberStyles.Float, CultureInfo.InvariantCulture, out r);
      if (rt) *v = r;
      return rt;
    }
    /// <summary>
    /// Asks for a name; the answer replaces the name part of *name.
    /// </summary>
    public unsafe bool GetNameFromUser(KQName* name, int i)
    {
      KString* kn = (KString*)((byte*)name + 12);
      bool rt = MainNameInputBox.ShowOk(kn, kn);
      if (rt) MainNameInputBox.GetInputString(kn);
      return rt;
    }
  }
}
