/*
 * Wraps one Windows Forms control and adds help lookup, a context toolbar hookup, 1-based child
 * access, a creation wait and XML state export on top of it. InitInst must run first: it stores
 * the wrapped control, creates the unsignaled creation event and sets both help strings to empty,
 * which the help lookups read. An empty help URL or keyword means the value is taken from the
 * nearest ancestor implementing IGSysControl. ShowHelpForControl combines both lookups and picks a
 * help view from the pressed modifier keys. Dispose closes the creation event.
 */
using System.Windows.Forms;
using System;
using System.Xml;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

namespace GSys
{
	 public partial class GSysControl : GXmlImExport,  IDisposable
	 {
		 /// <summary>
		 /// Enum.GetNames returns names ordered by value, so with the contiguous values 0 to 22
		 /// each name's position in _Props.Props equals its numeric value, e.g. "PIdAnchor" at 0
		 /// and "PIdHelpKwd" at 22.
		 /// </summary>
		 enum IdProp { PIdHelpKwd = 22, PIdHelpUrl = 21, PIdNativeFont = 20, PIdVisible = 19, PIdEnabled = 18, PIdForeColor = 17, PIdTabIndex = 16, 
			PIdTabStop = 15, PIdFont = 14, PIdText = 13, PIdBounds = 12, PIdContextMenu = 11, PIdCursor = 10, PIdBackColor = 9, PIdSize = 8, PIdLocation = 7, 
			PIdWidth = 6, PIdName = 5, PIdTop = 4, PIdLeft = 3, PIdHeight = 2, PIdDock = 1, PIdAnchor = 0 }
		 static GXmlEnumProps _Props;
		 Control _ctr;
		 IMenuItemActionTarget _Target;
		 /// <summary>
		 /// Manual-reset, so once SetCreated signals it every later WaitForCreated returns at once
		 /// until the event is released.
		 /// </summary>
		 ManualResetEvent _CreatedEv;
		 string _HelpUrl;
		 string _HelpKwd;
		 static GSysControl()
		 {
			  _Props = new GXmlEnumProps();
			  _Props.Props = Enum.GetNames(typeof(GSysControl.IdProp));
		 }
		 /// <summary>
		 /// After this the event field is null, so SetCreated and WaitForCreated no longer touch
		 /// it.
		 /// </summary>
		 void  ReleaseResources()
		 {
			  _Target = null;
			  if (_CreatedEv != null) _CreatedEv.Close();
			  if (_CreatedEv != null)
			_CreatedEv.Dispose();
			  _CreatedEv = null;
		 }
		 public GSysMainMenu MainMenu
		 {
			 get
			 {
				return Module1.GetGuis().MainUIForm.MainMenu;
			 }
		 }
		 public GSysMainWindow SysMainWnd
		 {
			 get
			 {
				return Module1.GetGuis().MainUIForm;
			 }
		 }
		 public GSysControl SelfControl
		 {
			 get
			 {
				return this;
			 }
		 }
		 public Control BaseCtrl
		 {
			 get
			 {
				return _ctr;
			 }
		 }
		 /// <summary>
		 /// 1-based, like GetChildIndexn and RemoveAtn: n = 1 reads Controls[0].
		 /// </summary>
		 [IndexerName("NthChild")]
		 public Control this[uint n]
		 {
			 get
			 {
				return _ctr.Controls[((int) n) - 1];
			 }
		 }
		 public string HelpUrl
		 {
			 get
			 {
				return _HelpUrl;
			 }
		 }
		 public string HelpKwd
		 {
			 get
			 {
				return _HelpKwd;
			 }
		 }
		 /// <summary>
		 /// Returns inctr itself when it implements IGSysControl, otherwise recurses through
		 /// Parent; null when no ancestor implements it.
		 /// </summary>
		 public static IGSysControl FindParentSysControl(Control inctr)
		 {
			 IGSysControl ogsc= inctr as IGSysControl;
			 if (ogsc == null)
			 { Control cp= inctr.Parent; if (cp != null)
			ogsc= FindParentSysControl(cp); }
			 return ogsc;
		 }
		 /// <summary>
		 /// Returns false when no help file is found or the Help call throws, whose message goes to
		 /// the main window's status strip. Alt is tested first, so Alt with Ctrl still opens the
		 /// keyword index. Ctrl with Shift shows the contents, Ctrl alone the search and Shift
		 /// alone the index. With no modifier the keyword topic is shown when a keyword exists,
		 /// else the contents.
		 /// </summary>
		 public virtual bool ShowHelpForControl()
		 {
			 string surl;
			 bool result= false;
			 surl = FindHelpFileUrl();
			 if (surl != null)
			 {
			 string skwd= FindHelpKwd();
			 Form fm= _ctr.FindForm();
			 try
			 {
			result = true;
			if (Module1.IsAltKeyDown())
			Help.ShowHelp(fm, surl, HelpNavigator.KeywordIndex, skwd);
			else if (Module1.IsCtrlKeyDown())
			{
			if (Module1.IsShiftKeyDown())
			Help.ShowHelp(fm, surl, HelpNavigator.TableOfContents, null);
			else
			Help.ShowHelp(fm, surl, HelpNavigator.Find, null);
			}
			else
			if (Module1.IsShiftKeyDown())
			Help.ShowHelpIndex(fm, surl);
			else
			if (Module1.StringNotEmpty(skwd))
			Help.ShowHelp(fm, surl, skwd);
			else
			Help.ShowHelp(fm, surl, HelpNavigator.TableOfContents, null);
			 }
			 catch (Exception e)
			 {
			Module1.GetGuis().MainUIForm.ShowInStatusStrip(e.Message);
			result = false;
			 }
			 }
			 return result;
		 }
		 /// <summary>
		 /// With an empty own URL the parent is asked if it is an IGSysControl, else the search
		 /// continues from the grandparent upward. A non-null ancestor answer is taken as is.
		 /// Otherwise "Q7.chm" in the documentation directory is tried. A set URL is tried as
		 /// given, then relative to that directory, then the default file. Example: "a.chm" missing
		 /// at the given path becomes directory + "a.chm". A final candidate that does not exist
		 /// yields null.
		 /// </summary>
		 public virtual string FindHelpFileUrl()
		 {
			 bool fok;
			 string shu = null;
			 if (_HelpUrl.Length == 0)
			 { IGSysControl ogsc; Control cp = _ctr.Parent;
			ogsc= cp as IGSysControl; if (ogsc == null && cp != null)
			{ Control cg = cp.Parent; if (cg != null)
			ogsc= FindParentSysControl(cg); }
			if (ogsc != null)
			shu= ogsc.FindHelpFileUrl();
			fok = shu != null;
			if (!fok)
			{
			shu= Module1.GetEnv().QuindosDocuDir() + "Q7.chm";
			fok = File.Exists(shu);
			}
			 }
			 else
			 {
			shu = _HelpUrl;
			fok = File.Exists(shu);
			if (!fok)
			{
			string sp= Module1.GetEnv().QuindosDocuDir();
			string ss= _HelpUrl;
			shu = sp + ss;
			fok = File.Exists(shu);
			if (!fok)
			{
			shu = sp + "Q7.chm";
			fok = File.Exists(shu);
			}
			}
			 }
			 if (!fok)
			 shu = null;
			 return shu;
		 }
		 /// <summary>
		 /// Same ancestor walk as FindHelpFileUrl, but without any file check or default; null when
		 /// no ancestor supplies one.
		 /// </summary>
		 public virtual string FindHelpKwd()
		 {
			 string result = null;
			 if (_HelpKwd.Length == 0)
			 { IGSysControl ogsc; Control cp = _ctr.Parent;
			ogsc= cp as IGSysControl; if (ogsc == null && cp != null)
			{ Control cg = cp.Parent; if (cg != null)
			ogsc= FindParentSysControl(cg); }
			if (ogsc != null)
			result = ogsc.FindHelpKwd(); }
			 else
			result = _HelpKwd;
			 return result;
		 }
		 /// <summary>
		 /// Does nothing without a target. A GSysContextMenu is pointed at the target and
		 /// refreshed, and its toolbar is handed to the main window. Any other menu hands over
		 /// null.
		 /// </summary>
		 public void  SetContextTlB()
		 {
			 if (_Target != null)
			 { GSysToolBar stb = null; 
			GSysContextMenu scm= _ctr.ContextMenu as GSysContextMenu; 
			if (scm != null)
			 { scm.Target= _Target; stb= scm.ToolBar; scm.UpdateState(); } 
			Module1.GetGuis().MainUIForm.NewContextToolBar(stb); }
		 }
		 public void  WaitForCreated()
		 {
			 // On its own window thread a page in a container that is not shown yet is never
			 // created by anyone else, so it is created here.
			 if (_CreatedEv != null && _ctr.Parent != null && !_ctr.Created && !_ctr.InvokeRequired)
			 { IntPtr h = _ctr.Handle; SetCreated(); }
			 // Blocks without a timeout until SetCreated is called, possibly from another thread.
			 if (_CreatedEv != null)
			_CreatedEv.WaitOne();
		 }
		 public void  SetCreated()
		 {
			 if (_CreatedEv != null)
			_CreatedEv.Set();
		 }
		 public bool Contains(Control ctrl)
		 {
			 return _ctr.Contains(ctrl);
		 }
		 public uint GetChildIndexn(Control ctrl)
		 {
			 return (uint) (_ctr.Controls.GetChildIndex(ctrl) + 1);
		 }
		 /// <summary>
		 /// n is 1-based; n = 1 removes Controls[0].
		 /// </summary>
		 public void  RemoveAtn(uint n)
		 {
			 _ctr.Controls.RemoveAt((int) n - 1);
		 }
		 public void  AddChild(Control child)
		 {
			 _ctr.Controls.Add(child);
		 }
		 /// <summary>
		 /// Finds the other wrapper's control by position and removes it from this control's
		 /// children.
		 /// </summary>
		 public bool RemoveChild(GSysControl gc)
		 {
			 uint k;
			 Control cc = gc._ctr;
			 k = (uint) (_ctr.Controls.GetChildIndex(cc) + 1);
			 if (k > 0)
			 _ctr.Controls.RemoveAt((int) k - 1);
			 return k != 0;
		 }
		 /// <summary>
		 /// Linear scan of positions 1..n over children implementing IIsNamed, comparing DsgName
		 /// with id. Example: three children where the second matches gives 2. No children or no
		 /// match gives 0.
		 /// </summary>
		 public uint FindCtrlChildIdx(GSysString id)
		 {
			 uint result= 0;
			 uint n; bool fok;
			 n = (uint) _ctr.Controls.Count;
			 fok = n != 0;
			 if (fok)
			 for (;;)
			 {
			result = result + 1;
			IIsNamed oin= _ctr.Controls[((int) result) - 1] as IIsNamed;
			fok = oin != null && GSysString.AreEqual(oin.DsgName, id);
			if (fok)
			break;
			if (result >= n)
			break;
			 }
			 if (!fok)
			 result = 0;
			 return result;
		 }
		 public override void  StateFromXmlDoc(GXmlElement inxml)
		 {
			 ExecStateFromXmlDoc(inxml);
		 }
		 public override void  StateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		 {
			 ExecStateToXmlDoc(inxml, fmt);
		 }
		 /// <summary>
		 /// For each child element of inxml, fetched 1-based, the element is mapped to a property
		 /// id and the control's current value is written into it. A null inxml makes the loop
		 /// bound 0. Ids with an empty case leave their element untouched.
		 /// </summary>
		 protected virtual void  ExecStateToXmlDoc(GXmlElement inxml, NumberFormat fmt)
		 {
			 GXmlElement gc;
			 uint i1;
			 for (i1 = 1; i1 <= (inxml == null?0:inxml.Childs); i1 = i1 + 1)
			 {
			 XmlElement xe= inxml.NthXmlEle(i1);
			 gc = null; if (xe != null)
			gc= new GXmlElement(xe);
			 switch(_Props.GetXmlProp(gc))
			 {
			case (int) GSysControl.IdProp.PIdAnchor:
			GAnchorStyle.FmtStyle(_ctr.Anchor, gc);
			break;

			case (int) GSysControl.IdProp.PIdDock:
			GDockStyle.FmtStyle(_ctr.Dock, gc);
			break;

			case (int) GSysControl.IdProp.PIdHeight:
			break;

			case (int) GSysControl.IdProp.PIdLeft:
			break;

			case (int) GSysControl.IdProp.PIdTop:
			break;

			case (int) GSysControl.IdProp.PIdName:
			break;

			case (int) GSysControl.IdProp.PIdWidth:
			break;

			case (int) GSysControl.IdProp.PIdLocation:
			new GPoint(_ctr.Location).StateToXmlDoc(gc, fmt);
			break;

			case (int) GSysControl.IdProp.PIdSize:
			new GSize(_ctr.Size).StateToXmlDoc(gc, fmt);
			break;

			// Stored as the color's name from the shared color table.
			case (int) GSysControl.IdProp.PIdBackColor:
			{ GSysString ss;
			Color cl = _ctr.BackColor;
			ss= Module1.GetColors().GetColorName(cl);
			gc.InText = ss.Value; }
			break;

			// Reads the element's text and applies the named cursor to the control when one is
			// found.
			case (int) GSysControl.IdProp.PIdCursor:
			{ Cursor co; GSysString sn= new GSysString(gc.InText);
			co= Module1.GetCursors().GetCursor(sn);
			if (co != null)
			_ctr.Cursor = co; }
			break;

			case (int) GSysControl.IdProp.PIdContextMenu:
			break;

			case (int) GSysControl.IdProp.PIdBounds:
			new GRect(_ctr.Bounds).StateToXmlDoc(gc, fmt);
			break;

			case (int) GSysControl.IdProp.PIdText:
			{ string st= _ctr.Text; GLanString.FmtLanString(gc, st); }
			break;

			case (int) GSysControl.IdProp.PIdFont:
			break;

			case (int) GSysControl.IdProp.PIdTabStop:
			break;

			case (int) GSysControl.IdProp.PIdTabIndex:
			break;

			case (int) GSysControl.IdProp.PIdForeColor:
			break;

			case (int) GSysControl.IdProp.PIdEnabled:
			break;

			case (int) GSysControl.IdProp.PIdVisible:
			break;

			case (int) GSysControl.IdProp.PIdNativeFont:
			break;

			case (int) GSysControl.IdProp.PIdHelpUrl:
			break;

			case (int) GSysControl.IdProp.PIdHelpKwd:
			break;
			 }
			 }
		 }
		 Control GetChildAtn(uint n)
		 {
			 return _ctr.Controls[((int) n) - 1];
		 }
		 void  InitInst(Control ctr)
		 {
			 _ctr = ctr;
			 _CreatedEv = new ManualResetEvent(false);
			 _Target = null; _HelpUrl = ""; _HelpKwd = "";
		 }
		 static void  InitStatic()
		 {
			 _Props = new GXmlEnumProps();
			 _Props.Props = Enum.GetNames(typeof(GSysControl.IdProp));
		 }
		 /// <summary>
		 /// Releases only when called with true. Dispose() passes true and then suppresses
		 /// finalization.
		 /// </summary>
		 protected virtual void  Dispose(bool disposing)
		 {
			 if (disposing)
			ReleaseResources();
		 }
		 public void  Dispose()
		 {
			 Dispose(true);
			 GC.SuppressFinalize(this);
		 }
	 }
}
